/*
 * Message codes with only MODEM_STATE (0), so MAX is 1.
 */
namespace TracePrintGenerated
{
	public enum KER_MESS_ENUM_CDRI_TAPI : int
	{
		MODEM_STATE = 0,
		MAX = 1,
	}
}

/*
 * Message codes with a single entry at 0, so MAX is 1.
 */
namespace TracePrintGenerated
{
	public enum KER_MESS_ENUM_NNMSGB : int
	{
		KER_MESS_ENUM_NNMSGB_EMPTY = 0,
		MAX = 1,
	}
}

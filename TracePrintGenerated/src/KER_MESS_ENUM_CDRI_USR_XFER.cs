/*
 * Transfer message codes 0 to 5, with MAX (6) counting them.
 */
namespace TracePrintGenerated
{
	public enum KER_MESS_ENUM_CDRI_USR_XFER : int
	{
		TX_DATA_CONF = 5,
		RX_DATA_IND = 4,
		CONTROL_IND = 3,
		ACTIVITY_CONF = 2,
		DEACTIVATE_IND = 1,
		ACTIVATE_IND = 0,
		MAX = 6,
	}
}

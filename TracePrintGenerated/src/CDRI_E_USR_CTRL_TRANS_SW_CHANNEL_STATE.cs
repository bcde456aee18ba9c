/*
 * Channel states 0 to 4 with DISCONNECT first, and MAX 5.
 */
namespace TracePrintGenerated
{
	public enum CDRI_E_USR_CTRL_TRANS_SW_CHANNEL_STATE : int
	{
		PENDING_CONNECT = 4,
		IN_DISCONNECT = 3,
		CONNECT = 2,
		IN_CONNECT = 1,
		DISCONNECT = 0,
		MAX = 5,
	}
}

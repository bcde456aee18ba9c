/*
 * Socket transaction events 0 to 3, with MAX (4) counting them.
 */
namespace TracePrintGenerated
{
	public enum CDRI_LIN_E_SOCK_PVD_TRANS_EVENTS : int
	{
		STOP = 3,
		TX_DATA = 2,
		RX_READY = 1,
		SOCKET = 0,
		MAX = 4,
	}
}

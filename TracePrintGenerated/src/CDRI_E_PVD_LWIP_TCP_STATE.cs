/*
 * TCP states 0 to 3, listed out of order, with MAX (4) counting them.
 */
namespace TracePrintGenerated
{
	public enum CDRI_E_PVD_LWIP_TCP_STATE : int
	{
		CONNECT = 3,
		LISTEN = 1,
		CLOSE = 0,
		MAX = 4,
		ACCEPT = 2,
	}
}

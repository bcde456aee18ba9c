/*
 * Socket states 0 to 2 with CLOSED first, and MAX (3) counting them.
 */
namespace TracePrintGenerated
{
	public enum E_DNS_SOCKET_STATE : int
	{
		READY = 2,
		UNREADY = 1,
		MAX = 3,
		CLOSED = 0,
	}
}

/*
 * Timer message codes 0 to 2, with MAX (3) counting them.
 */
namespace TracePrintGenerated
{
	public enum KER_MESS_ENUM_DNS_PRIVATE : int
	{
		MAX = 3,
		CACHE_TIMER_IND = 2,
		QUERY_TIMER_IND = 1,
		SOCKET_TIMER_IND = 0,
	}
}

/*
 * Cache entry states 0 to 4, with MAX (5) counting them.
 */
namespace TracePrintGenerated
{
	public enum E_DNS_CACHE_ENTRY_STATE : int
	{
		MAX = 5,
		REMOVED = 4,
		ADDED = 3,
		EXPIRED = 2,
		UPDATED = 1,
		CREATED = 0,
	}
}

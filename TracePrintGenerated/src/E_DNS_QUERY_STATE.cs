/*
 * Query states ENQUEUED, SENDING and DONE as 0–2, with MAX 3.
 */
namespace TracePrintGenerated
{
	public enum E_DNS_QUERY_STATE : int
	{
		DONE = 2,
		MAX = 3,
		SENDING = 1,
		ENQUEUED = 0,
	}
}

/*
 * Query kinds SIMPLE (0) and COMPLEX (1), with MAX giving 2.
 */
namespace TracePrintGenerated
{
	public enum E_DNS_QUERY_TYPE : int
	{
		MAX = 2,
		COMPLEX = 1,
		SIMPLE = 0,
	}
}

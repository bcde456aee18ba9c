/*
 * Query classes IN (1) and ALL (255), with MAX (256) above both.
 */
namespace TracePrintGenerated
{
	public enum E_DNS_QCLASS : int
	{
		ALL = 255,
		IN = 1,
		MAX = 256,
	}
}

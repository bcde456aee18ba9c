/*
 * Record types with gaps from A (1) to NAPTR (35), and MAX 36.
 */
namespace TracePrintGenerated
{
	public enum E_DNS_TYPE : int
	{
		MAX = 36,
		NAPTR = 35,
		SRV = 33,
		TXT = 16,
		MX = 15,
		HINFO = 13,
		PTR = 12,
		SOA = 6,
		CNAME = 5,
		NS = 2,
		A = 1,
	}
}

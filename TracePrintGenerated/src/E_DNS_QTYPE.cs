/*
 * Query types using DNS type codes, sparse from A (1) to ALL (255), with MAX 256.
 */
namespace TracePrintGenerated
{
	public enum E_DNS_QTYPE : int
	{
		ALL = 255,
		MAX = 256,
		MAILB = 253,
		AXFR = 252,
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

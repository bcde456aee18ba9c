/*
 * DNS class codes are set explicitly, with BIT8000 at 0x8000 and MAX just after it at 0x8001.
 */
namespace TracePrintGenerated
{
	public enum NET_E_DNS_CLASS
	{
		IN = 0x01,
		CS = 0x02,
		CH = 0x03,
		HS = 0x04,
		NONE = 0xFE,
		ANY = 0xFF,
		BIT8000 = 0x8000,
		MAX = 0x8001
	}
}

/*
 * Hardware address types where ETHERNET (0) is the only one, so MAX is 1.
 */
namespace TracePrintGenerated
{
	public enum E_DHCP_HW_ADDR_TYPE : int
	{
		MAX = 1,
		ETHERNET = 0,
	}
}

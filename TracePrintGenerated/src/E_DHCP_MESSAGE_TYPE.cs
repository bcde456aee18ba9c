/*
 * DHCP message kinds 0 to 9 with BOOTREQUEST first, and MAX (10) one past DHCPINFORM.
 */
namespace TracePrintGenerated
{
	public enum E_DHCP_MESSAGE_TYPE : int
	{
		MAX = 10,
		DHCPINFORM = 9,
		DHCPRELEASE = 8,
		DHCPNAK = 7,
		DHCPACK = 6,
		DHCPDECLINE = 5,
		DHCPREQUEST = 4,
		DHCPOFFER = 3,
		DHCPDISCOVER = 2,
		BOOTREPLY = 1,
		BOOTREQUEST = 0,
	}
}

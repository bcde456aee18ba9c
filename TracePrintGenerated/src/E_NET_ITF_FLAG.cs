/*
 * Interface option bits 1 through 64, one per name, so all seven set give 127.
 */
namespace TracePrintGenerated
{
	[System.Flags]
	public enum E_NET_ITF_FLAG : int
	{
		FULL_DNS_REGISTRATION = 64,
		DOMAIN_DNS_REGISTRATION = 32,
		DEAD_GW_DETECT = 16,
		ARP_USE_ETHER_SNAP = 8,
		ARP_ALWAYS_SOURCE_ROUTE = 4,
		USE_ZERO_BROADCAST = 2,
		DHCP = 1,
	}
}

/*
 * Interface roles 0 to 4 with LOOPBACK first, and MAX (5) counting them.
 */
namespace TracePrintGenerated
{
	public enum E_NET_ITF_ROLE : int
	{
		MAX = 5,
		VOIP = 4,
		WLAN = 3,
		WAN = 2,
		LAN = 1,
		LOOPBACK = 0,
	}
}

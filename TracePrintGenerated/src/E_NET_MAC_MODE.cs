/*
 * MAC modes 0 to 5 with AUTONEG as 0, and MAX 6.
 */
namespace TracePrintGenerated
{
	public enum E_NET_MAC_MODE : int
	{
		MAX = 6,
		LOOPBACK = 5,
		FULL_DUPLEX_100 = 4,
		HALF_DUPLEX_100 = 3,
		FULL_DUPLEX_10 = 2,
		HALF_DUPLEX_10 = 1,
		AUTONEG = 0,
	}
}

/*
 * IP precedence levels 0 to 7, which fit in three bits, with MAX (8) counting them.
 */
namespace TracePrintGenerated
{
	public enum NET_E_IP_PRECEDENCE : int
	{
		MAX = 8,
		NETWORK_CONTROL = 7,
		INTERNETWORK_CONTROL = 6,
		CRITICAL = 5,
		FLASH_OVERRIDE = 4,
		FLASH = 3,
		IMMEDIATE = 2,
		PRIORITY = 1,
		ROUTINE = 0,
	}
}

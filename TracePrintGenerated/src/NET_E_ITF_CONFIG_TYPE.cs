/*
 * Two configuration types are numbered 0 and 1, and MAX equals 2, their count.
 */
namespace TracePrintGenerated
{
	public enum NET_E_ITF_CONFIG_TYPE
	{
		LOOPBACK,
		ETH,
		MAX
	}
}

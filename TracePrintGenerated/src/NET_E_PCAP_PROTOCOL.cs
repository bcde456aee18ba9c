/*
 * Protocol layers are numbered 0 to 3 in declaration order, so MAX equals 4.
 */
namespace TracePrintGenerated
{
	public enum NET_E_PCAP_PROTOCOL
	{
		ETH,
		IP,
		UDP,
		TCP,
		MAX
	}
}

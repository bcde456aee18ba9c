/*
 * Two NTP access paths are numbered 0 and 1, and MAX is 2.
 */
namespace TracePrintGenerated
{
	public enum NET_E_NTP_ACCESS
	{
		UDP,
		MSGB,
		MAX
	}
}

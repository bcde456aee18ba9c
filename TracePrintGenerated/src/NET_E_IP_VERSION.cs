/*
 * Versions carry their own numbers, and MAX follows VERSION_6 implicitly, so it equals 7.
 */
namespace TracePrintGenerated
{
	public enum NET_E_IP_VERSION
	{
		VERSION_UNKNOWN = 0,
		VERSION_4 = 4,
		VERSION_6 = 6,
		MAX
	}
}

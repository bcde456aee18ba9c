/*
 * Two latency profiles, DEFAULT at 0 and LOW at 1, are followed by MAX at 2.
 */
namespace TracePrintGenerated
{
	public enum ZENVOFEN_E_AXIS_SOURCE_LATENCY_PROFILE
	{
		DEFAULT,
		LOW,
		MAX
	}
}

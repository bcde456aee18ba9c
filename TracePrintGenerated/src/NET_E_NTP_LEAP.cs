/*
 * Four leap values are numbered 0 to 3 in order, followed by MAX at 4.
 */
namespace TracePrintGenerated
{
	public enum NET_E_NTP_LEAP
	{
		NO_WARNING,
		HIGH,
		LOW,
		ALERT,
		MAX
	}
}

/*
 * Eight NTP modes are numbered 0 to 7 in declaration order, so MAX equals 8.
 */
namespace TracePrintGenerated
{
	public enum NET_E_NTP_MODE
	{
		RESERVED,
		SYMETRIC_ACTIVE,
		SYMETRIC_PASSIVE,
		CLIENT,
		SERVER,
		BROADCAST,
		CONTROL,
		PRIVATE,
		MAX
	}
}

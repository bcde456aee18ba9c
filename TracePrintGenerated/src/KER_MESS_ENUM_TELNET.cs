/*
 * Message codes with only TIMER_RESET (0), so MAX is 1.
 */
namespace TracePrintGenerated
{
	public enum KER_MESS_ENUM_TELNET : int
	{
		TIMER_RESET = 0,
		MAX = 1,
	}
}

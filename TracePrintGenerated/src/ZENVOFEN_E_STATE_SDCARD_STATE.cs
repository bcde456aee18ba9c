/*
 * Card states are numbered 0 to 5, with NO_PRESENT as the default 0, and MAX is 6.
 */
namespace TracePrintGenerated
{
	public enum ZENVOFEN_E_STATE_SDCARD_STATE
	{
		NO_PRESENT,
		PRESENT,
		MOUNTING,
		INVALID_FORMAT,
		SCANNING,
		READY,
		MAX
	}
}

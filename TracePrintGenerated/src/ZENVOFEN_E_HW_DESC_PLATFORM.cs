/*
 * Platform codes are numbered 0 to 3, with UNKNOWN as the default 0, and MAX equals 4.
 */
namespace TracePrintGenerated
{
	public enum ZENVOFEN_E_HW_DESC_PLATFORM
	{
		UNKNOWN,
		ARM,
		WIN,
		LIN,
		MAX
	}
}

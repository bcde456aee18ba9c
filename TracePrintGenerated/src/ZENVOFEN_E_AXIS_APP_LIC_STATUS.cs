/*
 * Five license statuses are numbered 0 to 4, with NONE as the default 0, and MAX equals 5.
 */
namespace TracePrintGenerated
{
	public enum ZENVOFEN_E_AXIS_APP_LIC_STATUS
	{
		NONE,
		VALID,
		INVALID,
		MISSING,
		CUSTOM,
		MAX
	}
}

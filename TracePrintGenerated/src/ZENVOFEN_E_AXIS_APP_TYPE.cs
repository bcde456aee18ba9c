/*
 * Application types are numbered 0 to 3, with UNKNOWN as the default 0, and MAX is 4.
 */
namespace TracePrintGenerated
{
	public enum ZENVOFEN_E_AXIS_APP_TYPE
	{
		UNKNOWN,
		PLAYER,
		AAM,
		SYB,
		MAX
	}
}

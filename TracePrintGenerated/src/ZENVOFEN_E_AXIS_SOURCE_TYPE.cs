/*
 * Source types are numbered 0 to 4, with UNKNOWN as 0, and MAX equals 5.
 */
namespace TracePrintGenerated
{
	public enum ZENVOFEN_E_AXIS_SOURCE_TYPE
	{
		UNKNOWN,
		AAM,
		SYB,
		INPUT,
		SIP,
		MAX
	}
}

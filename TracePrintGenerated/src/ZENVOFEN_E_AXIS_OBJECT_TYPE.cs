/*
 * Object types are numbered 0 to 2, with UNKNOWN as the default 0, and MAX equals 3.
 */
namespace TracePrintGenerated
{
	public enum ZENVOFEN_E_AXIS_OBJECT_TYPE
	{
		UNKNOWN,
		SITE,
		DEST,
		MAX
	}
}

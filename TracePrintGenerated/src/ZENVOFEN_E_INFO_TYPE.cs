/*
 * Info types are numbered 0 to 2, with NONE as the default 0, and MAX equals 3.
 */
namespace TracePrintGenerated
{
	public enum ZENVOFEN_E_INFO_TYPE
	{
		NONE,
		RADIO,
		FILE,
		MAX
	}
}

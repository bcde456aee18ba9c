/*
 * Three file types are numbered 0 to 2 in declaration order, and MAX equals 3.
 */
namespace TracePrintGenerated
{
	public enum ZENVOFEN_FW_MNG_E_FILE_TYPE
	{
		BOOT,
		APP,
		V01_05_UPGRADE,
		MAX
	}
}

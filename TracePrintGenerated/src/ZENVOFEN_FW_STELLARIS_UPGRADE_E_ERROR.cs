/*
 * Four error codes are numbered 0 to 3 in declaration order, and MAX equals 4.
 */
namespace TracePrintGenerated
{
	public enum ZENVOFEN_FW_STELLARIS_UPGRADE_E_ERROR
	{
		DF0,
		MISSING_SERNUM,
		WRITE_SERNUM,
		WRITE_BOOT,
		MAX
	}
}

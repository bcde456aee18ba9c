/*
 * Eight notify types are numbered 0 to 7, with NONE as the default 0, and MAX is 8.
 */
namespace TracePrintGenerated
{
	public enum ZENVOFEN_E_GEN_NOTIFY_TYPE
	{
		NONE,
		FILE_MODIFY,
		FILE_ADD,
		FILE_REMOVE,
		FILE_RENAME,
		DIR_RENAME,
		GEN_AGAIN,
		REG_AGAIN,
		MAX
	}
}

/*
 * Five storage locations are numbered 0 to 4 in declaration order, and MAX equals 5.
 */
namespace TracePrintGenerated
{
	public enum ZENVOFEN_E_SRV_STORAGE_LOCATION
	{
		PROGRAM_FILES,
		COMMON_DATA,
		USER_DATA,
		NNFFS,
		ANYWHERE,
		MAX
	}
}

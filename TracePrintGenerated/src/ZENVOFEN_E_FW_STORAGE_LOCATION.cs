/*
 * Six storage locations are numbered 0 to 5 in declaration order, and MAX equals 6.
 */
namespace TracePrintGenerated
{
	public enum ZENVOFEN_E_FW_STORAGE_LOCATION
	{
		DF0,
		DF0_RAW,
		DF0_BACKUP,
		SD0,
		LIN_INIFILE,
		LIN_FIRMWARE,
		MAX
	}
}

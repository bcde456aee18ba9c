/*
 * Seven source IDs are numbered 0 to 6, with SD_USER_0 through SD_USER_2 at 4 to 6, and MAX is 7.
 */
namespace TracePrintGenerated
{
	public enum ZENVOFEN_E_FW_AUDIOMNG_SOURCE_ID
	{
		CAPTURE,
		SERVER,
		RTP,
		SD_OFFLINE,
		SD_USER_0,
		SD_USER_1,
		SD_USER_2,
		MAX
	}
}

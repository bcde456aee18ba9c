/*
 * Sync states 0 to 6 with IDLE first, and MAX (7) counting them.
 */
namespace TracePrintGenerated
{
	public enum ZENVOFEN_E_SD_SYNC_STATE : int
	{
		COLLECTING = 3,
		DONE = 6,
		ERROR = 5,
		PENDING = 4,
		PROCESSING = 2,
		BUSY = 1,
		IDLE = 0,
		MAX = 7,
	}
}

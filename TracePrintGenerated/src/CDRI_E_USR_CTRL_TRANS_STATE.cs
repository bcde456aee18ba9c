/*
 * Control transaction states 0 to 8, with MAX (9) one past RUN.
 */
namespace TracePrintGenerated
{
	public enum CDRI_E_USR_CTRL_TRANS_STATE : int
	{
		DESTROY = 1,
		STOP = 0,
		RUN = 8,
		START_AWAIT = 7,
		START_REQ = 6,
		RESTART_REQ = 5,
		STOP_REQ = 4,
		REALLOC_REQ = 3,
		RELAX = 2,
		MAX = 9,
	}
}

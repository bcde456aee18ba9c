/*
 * Query states are numbered 0 to 2, with IDLE as the default 0, and MAX equals 3.
 */
namespace TracePrintGenerated
{
	public enum ZENVOFEN_FW_MNG_E_QUERY_STATE
	{
		IDLE,
		WAIT_FW_VERSION,
		ANSW_READY,
		MAX
	}
}

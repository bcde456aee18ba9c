/*
 * Three trace events are numbered 0 to 2 in declaration order, and MAX equals 3.
 */
namespace TracePrintGenerated
{
	public enum ZENVOFEN_FW_E_SDCARD_TRACE_EVENT
	{
		STATE,
		ADD_FILE,
		SET_NEXT,
		MAX
	}
}

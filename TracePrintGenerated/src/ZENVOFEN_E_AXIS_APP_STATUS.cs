/*
 * Three application statuses are numbered 0 to 2, and MAX equals 3.
 */
namespace TracePrintGenerated
{
	public enum ZENVOFEN_E_AXIS_APP_STATUS
	{
		IDLE,
		STOPPED,
		RUNNING,
		MAX
	}
}

/*
 * Three command states are numbered 0 to 2, and MAX is 3.
 */
namespace TracePrintGenerated
{
	public enum ZENVOFEN_E_AXIS_COMMAND_STATE
	{
		IDLE,
		RUN,
		PROCESS,
		MAX
	}
}

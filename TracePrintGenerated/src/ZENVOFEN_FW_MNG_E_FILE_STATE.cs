/*
 * File states are numbered 0 to 3, with IDLE as the default 0, and MAX is 4.
 */
namespace TracePrintGenerated
{
	public enum ZENVOFEN_FW_MNG_E_FILE_STATE
	{
		IDLE,
		OPENED,
		READ,
		CLOSED,
		MAX
	}
}

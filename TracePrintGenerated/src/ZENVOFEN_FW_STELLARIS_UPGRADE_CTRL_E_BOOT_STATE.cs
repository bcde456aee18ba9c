/*
 * Boot states are numbered 0 to 3, with INIT as the default 0, and MAX is 4.
 */
namespace TracePrintGenerated
{
	public enum ZENVOFEN_FW_STELLARIS_UPGRADE_CTRL_E_BOOT_STATE
	{
		INIT,
		WAIT_HEAD,
		READ_BOOT,
		WRITE_BOOT,
		MAX
	}
}

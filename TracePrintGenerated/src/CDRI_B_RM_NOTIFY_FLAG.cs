/*
 * Notify flag set holding only REMOTE_REGISTER_ERROR, with bit value 1.
 */
namespace TracePrintGenerated
{
	[System.Flags]
	public enum CDRI_B_RM_NOTIFY_FLAG : int
	{
		REMOTE_REGISTER_ERROR = 1,
	}
}

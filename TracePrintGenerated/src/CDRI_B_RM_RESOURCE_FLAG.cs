/*
 * Resource flag set whose single defined bit is SPARE, value 1.
 */
namespace TracePrintGenerated
{
	[System.Flags]
	public enum CDRI_B_RM_RESOURCE_FLAG : int
	{
		SPARE = 1,
	}
}

/*
 * Resource transaction flags with one defined bit, LOCAL_MACHINE, value 1.
 */
namespace TracePrintGenerated
{
	[System.Flags]
	public enum CDRI_B_RM_RESOURCE_TRANS_FLAG : int
	{
		LOCAL_MACHINE = 1,
	}
}

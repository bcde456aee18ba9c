/*
 * Data flags, so STOP_THREAD and RELEASE_RESOURCES set together make 3.
 */
namespace TracePrintGenerated
{
	[System.Flags]
	public enum CDRI_E_DATA_FLAGS : int
	{
		RELEASE_RESOURCES = 2,
		STOP_THREAD = 1,
	}
}

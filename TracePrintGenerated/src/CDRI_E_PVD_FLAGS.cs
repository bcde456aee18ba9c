/*
 * PVD flag set whose only defined bit is READY, value 1.
 */
namespace TracePrintGenerated
{
	[System.Flags]
	public enum CDRI_E_PVD_FLAGS : int
	{
		READY = 1,
	}
}

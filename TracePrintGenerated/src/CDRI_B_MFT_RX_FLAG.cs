/*
 * Receive flag set for MFT with a single defined bit, ADD_HARMONICS (1).
 */
namespace TracePrintGenerated
{
	[System.Flags]
	public enum CDRI_B_MFT_RX_FLAG : int
	{
		ADD_HARMONICS = 1,
	}
}

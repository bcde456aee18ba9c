/*
 * DTMF flag set whose only defined bit, DETECTION, has value 1.
 */
namespace TracePrintGenerated
{
	[System.Flags]
	public enum CDRI_B_DTMF_FLAGS : int
	{
		DETECTION = 1,
	}
}

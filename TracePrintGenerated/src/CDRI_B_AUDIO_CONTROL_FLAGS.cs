/*
 * Flag set for audio control with one defined bit, PERSISTENT, value 1.
 */
namespace TracePrintGenerated
{
	[System.Flags]
	public enum CDRI_B_AUDIO_CONTROL_FLAGS : int
	{
		PERSISTENT = 1,
	}
}

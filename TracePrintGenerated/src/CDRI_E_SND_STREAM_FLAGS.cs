/*
 * Stream flag set with one defined bit, SMOOTH_BUFFER, value 1.
 */
namespace TracePrintGenerated
{
	[System.Flags]
	public enum CDRI_E_SND_STREAM_FLAGS : int
	{
		SMOOTH_BUFFER = 1,
	}
}

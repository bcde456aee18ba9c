/*
 * Audio channel indices, where MAX (2) is one past RIGHT and counts both channels.
 */
namespace TracePrintGenerated
{
	public enum CDRI_E_AUDIO_CHANNEL : int
	{
		RIGHT = 1,
		LEFT = 0,
		MAX = 2,
	}
}

/*
 * Combinable MP3 codec flags, so REAL_TIME | INCLUDE_FRAME_DESC gives 3.
 */
namespace TracePrintGenerated
{
	[System.Flags]
	public enum CDRI_B_CODEC_MP3_FLAG : int
	{
		REAL_TIME = 2,
		INCLUDE_FRAME_DESC = 1,
	}
}

/*
 * MP3 frame header bits 1 to 16, so all five set give 31.
 */
namespace TracePrintGenerated
{
	[System.Flags]
	public enum MEDIA_B_CODEC_MP3_FRAME_HEADER_FLAGS : int
	{
		ORIGINAL = 16,
		COPYRIGHT = 8,
		PADDING = 2,
		PROTECTION = 1,
		PRIVATE = 4,
	}
}

/*
 * Bitrate modes 0, 3 and 4, leaving 1 and 2 unnamed, with MAX 5.
 */
namespace TracePrintGenerated
{
	public enum MEDIA_E_CODEC_MP3_VBR_MODE : int
	{
		VBR = 4,
		ABR = 3,
		CBR = 0,
		MAX = 5,
	}
}

/*
 * Channel modes 0 to 3 with STEREO first, and MAX (4) counting them.
 */
namespace TracePrintGenerated
{
	public enum MEDIA_E_CODEC_MP3_CHANNEL_MODE : int
	{
		SINGLE = 3,
		DUAL = 2,
		JOINT_STEREO = 1,
		STEREO = 0,
		MAX = 4,
	}
}

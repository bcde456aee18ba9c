/*
 * Numbers the modes from STEREO = 0 to SINGLE = 3, and MAX = 4 is the count.
 */
namespace TracePrintGenerated
{
    public enum MEDIA_E_CODEC_MPEG_AUDIO_CHANNEL_MODE : int
    {
        STEREO,
        JOINT_STEREO,
        DUAL,
        SINGLE,
        MAX
    }
}

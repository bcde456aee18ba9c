/*
 * Numbers the layouts from MONO = 0 to PLANAR_THEATER_5_1 = 4, and MAX = 5 is the count.
 */
namespace TracePrintGenerated
{
    public enum MEDIA_E_AUDIO_CHANNEL_LAYOUT : int
    {
        MONO,
        STEREO,
        THEATER_5_1,
        PLANAR_STEREO,
        PLANAR_THEATER_5_1,
        MAX
    }
}

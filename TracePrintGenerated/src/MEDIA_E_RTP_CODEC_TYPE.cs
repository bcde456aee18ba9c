/*
 * Numbers the codec types from AUDIO = 0 to CONTROL = 3, and MAX = 4 is the count.
 */
namespace TracePrintGenerated
{
    public enum MEDIA_E_RTP_CODEC_TYPE : int
    {
        AUDIO,
        VIDEO,
        IMAGE,
        CONTROL,
        MAX
    }
}

/*
 * CBR is 0, then ABR = 3 and VBR = 4, so 1 and 2 belong to no member. MAX is 5.
 */
namespace TracePrintGenerated
{
    public enum MEDIA_E_CODEC_MPEG_AUDIO_VBR_MODE : int
    {
        CBR,
        ABR = 3,
        VBR = 4,
        MAX
    }
}

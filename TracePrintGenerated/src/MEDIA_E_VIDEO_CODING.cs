/*
 * Numbers the codings from H263 = 0 to H265 = 2, and MAX = 3 is the count.
 */
namespace TracePrintGenerated
{
    public enum MEDIA_E_VIDEO_CODING : int
    {
        H263,
        H264,
        H265,
        MAX
    }
}

/*
 * NONE is 0, so it is the default value. LIGHT is 2, and MAX = 3 is the count.
 */
namespace TracePrintGenerated
{
    public enum MEDIA_E_RTP_VAD_TYPE : int
    {
        NONE,
        G729B,
        LIGHT,
        MAX
    }
}

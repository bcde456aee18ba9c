/*
 * Numbers the protocols from HTTP = 0 to MMS = 2, and MAX = 3 is the count.
 */
namespace TracePrintGenerated
{
    public enum MEDIA_E_SOURCE_PROTOCOL : int
    {
        HTTP,
        RTSP,
        MMS,
        MAX
    }
}

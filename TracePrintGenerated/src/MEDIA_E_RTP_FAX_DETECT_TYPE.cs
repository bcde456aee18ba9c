/*
 * Numbers the modes from ALWAYS = 0 to NEVER = 3, and MAX = 4 is the count.
 */
namespace TracePrintGenerated
{
    public enum MEDIA_E_RTP_FAX_DETECT_TYPE : int
    {
        ALWAYS,
        INCOMING,
        OUTGOING,
        NEVER,
        MAX
    }
}

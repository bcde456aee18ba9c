/*
 * NONE is 0, so it is the default value. STUN is 2, and MAX = 3 is the count.
 */
namespace TracePrintGenerated
{
    public enum MEDIA_E_RTP_NAT_METHOD : int
    {
        NONE,
        FIXED,
        STUN,
        MAX
    }
}

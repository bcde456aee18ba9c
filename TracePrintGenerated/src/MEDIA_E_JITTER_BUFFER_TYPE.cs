/*
 * Numbers the buffer types from FIXED = 0 to NON_MANAGED_NET_ADAPTIVE = 3, and MAX = 4 is the
 * count.
 */
namespace TracePrintGenerated
{
    public enum MEDIA_E_JITTER_BUFFER_TYPE : int
    {
        FIXED,
        ADAPTIVE,
        SHORT_RUN_ADAPTIVE,
        NON_MANAGED_NET_ADAPTIVE,
        MAX
    }
}

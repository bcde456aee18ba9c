/*
 * UNKNOWN is 0, so it is the default value. REALTIME is 2, and MAX = 3 is the count.
 */
namespace TracePrintGenerated
{
    public enum MEDIA_E_CLOCK_SOURCE : int
    {
        UNKNOWN,
        SYSTEMTICK,
        REALTIME,
        MAX
    }
}

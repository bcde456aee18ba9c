/*
 * OFF is 0, so it is the default value. SYNC is 2, and MAX = 3 is the count.
 */
namespace TracePrintGenerated
{
    public enum MEDIA_E_CLOCK_MODE : int
    {
        OFF,
        UNSYNC,
        SYNC,
        MAX
    }
}

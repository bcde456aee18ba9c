/*
 * Seven ordered speed levels from EXTREMLY_FAST at 0 to EXTREMLY_SLOW at 6; DEFAULT sits at -1 and
 * MAX equals 7.
 */
namespace TracePrintGenerated
{
    public enum SP_E_KT
    {
        DEFAULT = -1,
        EXTREMLY_FAST,
        VERY_FAST,
        FAST,
        OPTIMAL,
        SLOW,
        VERY_SLOW,
        EXTREMLY_SLOW,
        MAX
    }
}

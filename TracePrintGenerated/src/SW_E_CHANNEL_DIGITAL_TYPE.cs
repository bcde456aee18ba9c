/*
 * Types from NONE at 0 to H12 at 5; MAX is 6, their count.
 */
namespace TracePrintGenerated
{
    public enum SW_E_CHANNEL_DIGITAL_TYPE
    {
        NONE,
        D,
        B,
        H0,
        H11,
        H12,
        MAX
    }
}

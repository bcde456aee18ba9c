/*
 * Four independent bits, TONE_IN 0x1 through CANCEL_ABLE 0x8, combined with bitwise OR.
 */
namespace TracePrintGenerated
{
    [System.Flags]
    public enum SST_E_AUX_FLAG
    {
        TONE_IN = 0x1,
        TONE_OUT = 0x2,
        TONE_TOUT = 0x4,
        CANCEL_ABLE = 0x8
    }
}

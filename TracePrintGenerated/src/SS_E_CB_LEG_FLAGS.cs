/*
 * Four combinable leg bits, FORCE_QUEUE 0x1 through DISABLE_FORWARDING 0x8.
 */
namespace TracePrintGenerated
{
    [System.Flags]
    public enum SS_E_CB_LEG_FLAGS
    {
        FORCE_QUEUE = 0x1,
        TRANSFER_RETURN = 0x2,
        SIMULATE_HOLD_CLIP = 0x4,
        DISABLE_FORWARDING = 0x8
    }
}

/*
 * Ten connection states from CREATED at 0 to CLEARING at 9; MAX is 10, their count.
 */
namespace TracePrintGenerated
{
    public enum SS_E_CF_CON_STATE
    {
        CREATED,
        DESTROYED,
        WAIT_START,
        WAIT_VPS,
        WAIT_EXT,
        ALLOC_BRIDGE,
        REARRANGE,
        FREE_BRIDGE,
        STARTED,
        CLEARING,
        MAX
    }
}

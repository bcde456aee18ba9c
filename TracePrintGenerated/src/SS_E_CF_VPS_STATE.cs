/*
 * Ten states from CREATED at 0 to CLEARED at 9, so MAX is 10, their count.
 */
namespace TracePrintGenerated
{
    public enum SS_E_CF_VPS_STATE
    {
        CREATED,
        DESTROYED,
        GET_OPONENT_INFO,
        GET_OPONENT_INFO_SINGLE,
        DISCONNECT_OPONENT,
        WAIT_START,
        STARTED,
        ECT,
        OPONENT,
        CLEARED,
        MAX
    }
}

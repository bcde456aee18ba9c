/*
 * Numbers the states from INIT = 0 to CHECK_WEL_OFF = 3, and MAX = 4 is the count.
 */
namespace TracePrintGenerated
{
    public enum MACRONIX_NV_MEMORY_E_MX25_CHECK_PREV_OP_STATE : int
    {
        INIT,
        WAIT_WIP,
        CLEAR_WEL,
        CHECK_WEL_OFF,
        MAX
    }
}

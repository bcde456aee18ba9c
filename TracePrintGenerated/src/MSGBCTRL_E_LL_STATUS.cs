/*
 * Numbers the statuses from DONE = 0 to ACTIVE = 5, and MAX = 6 is the count.
 */
namespace TracePrintGenerated
{
    public enum MSGBCTRL_E_LL_STATUS : int
    {
        DONE,
        ALLOCATING,
        RETRY_TIMING,
        ALLOCATED,
        ACTIVATE_PROGRESS,
        ACTIVE,
        MAX
    }
}

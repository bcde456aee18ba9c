/*
 * Numbers the statuses from DONE = 0 to LL_RES_ACTIVE = 4, and MAX = 5 is the count.
 */
namespace TracePrintGenerated
{
    public enum MSGBRC_E_CHAN_STATUS : int
    {
        DONE,
        RETRY_TIMING,
        LL_RES_ALLOC,
        LL_RES_ACTIVATE_PROGRESS,
        LL_RES_ACTIVE,
        MAX
    }
}

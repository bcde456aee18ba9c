/*
 * Types BUSY 0, NO_ANSWER 1 and QUEUE 2; MAX is 3, their count.
 */
namespace TracePrintGenerated
{
    public enum SS_E_RESERVE_USER_TYPE
    {
        BUSY,
        NO_ANSWER,
        QUEUE,
        MAX
    }
}

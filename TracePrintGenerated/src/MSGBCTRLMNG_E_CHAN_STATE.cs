/*
 * NULL is 0, which is what a default-initialized field holds. ERROR is 4, and MAX is 5.
 */
namespace TracePrintGenerated
{
    public enum MSGBCTRLMNG_E_CHAN_STATE : int
    {
        NULL, // def
        USER_RUNNING,
        USER_TERMINATE,
        USER_NEW_CONFIG,
        ERROR,
        MAX
    }
}

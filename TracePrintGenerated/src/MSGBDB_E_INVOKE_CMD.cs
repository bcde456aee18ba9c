/*
 * Numbers the commands from LIST_CHANS = 0 to CLOSE_TCPSRV = 2, and MAX = 3 is the count.
 */
namespace TracePrintGenerated
{
    public enum MSGBDB_E_INVOKE_CMD : int
    {
        LIST_CHANS,
        OPEN_TCPSRV,
        CLOSE_TCPSRV,  // + server port
        MAX
    }
}

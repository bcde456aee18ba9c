/*
 * Numbers the states from CLOSE = 0 to CONNECT = 3, and MAX = 4 is the count.
 */
namespace TracePrintGenerated
{
    public enum LWIP_E_TCP_PVD_STATE : int
    {
        CLOSE,
        LISTEN,
        ACCEPT,
        CONNECT,
        MAX
    }
}

/*
 * Numbers four message kinds from 0 to 3, and MAX, at 4, is their count.
 */
namespace TracePrintGenerated {
    public enum KER_MESS_ENUM_HTTP_TRACE {
        HTTP_RX_HEADER = 0, 
        HTTP_RX_BODY = 1, 
        HTTP_TX = 2, 
        HTTP_TIMEOUT = 3, 
        MAX = 4
    }
}

/*
 * A single member sits at zero, so MAX, one past it, equals 1.
 */
namespace TracePrintGenerated {
    public enum KER_MESS_ENUM_MSGBRC_TRACE {
        KER_MESS_ENUM_MSGBRC_TRACE_EMPTY = 0, 
        MAX = 1
    }
}

/*
 * A single member sits at zero, so MAX, one past it, is 1.
 */
namespace TracePrintGenerated {
    public enum KER_MESS_ENUM_MSGBCTRL_TRACE {
        KER_MESS_ENUM_MSGBCTRL_TRACE_EMPTY = 0, 
        MAX = 1
    }
}

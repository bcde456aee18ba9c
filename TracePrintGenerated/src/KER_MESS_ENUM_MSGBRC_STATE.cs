/*
 * One message kind sits at zero, and MAX, at 1, is the count.
 */
namespace TracePrintGenerated {
    public enum KER_MESS_ENUM_MSGBRC_STATE {
        CHAN_STATE_CHANGE = 0, 
        MAX = 1
    }
}

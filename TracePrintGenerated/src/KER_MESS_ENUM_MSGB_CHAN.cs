/*
 * One member sits at zero, and MAX, one past it, equals 1.
 */
namespace TracePrintGenerated {
    public enum KER_MESS_ENUM_MSGB_CHAN {
        KER_MESS_ENUM_MSGB_CHAN_EMPTY = 0, 
        MAX = 1
    }
}

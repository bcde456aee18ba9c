/*
 * One member sits at zero, and MAX, one past it, is 1.
 */
namespace TracePrintGenerated {
    public enum KER_MESS_ENUM_MSGB_TXT {
        KER_MESS_ENUM_MSGB_TXT_EMPTY = 0, 
        MAX = 1
    }
}

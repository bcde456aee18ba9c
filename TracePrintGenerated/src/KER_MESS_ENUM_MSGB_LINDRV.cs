/*
 * A single member sits at zero, so MAX, one past it, is 1.
 */
namespace TracePrintGenerated {
    public enum KER_MESS_ENUM_MSGB_LINDRV {
        KER_MESS_ENUM_MSGB_LINDRV_EMPTY = 0, 
        MAX = 1
    }
}

/*
 * Numbers thirteen message kinds from 0 to 12, and MAX, at 13, equals their count.
 */
namespace TracePrintGenerated {
    public enum KER_MESS_ENUM_MSGBDB {
        TABLE_EVENT = 0, 
        MSGBMNG_THREAD_DESTROYED = 1, 
        MSGBMNG_SET_ID = 2, 
        CHAN_CREATED = 3, 
        CHAN_CFG_CHANGED = 4, 
        CHAN_DELETED = 5, 
        CHAN_STATE = 6, 
        CHAN_DONE = 7, 
        CON_CREATE = 8, 
        CON_CONNECTED = 9, 
        CON_DELETE = 10, 
        CON_STATE = 11, 
        CON_PROPS = 12, 
        /// <summary>
        /// When adding a value, keep MAX one above the highest member.
        /// </summary>
        MAX = 13
    }
}

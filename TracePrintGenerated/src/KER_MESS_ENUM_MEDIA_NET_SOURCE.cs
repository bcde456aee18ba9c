/*
 * Numbers seven message kinds from 0 to 6, and MAX, at 7, gives their count.
 */
namespace TracePrintGenerated {
    public enum KER_MESS_ENUM_MEDIA_NET_SOURCE {
        SUBSCRIBE_REQ = 0, 
        GET_URL_REQ = 1, 
        GET_URL_CONF = 2, 
        SET_URL_ENTRY_REQ = 3, 
        SET_URL_ENTRY_CONF = 4, 
        FLUSH_ENTRIES_REQ = 5, 
        DB_SUBSCRIBE_SOURCE_IND = 6, 
        MAX = 7
    }
}

/*
 * Numbers twenty-one message kinds in sequence from 0 to 20, and MAX, at 21, equals their count,
 * so each value below MAX names exactly one member.
 */
namespace TracePrintGenerated {
    public enum KER_MESS_ENUM_NET {
        ITF_ADD_REQ = 0, 
        ITF_REMOVE_REQ = 1, 
        ITF_DATA_IND = 2, 
        ITF_LINK_UP_IND = 3, 
        ITF_LINK_DOWN_IND = 4, 
        ITF_LINK_ACTIVITY_IND = 5, 
        ITF_NOTIFY_REQ = 6, 
        ITF_NOTIFY_IND = 7, 
        ITF_ENUM_REQ = 8, 
        ITF_ENUM_CONF = 9, 
        SYS_TIMEOUT_IND = 10, 
        SOCK_THREAD_DONE = 11, 
        DB_ITF_CHANGE_IND = 12, 
        DB_ITF_PERSISTENT_CHANGE_IND = 13, 
        DB_ROUTE_CHANGE_IND = 14, 
        SET_PROXY_REQ = 15, 
        SET_PROXY_CONF = 16, 
        GET_URL_PROXY_REQ = 17, 
        GET_URL_PROXY_CONF = 18, 
        GET_URL_PROXY_ACCESS_REQ = 19, 
        GET_URL_PROXY_ACCESS_CONF = 20, 
        /// <summary>
        /// Each value is written out, so adding a member also means raising MAX to match the new
        /// count.
        /// </summary>
        MAX = 21
    }
}

/*
 * Numbers sixteen message kinds in sequence from 0 to 15, with MAX at 16 equal to their count.
 */
namespace TracePrintGenerated {
    public enum KER_MESS_ENUM_MS {
        MS_SETUP_IND = 0, 
        MS_SETUP_RESP = 1, 
        MS_RESULT_REQ = 2, 
        MS_CANCEL_IND = 3, 
        MS_SETUP_REQ = 4, 
        MS_SETUP_CONF = 5, 
        MS_RESULT_IND = 6, 
        MS_CANCEL_REQ = 7, 
        MS_VIRTUAL_PORT_LOGIN_IND = 8, 
        MS_VIRTUAL_PORT_LOGOUT_IND = 9, 
        MS_SET_HOOK_REQ = 10, 
        MS_SET_HOOK_CONF = 11, 
        MS_RESET_HOOK_REQ = 12, 
        MS_RESET_HOOK_CONF = 13, 
        MS_NEW_MESSAGE_IND = 14, 
        MS_REPEAT_TIMER_IND = 15, 
        /// <summary>
        /// Every value is written out, so adding a member means raising MAX by hand to keep it
        /// equal to the count.
        /// </summary>
        MAX = 16
    }
}

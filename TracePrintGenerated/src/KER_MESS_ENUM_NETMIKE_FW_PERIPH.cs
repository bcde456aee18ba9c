/*
 * One message kind sits at zero, and MAX, one past it, is 1.
 */
namespace TracePrintGenerated {
    public enum KER_MESS_ENUM_NETMIKE_FW_PERIPH {
        MSG_LED_ACT_TIMER_IND = 0, 
        MAX = 1
    }
}

/*
 * Numbers five message kinds from 0 to 4, and MAX, at 5, is their count.
 */
namespace TracePrintGenerated {
    public enum KER_MESS_ENUM_MEDIA_AVLIB_PVD {
        RX = 0, 
        TX = 1, 
        CTRL = 2, 
        STATE = 3, 
        TIMER = 4, 
        MAX = 5
    }
}

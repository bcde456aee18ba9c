/*
 * A single member sits at zero, so MAX, one past it, equals 1.
 */
namespace TracePrintGenerated {
    public enum KER_MESS_ENUM_MAX_AUDIO_I2C {
        KER_MESS_ENUM_MAX_AUDIO_I2C_EMPTY = 0, 
        MAX = 1
    }
}

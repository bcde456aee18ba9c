/*
 * Fourteen bits from OUT at 0x1 to OUT_ALERTING_MODE_ON at 0x2000, combined with bitwise OR; zero
 * means no bit is set.
 */
namespace TracePrintGenerated
{
    [System.Flags]
    public enum SST_E_BIO_FLAG
    {
        OUT = 0x1,
        OUT_WHOLE_PROGRESS = 0x2,
        IN_WHOLE_PROGRESS = 0x4,
        IN_MONITOR = 0x8,
        IN_SMS_ON = 0x10,
        /// <summary>
        /// Each IN_SMS state bit is followed by its paired _LOCK bit one position higher, for
        /// example 0x10 and 0x20.
        /// </summary>
        IN_SMS_ON_LOCK = 0x20,
        IN_SMS_OFF = 0x40,
        IN_SMS_OFF_LOCK = 0x80,
        IN_SMS_ERR = 0x100,
        IN_SMS_ERR_LOCK = 0x200,
        IN_SMS_READY = 0x400,
        IN_SMS_READY_LOCK = 0x800,
        OUT_STATE_ON = 0x1000,
        OUT_ALERTING_MODE_ON = 0x2000
    }
}

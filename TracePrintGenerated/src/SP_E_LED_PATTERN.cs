/*
 * LED patterns numbered from OFF at 0 to HOLDED at 8, so MAX equals the count, 9.
 */
namespace TracePrintGenerated
{
    public enum SP_E_LED_PATTERN
    {
        OFF,
        ON,
        ALERTING,
        PROCEEDING,
        DIALING,
        ERROR,
        MISSED_CALLS,
        MUTE,
        HOLDED,
        MAX
    }
}

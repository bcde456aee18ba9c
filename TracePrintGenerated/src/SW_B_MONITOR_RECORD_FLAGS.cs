/*
 * Single flag INCOMING at 0x1; a value of zero means it is clear.
 */
namespace TracePrintGenerated
{
    [System.Flags]
    public enum SW_B_MONITOR_RECORD_FLAGS
    {
        INCOMING = 0x1
    }
}

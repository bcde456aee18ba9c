/*
 * Stream direction bits UP 0x1 and DN 0x2; both together make 0x3.
 */
namespace TracePrintGenerated
{
    [System.Flags]
    public enum SW_B_STREAM_MASK
    {
        UP = 0x1,
        DN = 0x2
    }
}

/*
 * Two combinable bits, SHARED 0x1 and AUTO_DELETE 0x2; both together make 0x3.
 */
namespace TracePrintGenerated
{
    [System.Flags]
    public enum SW_B_PROGRESS_FLAGS
    {
        SHARED = 0x1,
        AUTO_DELETE = 0x2
    }
}

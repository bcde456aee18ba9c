/*
 * Three query bits, NEW_ONLY 0x1, HANDLED 0x2 and DELETE 0x4, combined with bitwise OR.
 */
namespace TracePrintGenerated
{
    [System.Flags]
    public enum SS_B_VM_RECORD_QUERY_FLAG
    {
        NEW_ONLY = 0x1,
        HANDLED = 0x2,
        DELETE = 0x4
    }
}

/*
 * Four combinable bits, CFEC 0x1, CFNA 0x2, CFU 0x4 and GREETING 0x8.
 */
namespace TracePrintGenerated
{
    [System.Flags]
    public enum SS_B_VM_USER_PARAM_SET
    {
        CFEC = 0x1,
        CFNA = 0x2,
        CFU = 0x4,
        GREETING = 0x8
    }
}

/*
 * Three combinable configuration bits, DIR_MEM_TO_PERIPH 0x1, BURST_ONLY 0x2 and SWREQ 0x4.
 */
namespace TracePrintGenerated
{
    [System.Flags]
    public enum STELLARIS_LM3S_S_UDMA_PERIPH_CFG_FLAGS
    {
        DIR_MEM_TO_PERIPH = 0x1,
        BURST_ONLY = 0x2,
        SWREQ = 0x4
    }
}

/*
 * Three combinable bits, ACTIVE 0x1, PINGPONG 0x2 and PINGPONG_ALT 0x4.
 */
namespace TracePrintGenerated
{
    [System.Flags]
    public enum STELLARIS_LM3S_S_UDMA_PERIPH_WORK_FLAGS
    {
        ACTIVE = 0x1,
        PINGPONG = 0x2,
        PINGPONG_ALT = 0x4
    }
}

/*
 * Modes carry explicit, non-consecutive values 1, 2, 3 and 7; MAX is 8, and 0 is unnamed.
 */
namespace TracePrintGenerated
{
    public enum STELLARIS_LM3S_S_UDMA_PERIPH_MODE
    {
        BASIC = 0x1,
        AUTO = 0x2,
        PINGPONG = 0x3,
        SCATTER_GATHER = 0x7,
        MAX = 0x8
    }
}

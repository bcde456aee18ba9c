/*
 * Each member _N holds log2 of N, so _8 is 3 and _1024 is 10; MAX is 11, their count.
 */
namespace TracePrintGenerated
{
    public enum STELLARIS_LM3S_S_UDMA_PERIPH_ARB_SIZE
    {
        _1,
        _2,
        _4,
        _8,
        _16,
        _32,
        _64,
        _128,
        _256,
        _512,
        _1024,
        MAX
    }
}

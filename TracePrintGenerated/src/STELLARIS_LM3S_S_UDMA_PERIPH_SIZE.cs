/*
 * Each member _N holds log2 of N/8: _8 is 0, _16 is 1, _32 is 2; MAX is 3.
 */
namespace TracePrintGenerated
{
    public enum STELLARIS_LM3S_S_UDMA_PERIPH_SIZE
    {
        _8,
        _16,
        _32,
        MAX
    }
}

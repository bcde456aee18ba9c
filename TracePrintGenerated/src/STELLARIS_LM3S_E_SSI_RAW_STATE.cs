/*
 * Ordered states INTRO 0, CMD 1, DATA 2, OUTRO 3 and FINISHED 4; MAX is 5.
 */
namespace TracePrintGenerated
{
    public enum STELLARIS_LM3S_E_SSI_RAW_STATE
    {
        INTRO,
        CMD,
        DATA,
        OUTRO,
        FINISHED,
        MAX
    }
}

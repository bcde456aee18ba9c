/*
 * States FIRST 0, NONE 1, OPENING 2, INIT 3 and ACTIVE 4; MAX is 5.
 */
namespace TracePrintGenerated
{
    public enum SS_E_DTMF_STATE
    {
        FIRST,
        NONE,
        OPENING,
        INIT,
        ACTIVE,
        MAX
    }
}

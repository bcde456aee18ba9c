/*
 * States FIRST 0, NONE 1, INIT 2 and ACTIVE 3; MAX is 4, their count.
 */
namespace TracePrintGenerated
{
    public enum SS_E_UR_STATE
    {
        FIRST,
        NONE,
        INIT,
        ACTIVE,
        MAX
    }
}

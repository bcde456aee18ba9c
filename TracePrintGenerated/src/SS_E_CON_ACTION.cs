/*
 * Actions ATTACH 0, DETACH 1 and FREED 2; MAX is 3, their count.
 */
namespace TracePrintGenerated
{
    public enum SS_E_CON_ACTION
    {
        ATTACH,
        DETACH,
        FREED,
        MAX
    }
}

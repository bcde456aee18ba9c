/*
 * NORM 0, EXT 1 and CHANGED_TO_EXT 2; MAX is 3, their count.
 */
namespace TracePrintGenerated
{
    public enum SS_E_CF_CON_EXT
    {
        NORM,
        EXT,
        CHANGED_TO_EXT,
        MAX
    }
}

/*
 * Six states from FIRST at 0 to INIT_PARS at 5; MAX is 6, their count.
 */
namespace TracePrintGenerated
{
    public enum SS_E_INFO_STATE
    {
        FIRST,
        READY,
        CP,
        CP_AGAIN,
        DEST_INFO,
        INIT_PARS,
        MAX
    }
}

/*
 * Channel states FIRST 0, NONE 1, WAIT_CONF 2 and ALLOCATED 3; MAX is 4.
 */
namespace TracePrintGenerated
{
    public enum SS_E_CHANNEL_STATE
    {
        FIRST,
        NONE,
        WAIT_CONF,
        ALLOCATED,
        MAX
    }
}

/*
 * Nine port types from UNKNOWN at 0 to DEBUG at 8; MAX is 9, their count.
 */
namespace TracePrintGenerated
{
    public enum SW_E_PORT_TYPE
    {
        UNKNOWN,
        TDM_BUS,
        TDM_ENDPOINT,
        TDM_ENDPOINT_SHARED,
        TDM_ENDPOINT_DIGITAL,
        RTP,
        SS,
        SP,
        DEBUG,
        MAX
    }
}

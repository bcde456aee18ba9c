/*
 * Two strategies, IMMEDIATE at 0 and ALERTING at 1; MAX is 2.
 */
namespace TracePrintGenerated
{
    public enum SS_E_DISA_STRATEGY
    {
        IMMEDIATE,
        ALERTING,
        MAX
    }
}

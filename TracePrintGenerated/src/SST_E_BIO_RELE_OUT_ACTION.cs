/*
 * Actions numbered from NONE at 0 to OFF_PULSE at 4; MAX is 5, their count.
 */
namespace TracePrintGenerated
{
    public enum SST_E_BIO_RELE_OUT_ACTION
    {
        NONE,
        ON,
        OFF,
        ON_PULSE,
        OFF_PULSE,
        MAX
    }
}

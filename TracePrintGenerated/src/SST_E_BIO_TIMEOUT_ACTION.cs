/*
 * Timeout actions NONE 0, CLEARING 1 and CALL 2; MAX is 3, their count.
 */
namespace TracePrintGenerated
{
    public enum SST_E_BIO_TIMEOUT_ACTION
    {
        NONE,
        CLEARING,
        CALL,
        MAX
    }
}

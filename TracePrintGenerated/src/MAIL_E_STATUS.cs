/*
 * Status values run from OK = 0 to QUIT_FAILURE = 9. MAX is 10, and OK is the default zero value.
 */
namespace TracePrintGenerated
{
    public enum MAIL_E_STATUS : int
    {
        OK = 0,
        ERROR,
        CANCELED,
        DNS_ERROR,
        SERVER_FAILURE,
        HELLO_FAILURE,
        MAIL_FAILURE,
        RCPT_FAILURE,
        DATA_FAILURE,
        QUIT_FAILURE,
        MAX
    }
}

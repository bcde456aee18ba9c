/*
 * Eight connection states from NULL at 0 to DELETED at 7; MAX is 8, their count.
 */
namespace TracePrintGenerated
{
    public enum SS_E_CB_CON_STATE
    {
        NULL,
        WAITING_ACTIVATE,
        WAITING_SECOND,
        WAITING_TONE,
        WAITING_TRANSFER,
        WAITING_TRANSFER_CONF,
        CREATED,
        DELETED,
        MAX
    }
}

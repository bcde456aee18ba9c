/*
 * Eight connection states from CREATED at 0 to GET_ECT at 7; MAX is 8, their count.
 */
namespace TracePrintGenerated
{
    public enum SS_E_CTC_CON_STATE
    {
        CREATED,
        TRYING,
        WAIT_INTERVAL,
        WAIT_DETECTOR,
        PLAYING_DETECTOR,
        WAIT_DETECTION,
        DEFAULT_DEST,
        GET_ECT,
        MAX
    }
}

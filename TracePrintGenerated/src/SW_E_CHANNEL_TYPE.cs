/*
 * Eighteen channel types from UNKNOWN at 0 to MFT at 17, so MAX equals 18, their count.
 */
namespace TracePrintGenerated
{
    public enum SW_E_CHANNEL_TYPE
    {
        UNKNOWN,
        BUS,
        BASIC,
        DIGITAL,
        SHARED,
        PROGRESS,
        MONITOR,
        RTP,
        RTP_TRANSCODER,
        /// <summary>
        /// The SS group runs consecutively from SS at 9 to SS_RECORDER at 15.
        /// </summary>
        SS,
        SS_CNF,
        SS_CNF_SUBSCRIBER,
        SS_CNF_BRIDGE,
        SS_BRIDGE,
        SS_PLAYER,
        SS_RECORDER,
        SP,
        MFT,
        MAX
    }
}

/*
 * Declares int-backed enums with explicit values for network settings and for the
 * ELLELIX_CDRI_E_TYPE kinds; there are no methods.
 */
using System;

namespace TracePrintGenerated
{

    #region Networking types

    /// <summary>
    /// Each member is a distinct single bit (8, 4, 2, 1), so they combine by bitwise OR; for
    /// example, MINIMIZE_DELAY | MAXIMIZE_THROUGHPUT gives 12.
    /// </summary>
    [Flags]
    public enum NET_E_IP_TOS : int
    {
        MINIMIZE_DELAY = 8,
        MAXIMIZE_THROUGHPUT = 4,
        MAXIMIZE_RELIABILITY = 2,
        MINIMIZE_COST = 1,
    };

    public enum NET_E_JITTER_BUFFER_TYPE : int
    {
        /// <summary>
        /// MAX sits one above the largest other member (4 against 3), as it does in the three enums
        /// below.
        /// </summary>
        MAX = 4,
        NON_MANAGED_NET_ADAPTIVE = 3,
        SHORT_RUN_ADAPTIVE = 2,
        ADAPTIVE = 1,
        FIXED = 0,
    };

    public enum NET_E_MEDIA_GENRE : int
    {
        UNKNOWN = 0,
        MAX = 3,
        JAZZ = 2,
        ROCK = 1,
    };

    public enum NET_E_MEDIA_PROTOCOL : int
    {
        MMS = 2,
        RTSP = 1,
        HTTP = 0,
        MAX = 3,
    };

    public enum NET_E_NAME_TYPE : int
    {
        MAX = 3,
        FQDN = 2,
        DOMAIN = 1,
        HOST = 0,
    };

    #endregion

    #region ELLELIX

    /// <summary>
    /// Members are listed out of numeric order but cover every value from 0 to 22, with MAX at 23;
    /// values are explicit, so reordering lines keeps them.
    /// </summary>
    public enum ELLELIX_CDRI_E_TYPE : int
    {
        CODEC = 20,
        MULTICAST_CHILD = 17,
        MULTICAST = 16,
        SOUND_BUFFER = 15,
        RETRANS_CHILD = 14,
        RETRANSMITTER = 13,
        DECODER = 12,
        ENCODER = 11,
        RES_CHILD = 10,
        RESAMPLER = 9,
        LIM_CHILD = 7,
        LIMITER = 6,
        MIXER_CHILD = 5,
        MIXER = 4,
        REC_CHILD = 3,
        RECORDER = 2,
        PLAYER = 1,
        NOT_USED = 0,
        RTP = 21,
        RADIO = 19,
        MAX = 23,
        UDP = 22,
        SIP = 18,
        FILE = 8,
    }; 

    #endregion

}

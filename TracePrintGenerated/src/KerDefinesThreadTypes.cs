/*
 * Gives each thread type a fixed int value, from ANY = 0 up to ZENVOFEN_FW_PERIPH = 68, grouped by
 * blank lines. Every member before MAX has an explicit value, so reordering those lines changes no
 * number. A new member written without a value takes the previous value plus one, and C# accepts a
 * duplicate value without error.
 */
namespace TracePrintGenerated
{
    public enum KerDefinesThreadTypes : int
    {
        ANY = 0,

        CDRI3_RM = 1,
        CDRI3_RM_REMOTE = 2,

        MSGBRC = 3,
        MSGBRC_MNG = 4,
        MSGBRC_FW_MNG = 5,

        MSGB_LINDRV = 6,
        MSGBCTRL = 7,
        MSGBCTRL_MNG = 8,
        MSGBCTRL_FW_MNG = 9,

        NET = 10,
        DNS = 11,
        NET_BONJOUR = 12,
        NET_SCANNER = 13,
        NET_SCANNER_REMOTE = 14,

        NTP = 15,
        NTP_SERVER = 16,

        /// <summary>
        /// NTP_SERVER is 16 and this jumps to 20, so 17, 18 and 19 belong to no member.
        /// </summary>
        NET_TFTP = 20,

        FS = 21,

        MEDIA_MNG = 22,
        MEDIA_NNF = 23,

        WEB_SRV = 24,

        COLL = 25,

        SCHED = 26,

        DB = 27,
        DB_REMOTE = 28,
        DB_STORAGE = 29,

        DB_BAK = 30,

        SW =31,
        SW_LOG = 32,

        CP = 33,

        TSIM = 34,

        SS = 35,

        SP = 36,

        CC=37,

        MS=38,

        AOC=39,
        AOC_LOG = 40,

        PBHLP=41,

        PSAVL = 42,
        PSASL = 43,
        PSGSM = 44,

        SIP=45,

        SMTPC=46,

        DSS1IE_L2=47,
        DSS1IE_L3=48,

        LANG=49,
        LANG_SRV=50,

        SEC=51,

        WRAPPER=52,

        // NNB Threads
        NNB=53,
        NNBXML=54,
        NNB_NET=55,

        // NNB AOC
        NNBAOC=56,
        NNBAOCXML=57,
        NNB_HTTP=58,

        // NNSL
        NNSL = 59,

        // EllelixController
        ZENVOFEN_CTRL_PROXY = 60,
        ZENVOFEN_CTRL_SERVER = 61,
        ZENVOFEN_CTRL_PANEL = 62,
        ZENVOFEN_CTRL_AXIS = 63,
        ZENVOFEN_LIC = 64,

        // EllelixFW
        ZENVOFEN_FW_CTRL = 65,
        ZENVOFEN_FW_AUDIO = 66,
        ZENVOFEN_FW_LOCAL_MNG = 67,
        ZENVOFEN_FW_PERIPH = 68,

        /// <summary>
        /// MAX gets no explicit value, so it is 68 + 1 = 69. That is one past the highest value,
        /// not the member count, which is 66 because 17 to 19 are unused.
        /// </summary>
        MAX
    }
}

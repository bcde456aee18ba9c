/*
 * Defines named integer constants and contains no behaviour. The [Flags] enums give each member
 * its own power-of-two bit so that several can be combined in one value. The sequential enums
 * describe messages, result codes and states. Most sequential enums end in MAX, which equals the
 * count of members counted from zero. State enums also add DELETED = -1 just below that range.
 * Values only mean something when cast to or from integers, so reordering implicitly numbered
 * members changes the numbers that follow.
 */
namespace TracePrintGenerated
{
    using System;

    /// <summary>
    /// MAX is 1 here, one past the single member at 0.
    /// </summary>
    public enum KER_MESS_ENUM_WRAPPER_VER_PIPE
    {
        KER_MESS_ENUM_WRAPPER_VER_PIPE_EMPTY,
        MAX,
    }

    /// <summary>
    /// Each member is a distinct power of two, so values combine with bitwise OR. For example,
    /// LOCKED | DATA_POLLED is 3, and Enum.ToString on it gives "LOCKED, DATA_POLLED". There is no
    /// zero member, so an empty set prints as "0".
    /// </summary>
    [Flags]
    public enum KER_MSGB_CHAN_CODE_CFG_FLAGS
    {
        LOCKED = 1,
        DATA_POLLED = 2,
        AUTH_OWN_HOST = 4,
        AUTH_OWN_OWNER = 8,
        THREAD_REMOTE_ENABLE = 16,
        THREAD_TYPE_ENABLE = 32,
        THREAD_TYPE_ENUM_ONLY = 64,
        TRACE_RX_TO_OWNER = 128,
        TRACE_RX_IE = 256,
        TIMED_PEER_NO_RX_TEST = 512,
        TRACE_RX_VIEW_HEAD = 1024,
    }

    /// <summary>
    /// Bit positions here are independent of KER_MSGB_CHAN_TXT_FLAGS and
    /// KER_MSGB_CHAN_UNLOCKED_FLAGS even where names match. FW_TX is 128 here but 2 in the TXT set,
    /// so a direct cast between these enums does not carry the named meaning across.
    /// </summary>
    [Flags]
    public enum KER_MSGB_CHAN_DB_CFG_FLAGS
    {
        NOT_TIMED = 1,
        AUTH_PEER_REQ = 2,
        TRACE_TX_ENABLE = 4,
        TRACE_TX_FLUSH_VIEWED = 8,
        TRACE_RX_ENABLE = 16,
        TRACE_RX_FROM_END = 32,
        TRACE_RX_FLUSH_VIEWED = 64,
        FW_TX = 128,
        FW_RX = 256,
        FW_CHECK_NEW = 512,
    }

    /// <summary>
    /// Members are numbered implicitly from 0, so CONNECT_RESULT is 0, REMOTE_OBJECT_HANDLE is 21
    /// and MAX is 22. Inserting a member shifts every later number.
    /// </summary>
    public enum KER_MSGB_CHAN_E_MESS
    {
        CONNECT_RESULT,
        CLOSE_ENABLE,
        TRACE_RECORD,
        POLL,
        SHARED_MEM_ALLOC,
        SHARED_MEM_FREE,
        EMPTY_MESS_REQ,
        EMPTY_MESS_CONF,
        GET_CORE_ACCESS_RIGHTS_REQ,
        GET_CORE_ACCESS_RIGHTS_CONF,
        SET_DB_RAW_WRITE_ENABLE_REQ,
        SET_DB_RAW_WRITE_ENABLE_CONF,
        TRACE_REMOTE_CORES_REQ,
        TRACE_REMOTE_CORES_CONF,
        LOCAL_OBJECT_CREATED,
        LOCAL_OBJECT_DESTROYED,
        LOCAL_OBJECT_NAME,
        LOCAL_OBJECT_READY,
        LOCAL_OBJECT_UNREADY,
        LOCAL_OBJECT_TYPE_ID_SET,
        LOCAL_OBJECT_TYPE_ID_REMOVED,
        REMOTE_OBJECT_HANDLE,
        MAX,
    }

    /// <summary>
    /// OK is 0, so a default-initialized value of this type reads as OK.
    /// </summary>
    public enum KER_MSGB_CHAN_E_RESULT_CODE
    {
        OK,
        MECH_ERROR,
        UNKNOWN_USER,
        DENIED,
        MAX,
    }

    [Flags]
    public enum KER_MSGB_CHAN_LOCKED_FLAGS
    {
        POLL_SEND = 1,
        POLL_REC = 2,
        ACTIVITY = 4,
    }

    [Flags]
    public enum KER_MSGB_CHAN_TXT_FLAGS
    {
        AUTH_PEER_REQ = 1,
        FW_TX = 2,
        FW_RX = 4,
        FW_CHECK_NEW = 8,
    }

    /// <summary>
    /// 0x10 equals 16, the next power of two after FW_RX at 8.
    /// </summary>
    [Flags]
    public enum KER_MSGB_CHAN_UNLOCKED_FLAGS
    {
        PEER_CONNECTED = 1,
        CONNECT_RESULT_SEND = 2,
        TRACE_TX_ENABLE = 4,
        FW_RX = 8,
        FW_CHECK_NEW = 0x10,
    }

    /// <summary>
    /// Values are explicit, so READY stays 8 however members are ordered. MAX = 9 counts the states
    /// from IDLE up, and DELETED = -1 lies outside that 0-based range.
    /// </summary>
    public enum KER_MSGB_CORE_E_AUTH_CLN_STATE
    {
        DELETED = -1,
        IDLE = 0,
        WAIT_SECSRV = 1,
        ACQUIRE_HOST_CREDENTIALS = 2,
        HOST_CHECKED = 3,
        WAIT_IDENTITY = 4,
        ACQUIRE_CREDENTIALS = 5,
        INITIALIZE_CONTEXT = 6,
        WAIT_RESULT = 7,
        READY = 8,
        MAX = 9,
    }

    public enum KER_MSGB_CORE_E_AUTH_SRV_STATE
    {
        DELETED = -1,
        IDLE = 0,
        WAIT_SECSRV = 1,
        ACQUIRE_CREDENTIALS = 2,
        CREDENTIALS_IDLE = 3,
        GENERATE_CHALENGE = 4,
        WAIT_RESP = 5,
        CHECK_RESP = 6,
        INVALID_AUTH_TOUT = 7,
        INVALID_AUTH_TOUT_CHALLENGE = 8,
        GET_ACCESS_RIGHTS = 9,
        READY = 10,
        MAX = 11,
    }

    public enum KER_MSGB_CORE_E_CHAN_TXT_STATE
    {
        DELETED = -1,
        IDLE = 0,
        WAIT_INIT_STRING = 1,
        WAIT_INIT_STRING_ACK_OK = 2,
        WAIT_INIT_STRING_ACK_ERROR = 3,
        TXT_CMD = 4,
        FILE_TX = 5,
        FILE_RX = 6,
        AUTHENTICATED = 7,
        ERROR = 8,
        PENDING_BINARY = 9,
        IN_BINARY = 10,
        MAX = 11,
    }

    public enum KER_MSGB_CORE_E_ERRORS
    {
        OK,
        HEAD_VERSION,
        FW_VERSION,
        YET_BRIDGED,
        LOGIN_DENIED,
        ACCESS_DENIED,
        DATA_STREAM,
        CONNECTING,
        LL_DISCONNECT,
        MAX,
    }

    public enum KER_MSGB_CORE_E_FILE_THREAD_STATE
    {
        DELETED = -1,
        IDLE = 0,
        WAIT_OPEN = 1,
        ERROR = 2,
        OPEN = 3,
        READ = 4,
        WRITE = 5,
        WRITE_EMPTY = 6,
        WRITE_END = 7,
        WAIT_CLOSE = 8,
        MAX = 9,
    }

    /// <summary>
    /// After DELETED = -1 the implicit numbering continues at 0, so TX_WAIT_OPEN is 0, RX_END is 9
    /// and MAX is 10.
    /// </summary>
    public enum KER_MSGB_CORE_E_FILE_XFER_STATE
    {
        DELETED = -1,
        TX_WAIT_OPEN,
        TX_OPEN,
        TX_READ,
        TX_END,
        TX_WAIT_FINISH,
        RX_WAIT_OPEN,
        RX_ERROR,
        RX_OPEN,
        RX_WRITE,
        RX_END,
        MAX,
    }

    public enum KER_MSGB_CORE_E_FWRX_STATE
    {
        /// <summary>
        /// With only DELETED = -1 before it, MAX evaluates to 0.
        /// </summary>
        DELETED = -1,
        MAX,
    }

    public enum KER_MSGB_CORE_E_FWTX_STATE
    {
        DELETED = -1,
        MAX,
    }

    public enum KER_MSGB_CORE_E_FW_DIRECTION
    {
        NONE,
        TX,
        RX,
        MAX,
    }

    public enum KER_MSGB_CORE_E_MAP_ID_ACTION
    {
        CREATE,
        DELETE,
        MAX,
    }

    /// <summary>
    /// IDLE follows DELETED and so is 0, DONE is 5 and MAX is 6.
    /// </summary>
    public enum KER_MSGB_CORE_E_TRACE_CON_STATE
    {
        DELETED = -1,
        IDLE,
        QUEUED,
        TRACING,
        FINISHED,
        WAIT_DONE,
        DONE,
        MAX,
    }

    public enum KER_MSGB_CORE_E_TRACE_OBJECT_ACTION
    {
        LOCAL_CREATE,
        LOCAL_DELETE,
        LOCAL_SET_ID,
        LOCAL_RESET_ID,
        LOCAL_READY,
        LOCAL_UNREADY,
        REMOTE_CREATE,
        REMOTE_SET_NAME,
        REMOTE_DELETE,
        REMOTE_SET_ID,
        REMOTE_RESET_ID,
        REMOTE_READY,
        REMOTE_UNREADY,
        MAX,
    }

    /// <summary>
    /// Members run from TXT_RX at 0 to TRACE_CON at 8, so MAX is 9.
    /// </summary>
    public enum KER_MSGB_CORE_E_TRACE_TYPE
    {
        TXT_RX,
        TXT_TX,
        AUT_SRV,
        AUT_CLN,
        FW_RX,
        FW_TX,
        FILE_THREAD,
        FILE_XFER,
        TRACE_CON,
        MAX,
    }

    /// <summary>
    /// The four bits combine freely; for example, TIMESTAMP | CORES is 5, and all four together
    /// make 15.
    /// </summary>
    [Flags]
    public enum KER_TRACE_VIEW_INTRO_FLAGS
    {
        TIMESTAMP = 1,
        VERSION = 2,
        CORES = 4,
        CORE_TRACENAME = 8,
    }
}

/*
 * Declares the named integer constants used for the states, options, result codes and bit masks of
 * call handling, ports, ASN.1 parsing and media transport. The code holds no methods, no shared
 * state and no call order. Plain enums number their members from 0 upward, and where an enum has a
 * MAX member it is always one above the largest other value, so for contiguous enums it equals the
 * member count. Enums marked System.Flags hold single-bit members meant to be combined with the
 * bitwise OR and AND operators, and none of them declares a MAX. A few plain enums add DEFAULT =
 * -1 below the 0-based range.
 */
namespace TracePrintGenerated
{

  public enum ARM_CORTEX_M3_E_IMAGE_PARSER_STATE
  {
    /// <summary>
    /// States run 0 to 5 in the order their names are listed, and MAX (6) is their count, so a
    /// table with one entry per state can be sized with MAX.
    /// </summary>
    HEAD = 0,
    WAIT_TEST_STRING = 1,
    READ_TEST_STRING = 2,
    WAIT_VERSION_STRING = 3,
    READ_VERSION_STRING = 4,
    CRC = 5,
    MAX = 6,
  }


  /// <summary>
  /// Outgoing-named states take the values 1 to 8 and incoming-named ones 9 to 19, so a numeric
  /// range check on the value tells the two prefixes apart; NULL (0) and every state from ACTIVE
  /// (20) up carry neither prefix.
  /// </summary>
  public enum ASL_E_CON_CALL_STATE
  {
    NULL = 0,
    OUT_WAIT_CHANNEL = 1,
    OUT_OFF_HOOK = 2,
    OUT_WAIT_DIAL_TONE = 3,
    OUT_WAIT_DIAL_RES = 4,
    OUT_DIAL_IDLE = 5,
    OUT_DIALING = 6,
    OUT_DIALING_END = 7,
    OUT_CONNECT = 8,
    IN_FIRST_RING = 9,
    IN_CLIP_RECEIVE = 10,
    IN_RING_PAUSE = 11,
    IN_RING = 12,
    IN_INFO_RECEIVE = 13,
    IN_WAIT_CHANNEL = 14,
    IN_OFF_HOOK = 15,
    IN_WAIT_POLARITY = 16,
    IN_HOLD_SETUP = 17,
    IN_HOLD_OVERLAP_SENDING = 18,
    IN_HOLD_PROCEEDING = 19,
    ACTIVE = 20,
    ACTIVE_CLEARING = 21,
    DISCONNECT_IND = 22,
    REJECT_OFF_HOOK = 23,
    REJECT_TIMING = 24,
    REJECT_WAIT_RING_OFF = 25,
    CLEARING_ON_HOOK = 26,
    CLEARING = 27,
    MAX = 28,
  }

  /// <summary>
  /// Port Config Flags
  /// </summary>
  [System.Flags]
  public enum ASL_E_PORT_CONFIG_FLAGS
  {
    /// <summary>
    /// Each member is one bit, so values combine with the OR operator: PULSE_ENABLE | DTMF_ENABLE
    /// is 1 | 2 = 3, and adding DISC_TONE gives 19. No member names 0, which is what a value with
    /// no flags set holds.
    /// </summary>
    PULSE_ENABLE = 1,
    DTMF_ENABLE = 2,
    DIAL_CPT_CHECK = 4,
    CLEARING_CPT_CHECK = 8,
    DISC_TONE = 16,
  }

  /// <summary>
  /// ERROR_ and TEST_ states come in off-hook and on-hook pairs at 6/7 and 8/9, after the basic
  /// hook and ringing states 1 to 5.
  /// </summary>
  public enum ASL_E_PORT_STATE
  {
    NULL = 0,
    STOP = 1,
    ON_HOOK = 2,
    OFF_HOOK = 3,
    RINGING_PAUSE = 4,
    RINGING = 5,
    ERROR_OFF_HOOK = 6,
    ERROR_ON_HOOK = 7,
    TEST_OFF_HOOK = 8,
    TEST_ON_HOOK = 9,
    MAX = 10,
  }


  /// <summary>
  /// Object Identifyer
  /// </summary>
  public enum ASN1_E_OID
  {
    /// <summary>
    /// Values are small positions 0 to 13, not encoded object identifiers, so they cannot be
    /// written to a certificate as they are; MAX (14) counts them.
    /// </summary>
    SHA1 = 0,
    RSA_ENCRYPTION = 1,
    MD5_WITH_RSA_ENCRYPTION = 2,
    SHA1_WITH_RSA_ENCRYPTION = 3,
    ORGANIZATIONAL_UNIT_NAME = 4,
    COMMON_NAME = 5,
    AUTHORITY_KEY_IDENTIFIER = 6,
    SUBJECT_KEY_IDENTIFIER = 7,
    DOMAIN_COMPONENT = 8,
    ENROLL_CERTTYPE_EXTENSION = 9,
    KEY_USAGE = 10,
    BASIC_CONSTRAINTS = 11,
    CRL_DISTRIBUTION_POINTS = 12,
    CA_KEY_CERT_INDEX_PAIR = 13,
    MAX = 14,
  }

  public enum ASN1_E_STATUS
  {
    /// <summary>
    /// OK is 0, so a zero-initialised status field reads as success and every other member is
    /// nonzero; MAX (7) counts the seven statuses.
    /// </summary>
    OK = 0,
    EOC = 1,
    BAD_HEADER = 2,
    INCONSISTENT_DATA = 3,
    BAD_LENGTH = 4,
    ZERO_LENGTH = 5,
    INVALID_VALUE = 6,
    MAX = 7,
  }

  /// <summary>
  /// String Value Type
  /// </summary>
  public enum ASN1_E_STRING_TYPE
  {
    /// <summary>
    /// NONE is 0, so a string type that has never been assigned reads as NONE; BMP and BMP_REVERSED
    /// are separate values, 6 and 7.
    /// </summary>
    NONE = 0,
    UTC_TIME = 1,
    GENERALIZED = 2,
    PRINTABLE = 3,
    IA5 = 4,
    LATIN1 = 5,
    BMP = 6,
    BMP_REVERSED = 7,
    MAX = 8,
  }

  /// <summary>
  /// Form of Identifier Octets
  /// </summary>
  public enum ASN1_E_TAG_FORM
  {
    /// <summary>
    /// PRIMITIVE (0) and CONSTRUCTED (32) differ only in bit 5, the bit ASN.1 BER uses in an
    /// identifier octet for the form, so a form can be OR-ed with a tag number: CONSTRUCTED |
    /// SEQUENCE is 32 | 16 = 48.
    /// </summary>
    PRIMITIVE = 0,
    CONSTRUCTED = 32,
    /// <summary>
    /// MAX is 33, one above CONSTRUCTED, not a count of members; values 1 to 31 fall in the range
    /// but name no form.
    /// </summary>
    MAX = 33,
  }

  /// <summary>
  /// Tag Types
  /// </summary>
  public enum ASN1_E_TAG_TYPE
  {
    /// <summary>
    /// Each named tag other than RESERVED1 to RESERVED4 carries the ASN.1 universal tag number as
    /// its value, such as INTEGER 2, SEQUENCE 16 and BMP_STRING 30, so an identifier octet's low
    /// five bits can be cast straight to this enum.
    /// </summary>
    EOC = 0,
    BOOLEAN = 1,
    INTEGER = 2,
    BIT_STRING = 3,
    OCTET_STRING = 4,
    NULL = 5,
    OID = 6,
    OBJECT_DESCR = 7,
    EXTERNAL = 8,
    REAL = 9,
    ENUMERATED = 10,
    EMBEDDED_PDV = 11,
    UTF8_STRING = 12,
    RESERVED1 = 13,
    RESERVED2 = 14,
    RESERVED3 = 15,
    SEQUENCE = 16,
    SET = 17,
    NUMERIC_STRING = 18,
    PRINTABLE_STRING = 19,
    T61_STRING = 20,
    VIDEOTEX_STRING = 21,
    IA5_STRING = 22,
    UTC_TIME = 23,
    GENERALIZED_TIME = 24,
    GRAPHIC_STRING = 25,
    VISIBLE_STRING = 26,
    GENERAL_STRING = 27,
    UNIVERSAL_STRING = 28,
    RESERVED4 = 29,
    BMP_STRING = 30,
    MAX = 31,
  }


  /// <summary>
  /// Call Result
  /// </summary>
  public enum ASSIST_E_RESULT
  {
    /// <summary>
    /// OK is 0 and CONTINUE_FOLLOWS (2) is separate from ERROR (1), so code that checks for success
    /// by comparing against OK treats a continuation as not OK.
    /// </summary>
    OK = 0,
    ERROR = 1,
    CONTINUE_FOLLOWS = 2,
    MAX = 3,
  }

  /// <summary>
  /// Group Keys for Security
  /// </summary>
  public enum ASSIST_E_SEC_WINGRP_OID_TYPE
  {
    READ = 0,
    WRITE = 1,
    MAX = 2,
  }


  /// <summary>
  /// Outgoing-named states take 1 to 5 and incoming-named ones 6 to 9; from ACTIVE (10) on, states
  /// carry neither prefix. The call state numbering differs from the ASL call states, where ACTIVE
  /// is 20.
  /// </summary>
  public enum AVL_E_CON_CALL_STATE
  {
    NULL = 0,
    OUT_WAIT_CHANNEL = 1,
    OUT_RING_ON = 2,
    OUT_RINGING = 3,
    OUT_RING_OFF = 4,
    OUT_CONNECT = 5,
    IN_SETUP = 6,
    IN_OVERLAP = 7,
    IN_PROCEEDING = 8,
    IN_ALERTING = 9,
    ACTIVE = 10,
    DISCONNECT_IND = 11,
    DISCONNECT_IND_OFF_HOOK = 12,
    DISCONNECT_REQ = 13,
    RELEASE_REQ = 14,
    CLEARING = 15,
    CLEARING_OFF_HOOK = 16,
    MAX = 17,
  }

  public enum AVL_E_CON_CLIP_STATE
  {
    /// <summary>
    /// Four states, 0 to 3, with MAX (4) as the count; NULL is the zero-initialised value.
    /// </summary>
    NULL = 0,
    BEFORE_IDLE = 1,
    SENDING = 2,
    AFTER_IDLE = 3,
    MAX = 4,
  }

  [System.Flags]
  public enum AVL_E_PORT_CONFIG_FLAGS
  {
    /// <summary>
    /// PULSE_ENABLE and DTMF_ENABLE have the same bits, 1 and 2, as in ASL_E_PORT_CONFIG_FLAGS, so
    /// the numeric mask matches for these two; the ASL set adds bits 4, 8 and 16.
    /// </summary>
    PULSE_ENABLE = 1,
    DTMF_ENABLE = 2,
  }

  public enum AVL_E_PORT_STATE
  {
    /// <summary>
    /// Same NULL, STOP, ON_HOOK and OFF_HOOK values as ASL_E_PORT_STATE, but from 4 on the
    /// numbering differs: RINGING is 4 here and 5 there, so port states must not be converted
    /// between the two by number.
    /// </summary>
    NULL = 0,
    STOP = 1,
    ON_HOOK = 2,
    OFF_HOOK = 3,
    RINGING = 4,
    ERROR_OFF_HOOK = 5,
    ERROR_STOP_REQ = 6,
    ERROR_STOP = 7,
    ERROR_START_REQ = 8,
    ERROR_START = 9,
    MAX = 10,
  }


  public enum CB_E_SECOND_START
  {
    IMMEDIATE = 0,
    ALERTING = 1,
    QUEUE = 2,
    ALERTING_QUEUE = 3,
    ACTIVE = 4,
    MAX = 5,
  }

  public enum CB_E_STATE
  {
    OK = 0,
    TRANSFER_FAILED = 1,
    DEST_CLEARED = 2,
    MAX = 3,
  }

  public enum CB_E_TRANSFER
  {
    NONE = 0,
    TRANSFER = 1,
    CONNECT_TO_CALL = 2,
    CALL_CF_ROOM = 3,
    ADD_CF = 4,
    MAX = 5,
  }


  public enum CCT_E_AC_PARAMS_STORE_TYPE
  {
    UNANSWERED = 0,
    ANSWERED = 1,
    BOTH = 2,
    MAX = 3,
  }

  [System.Flags]
  public enum CCT_E_CAUSE_OBJECT_FLAGS
  {
    NOT_ENUMERATED = 1,
  }

  [System.Flags]
  public enum CCT_E_GLOBAL_FLAGS
  {
    /// <summary>
    /// Nine bits from 1 to 256; DISABLE_CALLS at 256 lies above bit 7, so a mask of these flags
    /// does not fit in a byte.
    /// </summary>
    LOCAL_POSSIBLE = 1,
    ME_SWITCH = 2,
    NORMALIZE_CLIPS = 4,
    UNSELECTED_AS_MISSED = 8,
    PB_TELNUMS_GEN_USERS = 16,
    CTI_ADD_PREFIX = 32,
    CTI_ADD_PREFIX_ASSIST = 64,
    AOC_SIMPLE_ACCOUNT = 128,
    DISABLE_CALLS = 256,
  }

  [System.Flags]
  public enum CCT_E_PREFIX_FLAGS
  {
    ASSIST_VISIBLE = 1,
  }


  [System.Flags]
  public enum CC_E_ACDF
  {
    /// <summary>
    /// Flag names shared with CC_E_BF, CC_E_RTF and CC_E_RTG sit at other bits here, for example
    /// USE_CLIP is 32 here, 8 in CC_E_BF and 1 in the RTF and RTG sets, so masks cannot be copied
    /// across these enums by number.
    /// </summary>
    NEXT_CALL_REJECT = 1,
    NEXT_NO_ANSWER = 2,
    ASSIST_VISIBLE = 4,
    AOC_ORDER_NUM = 8,
    WAIT_OPERATOR = 16,
    USE_CLIP = 32,
    IS_FORCE_CLIP = 64,
    FORCE_FACILITY = 128,
    FORCE_REDIRECTING = 256,
  }

  [System.Flags]
  public enum CC_E_ACDRF
  {
    DEFAULT = 1,
    ACTIVE = 2,
  }

  public enum CC_E_ACD_ITEM_STATE
  {
    CREATED = 0,
    DELETED = 1,
    QUEUED = 2,
    SUSPENDED = 3,
    TRYING = 4,
    ACTIVE = 5,
    MAX = 6,
  }

  public enum CC_E_ACD_USER_STATE
  {
    CREATED = 0,
    DELETED = 1,
    COUNTS_CHANGED = 2,
    IDLE = 3,
    TRYING = 4,
    WAIT_NEXT_TRY = 5,
    MAX = 6,
  }

  [System.Flags]
  public enum CC_E_ACR_RECORD_FLAGS
  {
    CALL_RESTART = 1,
    CALL_DELETE = 2,
    USED_ACTIVE = 4,
    MSG_RESTART = 8,
    MSG_DELETE = 16,
  }

  public enum CC_E_ACS_STRATEGY
  {
    ALL = 0,
    SEQUENTIALY = 1,
    LAST_ONE = 2,
    MAX = 3,
  }

  [System.Flags]
  public enum CC_E_AC_FLAGS
  {
    PORT = 1,
  }

  public enum CC_E_BAS
  {
    LINEAR = 0,
    CYCLIC = 1,
    ALL = 2,
    CREDIT = 3,
    MAX = 4,
  }

  [System.Flags]
  public enum CC_E_BF
  {
    /// <summary>
    /// Twelve single bits from 1 to 2048 with no gaps; all of them set gives 4095.
    /// </summary>
    NEXT_TARGET_BUSY = 1,
    NEXT_CALL_REJECT = 2,
    NEXT_NO_ANSWER = 4,
    USE_CLIP = 8,
    ASSIST_VISIBLE = 16,
    NA_LAST_REMAIN = 32,
    FORCE_FACILITY = 64,
    FORCE_REDIRECTING = 128,
    REPEAT = 256,
    AOC_ORDER_NUM = 512,
    IS_FORCE_CLIP = 1024,
    QUEUE = 2048,
  }

  [System.Flags]
  public enum CC_E_BRF
  {
    OVERUSING_DISABLED = 1,
    LOGIN_DISABLED = 2,
  }

  [System.Flags]
  public enum CC_E_COMPLEX_CHANGE
  {
    /// <summary>
    /// Nineteen single bits from 1 up to MARK_MONITOR at 262144, which is bit 18, so a full mask
    /// needs more than 16 bits.
    /// </summary>
    CALLED_FORMAT = 1,
    CALLED_SCHEME = 2,
    FACILITY_FORMAT = 4,
    CALLING_FORMAT = 8,
    CALLING_SCHEME = 16,
    CALLING_ATTRS = 32,
    TEXT = 64,
    CALL_TYPE = 128,
    FACILITY = 256,
    REDIRECTING = 512,
    NEXT_NUMBERS = 1024,
    CALLED_TONE = 2048,
    PROGRESS_END = 4096,
    FACILITY_SCHEME = 8192,
    REDIRECT_FORMAT = 16384,
    REDIRECT_SCHEME = 32768,
    QUEUE_FIRST = 65536,
    NAME = 131072,
    MARK_MONITOR = 262144,
  }

  [System.Flags]
  public enum CC_E_COMPLEX_CMP
  {
    /// <summary>
    /// Sixteen single bits from 1 to 32768, all within the low 16 bits; the bits differ from
    /// CC_E_COMPLEX_CHANGE, for example CALL_TYPE is 1024 here and 128 there.
    /// </summary>
    CALLED_SCHEME = 1,
    CALLED_PREFIX = 2,
    CALLING_SCHEME = 4,
    CALLING_PREFIX = 8,
    PORT_TYPE = 16,
    PORT = 32,
    GROUP = 64,
    USER = 128,
    STATION_TYPE = 256,
    STATION = 512,
    CALL_TYPE = 1024,
    TEXT = 2048,
    FACILITY_SCHEME = 4096,
    FACILITY_PREFIX = 8192,
    REDIRECT_SCHEME = 16384,
    REDIRECT_PREFIX = 32768,
  }

  [System.Flags]
  public enum CC_E_COMPLEX_FLAGS
  {
    CMP_ONLY_MASKED = 1,
    CMP_SUMMARY = 2,
    CHANGE_ONLY_MASKED = 4,
    CHANGE_SUMMARY = 8,
    INSERT_STATION_NAME = 16,
    SHOW_COMMENTS = 32,
  }

  public enum CC_E_COMPLEX_PB_TYPE
  {
    CALLING = 0,
    CALLED = 1,
    FACILITY = 2,
    REDIRECTING = 3,
    MAX = 4,
  }

  public enum CC_E_CONNECTOR_CACHE
  {
    NONE = 0,
    CLIP = 1,
    CPN = 2,
    MAX = 3,
  }

  public enum CC_E_CONNECTOR_TYPE
  {
    ERM = 0,
    MAX = 1,
  }

  public enum CC_E_CORNET_MELODY
  {
    /// <summary>
    /// DEFAULT is -1, below the 0 to 15 range that MAX (16) counts, so a loop from 0 to MAX never
    /// reaches it, and indexing a MAX-sized array with DEFAULT would throw
    /// IndexOutOfRangeException.
    /// </summary>
    DEFAULT = -1,
    ELEPHANT = 0,
    TROUBLE = 1,
    BIG_TROUBLE = 2,
    LIGHTHOUSE = 3,
    ON_THE_FLY = 4,
    BLUE_SKY = 5,
    BIG_LIGHTHOUSE = 6,
    BLOMPT = 7,
    MOONWAVE = 8,
    BERLIN_PHONE = 9,
    NIGHTINGALE = 10,
    MELODY = 11,
    DECENT = 12,
    GIRAPH = 13,
    BUZZER = 14,
    MOSQUIDO = 15,
    MAX = 16,
  }

  public enum CC_E_DEST_TYPE
  {
    /// <summary>
    /// Thirty-eight destination types, 0 to 37; DEFAULT is 0, so a zero-initialised field reads as
    /// DEFAULT.
    /// </summary>
    DEFAULT = 0,
    DISABLED = 1,
    AUTOCLIP = 2,
    USER = 3,
    STATION = 4,
    PORT = 5,
    RING_GROUP = 6,
    BUNDLE = 7,
    ROUTER = 8,
    ADDRESS = 9,
    RING_TAB = 10,
    ORIGIN = 11,
    SERVICE = 12,
    DISA = 13,
    BIO = 14,
    EVOICEMAIL = 15,
    MODEM = 16,
    AUX = 17,
    PORT_TYPE = 18,
    STATION_TYPE = 19,
    GROUP = 20,
    ANY = 21,
    COMPLEX_ROUTER = 22,
    EMERGENCY = 23,
    OBJCALLBACK = 24,
    EMAIL_SERVER = 25,
    VOICEMAIL = 26,
    SET = 27,
    WHITE = 28,
    BLACK = 29,
    AUTOCLIP_REC = 30,
    STATUS_CONTROL = 31,
    EXT_ROUTER = 32,
    CONNECTOR = 33,
    SWITCH_ROUTER = 34,
    ACD_GROUP = 35,
    CONTACT_CENTER = 36,
    HTTPSMS_CALLBACK = 37,
    MAX = 38,
  }

  public enum CC_E_DIAL_TYPE
  {
    NORMAL = 0,
    NO_STATION = 1,
    FW_CFU_VM = 2,
    FW_CFNA_VM = 3,
    FW_CFEC_VM = 4,
    STATION_RING_DISABLED = 5,
    ALARM_ACTIVE = 6,
    FW_CFU_USER = 7,
    FW_CFNA_USER = 8,
    FW_CFEC_USER = 9,
    CLIR_ENABLED = 10,
    MAX = 11,
  }

  public enum CC_E_EMERGENCY_TYPE
  {
    TRIAL_EXPIRED = 0,
    EMERGENCY_MODE = 1,
    DISABLE_CALLS = 2,
    MAX = 3,
  }

  public enum CC_E_ERROR
  {
    TID_ALLREADY_CREATED = 0,
    NO_ADR = 1,
    NO_IE = 2,
    UNKNOWN_DEST = 3,
    NESTING = 4,
    TWO_STATIONS = 5,
    MAX = 6,
  }

  public enum CC_E_EXT_ROUT_RESULT
  {
    ROUT_PARAM = 0,
    CANCEL = 1,
    DEFAULT_DEST = 2,
    MAX = 3,
  }

  [System.Flags]
  public enum CC_E_FL
  {
    EXTERNAL = 1,
    ME_TRANSFER = 2,
    OCB = 4,
    MONITORING = 8,
    ROUTING = 16,
  }

  [System.Flags]
  public enum CC_E_IDENTIFY_TAB_FLAGS
  {
    /// <summary>
    /// The only member is bit 2; bit 1 has no name here.
    /// </summary>
    CONSIDER_FW_USER = 2,
  }

  [System.Flags]
  public enum CC_E_IDENTIFY_TAB_RECORD_FLAGS
  {
    /// <summary>
    /// Members start at bit 2; bit 1 has no name, like CC_E_IDENTIFY_TAB_FLAGS.
    /// </summary>
    DISABLE_REDIRECTING = 2,
    DISABLE_FACILITY = 4,
  }

  public enum CC_E_MESS_STACK_ACTION
  {
    ADDED = 0,
    REMOVED = 1,
    FLUSH = 2,
    MAX = 3,
  }

  public enum CC_E_MONITOR_DIRECTION
  {
    /// <summary>
    /// DEFAULT (-1) sits outside the 0 to 4 range counted by MAX (5), while ALL is 0 and is what a
    /// zero-initialised field holds.
    /// </summary>
    DEFAULT = -1,
    ALL = 0,
    INCOMING = 1,
    OUTGOING = 2,
    MARKED = 3,
    INCOMINGMARKED = 4,
    MAX = 5,
  }

  [System.Flags]
  public enum CC_E_PORT_PARAMS_FLAGS
  {
    /// <summary>
    /// Bits 1 to 16 are contiguous, then PORT_GENERATED_NAME jumps to 256, leaving 32, 64 and 128
    /// without names.
    /// </summary>
    TERM_ENABLE_UNKNOWN = 1,
    CALL_ENABLE_NO_STATION = 2,
    PORT_IS_INTERNAL = 4,
    PORT_IS_ACCOUNTED = 8,
    INSERT_STATION_NAME = 16,
    PORT_GENERATED_NAME = 256,
  }

  [System.Flags]
  public enum CC_E_PORT_PARAMS_FLAGS_OVERLAP
  {
    /// <summary>
    /// Three bits, 1, 2 and 4; SENDING_ENABLED | RECEIVING_ENABLED is 3.
    /// </summary>
    SENDING_ENABLED = 1,
    RECEIVING_ENABLED = 2,
    DIALING = 4,
  }

  [System.Flags]
  public enum CC_E_PORT_PARAMS_FLAGS_TONE
  {
    /// <summary>
    /// Three RESET_ bits (1, 2, 4) followed by three REQUEST_ bits (8, 16, 32), so value &amp; 7
    /// isolates the reset part and value &amp; 56 the request part.
    /// </summary>
    RESET_ALERT = 1,
    RESET_CONNECT = 2,
    RESET_DISCONNECT = 4,
    REQUEST_DIAL = 8,
    REQUEST_ALERT = 16,
    REQUEST_CONGESTION = 32,
  }

  public enum CC_E_PROGRESS_GENERATE
  {
    /// <summary>
    /// DEFAULT (-1) lies below the 0 to 2 range counted by MAX (3), so it is never produced by
    /// iterating from 0 to MAX.
    /// </summary>
    DEFAULT = -1,
    NO = 0,
    YES = 1,
    COND = 2,
    MAX = 3,
  }

  [System.Flags]
  public enum CC_E_PROP
  {
    /// <summary>
    /// Bits 0 to 19 are used (1 to 524288), then bits 20 to 27 are skipped and the four ORDER_
    /// flags take bits 28 to 31.
    /// </summary>
    ME_TRANSFER = 1,
    QUEUE = 2,
    QUEUE_ALERT = 4,
    HOLD = 8,
    USER_BUSY = 16,
    ICT_PERMITTED = 32,
    IDENTIFY = 64,
    SEND_IN_SMS = 128,
    SEND_OUT_SMS = 256,
    INCOMING_HOLD_CLIP = 512,
    OUTGOING_HOLD_CLIP = 1024,
    MSG_REPEAT = 2048,
    ME_OUT_DISC_ENABLED = 4096,
    ME_IN_DISC_ENABLED = 8192,
    CLIR_ENABLED = 16384,
    MON_NOT_READY_DISC = 32768,
    RESERVE_USER_BUSY = 65536,
    RESERVE_USER_QUEUE = 131072,
    RESERVE_USER_NA = 262144,
    RESERVE_USER_ENABLE = 524288,
    ORDER_FACILITY_FW = 268435456,
    ORDER_REDIRECTING_FW = 536870912,
    ORDER_FACILITY = 1073741824,
    /// <summary>
    /// Bit 31 is the sign bit of the int underlying type, so this member is negative, and any mask
    /// containing it is too: ORDER_FACILITY | ORDER_REDIRECTING is 1073741824 + (-2147483648) =
    /// -1073741824. A check like value &gt; 0 therefore misses masks that include it, while (value
    /// &amp; ORDER_REDIRECTING) != 0 works.
    /// </summary>
    ORDER_REDIRECTING = -2147483648,
  }

  public enum CC_E_QUEUE_ITEM_STATE
  {
    /// <summary>
    /// CREATED, DELETED and STAT_CHANGED take 0 to 2 ahead of the states QUEUED to ACTIVE (3 to 7);
    /// MAX (8) counts all eight.
    /// </summary>
    CREATED = 0,
    DELETED = 1,
    STAT_CHANGED = 2,
    QUEUED = 3,
    WAITING_ONE = 4,
    TRYING = 5,
    CALLING = 6,
    ACTIVE = 7,
    MAX = 8,
  }

  public enum CC_E_QUEUE_STATION_STATE
  {
    IDLE = 0,
    TRYING = 1,
    WAITING = 2,
    ALERTING = 3,
    INVALID = 4,
    MAX = 5,
  }

  public enum CC_E_QUEUE_USER_STATE
  {
    CREATED = 0,
    DELETED = 1,
    COUNTS_CHANGED = 2,
    NORMAL = 3,
    RELAXING = 4,
    MAX = 5,
  }

  [System.Flags]
  public enum CC_E_ROUTER_FLAGS
  {
    SHOW_COMMENTS = 1,
  }

  public enum CC_E_RT
  {
    /// <summary>
    /// Seven values, 0 to 6, that MAX (7) counts; NUMBER and NUMBER_TYPE are separate values for
    /// both the called and the calling side.
    /// </summary>
    CALLED_NUMBER = 0,
    CALLING_NUMBER = 1,
    CALLED_NUMBER_TYPE = 2,
    CALLING_NUMBER_TYPE = 3,
    CALL_TYPE = 4,
    IN_PORT = 5,
    TEXT = 6,
    MAX = 7,
  }

  public enum CC_E_RTC
  {
    /// <summary>
    /// NONE is 0 and the other seven take 1 to 7, so a zero-initialised value reads as NONE.
    /// </summary>
    NONE = 0,
    ROUT = 1,
    ROUT_WITH_QUEUE = 2,
    DONT_ROUT = 3,
    DONT_ROUT_ALL = 4,
    WAIT = 5,
    WAIT_ALWAYS = 6,
    WAIT_QUEUE = 7,
    MAX = 8,
  }

  [System.Flags]
  public enum CC_E_RTF
  {
    /// <summary>
    /// Same names as CC_E_RTG but a different layout: CC_E_RTG puts ASSIST_VISIBLE at 8, which
    /// pushes AOC_ORDER_NUM and IS_FORCE_CLIP one bit higher there (16 and 32, against 8 and 16
    /// here).
    /// </summary>
    USE_CLIP = 1,
    FORCE_FACILITY = 2,
    FORCE_REDIRECTING = 4,
    AOC_ORDER_NUM = 8,
    IS_FORCE_CLIP = 16,
  }

  [System.Flags]
  public enum CC_E_RTG
  {
    USE_CLIP = 1,
    FORCE_FACILITY = 2,
    FORCE_REDIRECTING = 4,
    ASSIST_VISIBLE = 8,
    AOC_ORDER_NUM = 16,
    IS_FORCE_CLIP = 32,
  }

  public enum CC_E_RU_TYPE
  {
    ITEM_ADDED = 0,
    ITEM_REMOVED = 1,
    CALLED = 2,
    CREATED = 3,
    WAIT_ID_CHANGED = 4,
    WAIT_INCOMING_CHANGED = 5,
    DISPOSE_IGNORED = 6,
    DELETED = 7,
    MAX = 8,
  }

  public enum CC_E_SC
  {
    NORMAL = 0,
    SIP = 1,
    EMAIL = 2,
    EXTERNAL = 3,
    MAX = 4,
  }

  [System.Flags]
  public enum CC_E_SET_FLAG
  {
    RESTART = 1,
  }

  [System.Flags]
  public enum CC_E_SF
  {
    /// <summary>
    /// Bits 4 and 64 have no name, so the six members use 1, 2, 8, 16, 32 and 128; ACTIVE and
    /// NO_RING_ON_USER have the same values as in CC_E_STATION_PROFILE_FLAGS.
    /// </summary>
    ACTIVE = 1,
    NO_RING_ON_USER = 2,
    OPERATORS_1 = 8,
    OPERATORS_2 = 16,
    RESEND_MSG = 32,
    OCB = 128,
  }

  public enum CC_E_SOFT_PORT_TYPE
  {
    NO_LOGIN = 0,
    ADMIN = 1,
    MAX = 2,
  }

  [System.Flags]
  public enum CC_E_STATION_PROFILE_FLAGS
  {
    ACTIVE = 1,
    NO_RING_ON_USER = 2,
  }

  public enum CC_E_SUBTYPE_CHANGE
  {
    /// <summary>
    /// DEFAULT (-1) sits outside the 0 to 2 range counted by MAX (3); REPLACE_ALWAYS is 0 and is
    /// what a zero-initialised field holds.
    /// </summary>
    DEFAULT = -1,
    REPLACE_ALWAYS = 0,
    REPLACE_UNKNOWN = 1,
    REMAIN = 2,
    MAX = 3,
  }

  [System.Flags]
  public enum CC_E_SWITCH_ROUTER_FLAGS
  {
    SHOW_COMMENTS = 1,
    ASSIST_VISIBLE = 2,
  }

  public enum CC_E_TCON_STATE
  {
    /// <summary>
    /// Fourteen states, 0 to 13, that MAX (14) counts; NULL is 0.
    /// </summary>
    NULL = 0,
    WAIT_AOC_TRANS_CREATE = 1,
    WAIT_CHECK_IN_CALL = 2,
    CHECK_PORT_IN = 3,
    ANALYZE_SETUP = 4,
    OVERLAP_ANALYZE = 5,
    ROUTING = 6,
    ROUTING_AGAIN = 7,
    ROUTED = 8,
    CANCELED = 9,
    ATTACH = 10,
    DETACH = 11,
    CREATE = 12,
    DELETE = 13,
    MAX = 14,
  }

  public enum CC_E_THREE_STATE_FLAG
  {
    /// <summary>
    /// NO_CHANGE is 0, so a zero-initialised value reads as NO_CHANGE, never as ENABLE or DISABLE.
    /// </summary>
    NO_CHANGE = 0,
    ENABLE = 1,
    DISABLE = 2,
    MAX = 3,
  }

  public enum CC_E_TIMER_INVOKE_TYPE
  {
    ALWAYS = 0,
    NEVER = 1,
    NO_QUEUE = 2,
    MAX = 3,
  }

  [System.Flags]
  public enum CC_E_USER_FLAG
  {
    PROFILE_TIME = 1,
    STORE_MSG = 2,
  }

  public enum CC_E_USER_STATUS
  {
    /// <summary>
    /// ONLINE is 0, so a zero-initialised status reads as ONLINE rather than OFFLINE.
    /// </summary>
    ONLINE = 0,
    OFFLINE = 1,
    AWAY = 2,
    DND = 3,
    NOT_AVAILABLE = 4,
    OCCUPIED = 5,
    FREE_FOR_CHAT = 6,
    OUT_TO_LUNCH = 7,
    MAX = 8,
  }


  /// <summary>
  /// Attach Config
  /// </summary>
  [System.Flags]
  public enum CDRI3_B_ATTACH_CONFIG_FLAGS
  {
    SPARE = 1,
  }

  /// <summary>
  /// Audio codec specific MPEG flags
  /// </summary>
  [System.Flags]
  public enum CDRI3_B_AUDIO_CODEC_MPEG_FLAGS
  {
    REAL_TIME = 1,
    SYNCHRONIZE = 2,
  }

  /// <summary>
  /// Audio Codec Configuration Flags
  /// </summary>
  [System.Flags]
  public enum CDRI3_B_DATA_PATH_FLAGS
  {
    RX_DEMAND = 1,
    RX_CONST_PACKET_SIZE = 2,
  }

  /// <summary>
  /// Configuration Flags
  /// </summary>
  [System.Flags]
  public enum CDRI3_B_MEDIA_AUDIO_FILE_FLAGS
  {
    AUTO_RUN = 1,
    USE_CLOCK = 2,
  }

  /// <summary>
  /// Audio Generator Control Flags
  /// </summary>
  [System.Flags]
  public enum CDRI3_B_MEDIA_AUDIO_GENERATOR_FLAGS
  {
    CONTROL_START = 1,
  }

  /// <summary>
  /// Configuration Flags
  /// </summary>
  [System.Flags]
  public enum CDRI3_B_MEDIA_AUDIO_NET_SOURCE_FLAGS
  {
    NOT_REAL_TIME = 1,
  }

  /// <summary>
  /// Configuration Flags
  /// </summary>
  [System.Flags]
  public enum CDRI3_B_MEDIA_AUDIO_NNF_RECEIVER_FLAGS
  {
    SPARE = 1,
  }

  /// <summary>
  /// Configuration Flags
  /// </summary>
  [System.Flags]
  public enum CDRI3_B_MEDIA_AUDIO_NNF_XMITTER_FLAGS
  {
    UNSYNCHRONIZED = 1,
    NOT_BUFFERED = 2,
  }

  /// <summary>
  /// RTP Media Flags
  /// </summary>
  [System.Flags]
  public enum CDRI3_B_MEDIA_RTP_FLAGS
  {
    /// <summary>
    /// Six single bits, 1 to 32, with no gaps.
    /// </summary>
    EXTERN_ACTIVATION_CONTROL = 1,
    EXCLUSIVE_TELEPHONE_EVENTS = 2,
    SERVER = 4,
    MPEG_AUDIO = 8,
    CHILD_LONG_TERM_CLOSE = 16,
    DOWN_PATH_DEJITTER = 32,
  }

  /// <summary>
  /// IP Flags
  /// </summary>
  [System.Flags]
  public enum CDRI3_B_NET_IP_FLAGS
  {
    PSEUDO_CONNECT = 1,
    HEADER_INCLUDED = 2,
  }

  /// <summary>
  /// TCP Flags
  /// </summary>
  [System.Flags]
  public enum CDRI3_B_NET_TCP_FLAGS
  {
    SERVER = 1,
    KEEP_ALIVE = 2,
  }

  /// <summary>
  /// UDP Flags
  /// </summary>
  [System.Flags]
  public enum CDRI3_B_NET_UDP_FLAGS
  {
    /// <summary>
    /// Nine single bits, 1 to 256; REUSE_BIND_ADDR at 256 lies above bit 7, so a full mask needs
    /// more than a byte.
    /// </summary>
    SENDTO_CONNECT_ADDR = 1,
    SENDTO_SYMMETRICAL = 2,
    RECVFROM_CONNECT_IP = 4,
    RECVFROM_CONNECT_PORT = 8,
    RECVFROM_STUN_SERVER = 16,
    BROADCASTING = 32,
    MULTICAST_MEMBERSHIP = 64,
    IPADDRANY_BROADCAST = 128,
    REUSE_BIND_ADDR = 256,
  }

  /// <summary>
  /// Iteration Flags
  /// </summary>
  [System.Flags]
  public enum CDRI3_B_RM_ITERATION_FLAGS
  {
    PREFFER_ADDR = 1,
    PRIORITY_ADDR = 2,
  }

  /// <summary>
  /// Resource Manager Notify Flags
  /// </summary>
  [System.Flags]
  public enum CDRI3_B_RM_NOTIFY_FLAGS
  {
    SPARE = 1,
  }

  /// <summary>
  /// Allocated Resource Flags
  /// </summary>
  [System.Flags]
  public enum CDRI3_B_RM_RESOURCE_FLAGS
  {
    SPARE = 1,
  }

  /// <summary>
  /// Transceiver Configuration
  /// </summary>
  [System.Flags]
  public enum CDRI3_B_TRANS_CONFIG_FLAGS
  {
    PRIMARY_MPT = 1,
    SECONDARY_MPT = 2,
    SECONDARY_FILTER_ATTACHMENT = 4,
  }

  /// <summary>
  /// Other Network Process Flag
  /// </summary>
  [System.Flags]
  public enum CDRI3_B_USR_NET_FLAGS
  {
    START = 1,
    RESTART = 2,
    ITERATE = 4,
    CONNECT = 8,
    RUN = 16,
    ERROR = 32,
    TIMEOUT = 64,
  }

  /// <summary>
  /// Other Process Flags
  /// </summary>
  [System.Flags]
  public enum CDRI3_B_USR_TRANS_FLAGS
  {
    /// <summary>
    /// Eighteen single bits, 1 to 131072; the PVD_ flags take bits 10 to 17 (1024 upward), so value
    /// &amp; ~1023 isolates them.
    /// </summary>
    RUN = 1,
    OPEN = 2,
    REOPEN = 4,
    ENABLE = 8,
    REENABLE = 16,
    REALLOC = 32,
    RUNNING = 64,
    ITERATE = 128,
    ITERATE_END = 256,
    ITERATE_RM = 512,
    PVD_CHILD = 1024,
    PVD_ERROR = 2048,
    PVD_OPEN = 4096,
    PVD_ENABLE = 8192,
    PVD_OPEN_REQ = 16384,
    PVD_CLOSE_REQ = 32768,
    PVD_ENABLE_REQ = 65536,
    PVD_DISABLE_REQ = 131072,
  }

  /// <summary>
  /// Transceiver Setup Flags
  /// </summary>
  [System.Flags]
  public enum CDRI3_B_USR_TRANS_SETUP_FLAGS
  {
    EXPLICIT_OPEN = 1,
    EXPLICIT_ENABLE = 2,
    SHARE_HANDLE_NAME = 4,
    SUPPRESS_ALLOC_ERROR = 8,
  }

  /// <summary>
  /// Pipe RX flags
  /// </summary>
  [System.Flags]
  public enum CDRI3_B_XFER_RX_FLAGS
  {
    /// <summary>
    /// Sixteen single bits, 1 to 32768. Several names are shared with CC_E_XFER_TX-style TX flags
    /// but sit at other bits, for example PEER_ACTIVE is 128 here and 64 in CDRI3_B_XFER_TX_FLAGS,
    /// so masks cannot be copied between the two by number.
    /// </summary>
    ENABLE = 1,
    ATTACH = 2,
    ACTIVATE = 4,
    ACTIVE = 8,
    OWN_ACTIVATE = 16,
    OWN_DEACTIVATE = 32,
    OWN_READY = 64,
    PEER_ACTIVE = 128,
    PEER_ACTIVATE = 256,
    PEER_DEACTIVATE = 512,
    ACTIVE_EMPTY = 1024,
    READY = 2048,
    EMPTY_REQ = 4096,
    EMPTY_FLUSH_REQ = 8192,
    EMPTY = 16384,
    EMPTY_INVOKE = 32768,
  }

  /// <summary>
  /// Pipe TX Flags
  /// </summary>
  [System.Flags]
  public enum CDRI3_B_XFER_TX_FLAGS
  {
    /// <summary>
    /// Thirteen single bits, 1 to 4096; from PEER_ACTIVE on they sit below the same-named RX bits
    /// because the RX set adds OWN_READY at 64.
    /// </summary>
    ENABLE = 1,
    ATTACH = 2,
    ACTIVATE = 4,
    ACTIVE = 8,
    OWN_ACTIVATE = 16,
    OWN_DEACTIVATE = 32,
    PEER_ACTIVE = 64,
    PEER_ACTIVATE = 128,
    PEER_DEACTIVATE = 256,
    EMPTY_REQ = 512,
    EMPTY_FLUSH_REQ = 1024,
    EMPTY_CONF = 2048,
    EMPTY = 4096,
  }

  public enum CDRI3_E_ATTACH_OBJECT_TYPE
  {
    /// <summary>
    /// ANY, PRIMARY and SECONDARY take 0 to 2, while USR and PVD start at 32768 (bit 15); MAX
    /// (32770) is one above PVD and is not a count of members.
    /// </summary>
    ANY = 0,
    PRIMARY = 1,
    SECONDARY = 2,
    USR = 32768,
    PVD = 32769,
    MAX = 32770,
  }

  public enum CDRI3_E_MEDIA_AUDIO_GENERATOR_TYPE
  {
    SIN = 0,
    MAX = 1,
  }

  public enum CDRI3_E_MEDIA_AUDIO_MIXER_JITTER_BOUNDARY
  {
    /// <summary>
    /// Five values, 0 to 4, with MAX (5) as the count; the UNDER_ values rise with their limit, so
    /// value order follows the size of the bound.
    /// </summary>
    UNDER_10MS = 0,
    UNDER_20MS = 1,
    UNDER_50MS = 2,
    UNDER_100MS = 3,
    OVER_100MS = 4,
    MAX = 5,
  }

  public enum CDRI3_E_MEDIA_PBX_AP_MFT_CMD
  {
    /// <summary>
    /// Five values, 0 to 4, that MAX (5) counts; START is 0, so a zero-initialised command reads as
    /// START.
    /// </summary>
    START = 0,
    STOP = 1,
    DATA = 2,
    CONF = 3,
    DELAY = 4,
    MAX = 5,
  }

  public enum CDRI3_E_MEDIA_PBX_AP_MFT_MODE
  {
    /// <summary>
    /// DETECTOR is 0 and GENERATOR is 1; MAX (2) counts them.
    /// </summary>
    DETECTOR = 0,
    GENERATOR = 1,
    MAX = 2,
  }

  public enum CDRI3_E_MEDIA_PBX_AP_MFT_TYPE
  {
    /// <summary>
    /// Three values, 0 to 2, that MAX (3) counts; DTMF is 0 and is what a zero-initialised type
    /// holds.
    /// </summary>
    DTMF = 0,
    FSK = 1,
    MFT = 2,
    MAX = 3,
  }

  public enum CDRI3_E_MEDIA_PBX_XCON_CONNECT_MODE
  {
    /// <summary>
    /// UNKNOWN is 0, so a zero-initialised mode reads as UNKNOWN; the three named modes take 1 to 3
    /// and MAX (4) counts all four.
    /// </summary>
    UNKNOWN = 0,
    STD_STREAM = 1,
    PROGRESS = 2,
    IMMEDIATELY = 3,
    MAX = 4,
  }


}

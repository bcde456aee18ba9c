using System;

namespace TracePrintGenerated
{
		/// <summary>
		/// Members are ordinals counted from 0, not HTTP status numbers: OK is 2, NOT_FOUND is 20
		/// and INTERNAL_SERVER_ERROR is 33. A numeric code such as 200 or 404 has to be mapped to a
		/// member; casting it gives an unnamed value.
		/// </summary>
		public enum HTTP_E_STATUS
		{
		    CONTINUE = 0,
		    SWITCHING_PROTOCOLS,
		    OK,
		    CREATED,
		    ACCEPTED,
		    NON_AUTHORITATIVE_INFORMATION,
		    NO_CONTENT,
		    RESET_CONTENT,
		    PARTIAL_CONTENT,
		    MULTIPLE_CHOICES,
		    MOVED_PERMANENTLY,
		    MOVED_TEMPORARILY,
		    SEE_OTHER,
		    NOT_MODIFIED,
		    USE_PROXY,
		    TEMPORARY_REDIRECT,
		    BAD_REQUEST,
		    UNAUTHORIZED,
		    PAYMENT_REQUIRED,
		    FORBIDDEN,
		    NOT_FOUND,
		    METHOD_NOT_ALLOWED,
		    NOT_ACCEPTABLE,
		    PROXY_AUTHENTICATION_REQUIRED,
		    REQUEST_TIME_OUT,
		    GONE,
		    LENGTH_REQUIRED,
		    PRECONDITION_FAILED,
		    REQUEST_ENTITY_TOO_LARGE,
		    REQUEST_URI_TOO_LARGE,
		    UNSUPPORTED_MEDIA_TYPE,
		    REQUESTED_RANGE_NOT_SATISFIABLE,
		    EXPECTATION_FAILED,
		    INTERNAL_SERVER_ERROR,
		    NOT_IMPLEMENTED,
		    BAD_GATEWAY,
		    SERVICE_UNAVAILABLE,
		    GATEWAY_TIME_OUT,
		    RTSP_VERSION_NOT_SUPPORTED,
		    /// <summary>
		    /// MAX is the member count, 39, and is not itself a status. An array indexed by this
		    /// enum needs MAX entries.
		    /// </summary>
		    MAX
		};
		public enum HTTP_E_URI_SCHEME
		{
		    /// <summary>
		    /// UNKNOWN is 0, so a default-valued scheme is UNKNOWN. MAX is 5.
		    /// </summary>
		    UNKNOWN = 0,
		    HTTP,
		    HTTPS,
		    RTSP,
		    MMS,
		    MAX
		};
		public enum HW_E_ACCESS_METHOD
		{
		    /// <summary>
		    /// RD is 0 by position and MAX is 3.
		    /// </summary>
		    RD,
		    WR,
		    CHECK,
		    MAX
		};
		public enum HW_E_ACCESS_TYPE
		{
		    /// <summary>
		    /// The fixed widths U8..U64 are 0..3 in increasing size. ANY is 4 and comes after them,
		    /// so a comparison such as v &lt;= U64 selects only the fixed widths.
		    /// </summary>
		    U8,
		    U16,
		    U32,
		    U64,
		    ANY,
		    MAX
		};
		public enum HW_E_LED_CONTROL_MODE
		{
		    /// <summary>
		    /// OFF is 0, so an uninitialised LED mode is off. MAX is 3.
		    /// </summary>
		    OFF = 0,
		    ON,
		    BLINK,
		    MAX
		};
		public enum HW_E_RESET_MODE
		{
		    /// <summary>
		    /// This enum starts with ON = 0, while HW_E_LED_CONTROL_MODE starts with OFF = 0, so
		    /// casting between the two swaps ON and OFF. The default value here is ON.
		    /// </summary>
		    ON = 0,
		    OFF,
		    PULSE,
		    MAX
		};
		public enum I2C_E_RESULT
		{
		    /// <summary>
		    /// OK is 0, so a default or uninitialised result reads the same as a completed
		    /// transfer. MAX is 7.
		    /// </summary>
		    OK,			/// OK
		    CANCEL,			/// Transakce byla zrusena
		    BUSY,			/// Kontrolor je busy
		    BUS_BUSY,			/// Sbernice busy
		    ARBIT_LOST,		/// Ztrata arbitraze
		    ADDR_NOT_ACK,	/// Slave neodpovida na adresu
		    DATA_NOT_ACK,	/// Slave neodpovida na data
		    MAX
		};
		/// <summary>
		/// Members are single bits meant to be combined, e.g. TX | RX = 0x03 and RX |
		/// REPEATED_START = 0x06. No member is 0, so the default value has no name and prints as
		/// "0". Test bits with a mask or HasFlag rather than ==, because a combined value never
		/// equals a single member.
		/// </summary>
		[Flags]
		public enum I2C_E_TRANS_DESC_MODE
		{
		    TX = 0x01,
		    RX = 0x02,
		    REPEATED_START = 0x04
		};
		public enum KER_APP_VMTABLE_INDEX
		{
		    /// <summary>
		    /// MAX is the number of indexes, 2; REBOOT_REQ is 0 and REBOOT_PREPARE is 1.
		    /// </summary>
		    REBOOT_REQ = 0,
		    REBOOT_PREPARE,
		    MAX
		};
		public enum KER_E_LANG_ID
		{
		    /// <summary>
		    /// Values are fixed language codes, not positions. Regional variants of one language
		    /// share the low byte and differ above it, e.g. EN 0x0009, EN_US 0x0409, EN_GB 0x0809.
		    /// The unqualified name is not always the 0x04 form: PT is 0x0816 while PT_BR is
		    /// 0x0416, and SR is 0x0C1A. DEF is 0, the default value of the type.
		    /// </summary>
		    DEF = 0,
		
		    /// Windows Any
		    ANY = 0xFFFF,
		
		    /// Afrikaans
		    AF = 0x0436,
		
		    /// Albanian
		    SQ = 0x041C,
		
		    /// Arabic (Saudi Arabia)
		    AR_SA = 0x0401,
		    /// Arabic (Iraq)
		    AR_IQ = 0x0801,
		    /// Arabic (Egypt)
		    AR_EQ = 0x0C01,
		    /// Arabic (Libya)
		    AR_LY = 0x1001,
		    /// Arabic (Algeria)
		    AR_DZ = 0x1401,
		    /// Arabic (Morocco)
		    AR_MA = 0x1801,
		    /// Arabic (Tunisia)
		    AR_TN = 0x1C01,
		    /// Arabic (Oman)
		    AR_OM = 0x2001,
		    /// Arabic (Yemen)
		    AR_YE = 0x2401,
		    /// Arabic (Syria)
		    AR_SY = 0x2801,
		    /// Arabic (Jordan)
		    AR_JO = 0x2C01,
		    /// Arabic (Lebanon)
		    AR_LB = 0x3001,
		    /// Arabic (Kuwait)
		    AR_KW = 0x3401,
		    /// Arabic (U.A.E.)
		    AR_AE = 0x3801,
		    /// Arabic (Bahrain)
		    AR_BH = 0x3C01,
		    /// Arabic (Qatar)
		    AR_QA = 0x4001,
		
		    /// Basque
		    EU = 0x042D,
		
		    /// Bulgarian
		    BG = 0x0402,
		
		    /// Belarusian
		    BE = 0x0423,
		
		    /// Catalan
		    CA = 0x0403,
		
		    /// Chinese (Taiwan)
		    ZH_TW = 0x0404,
		    /// Chinese (PR China)
		    ZH_CN = 0x0804,
		    /// Chinese (Hong Kong)
		    ZH_HK = 0x0C04,
		    /// Chinese (Singapore)
		    ZH_SQ = 0x1004,
		
		    /// Croatian
		    HR = 0x041A,
		
		    /// Czech
		    CS = 0x0405,
		
		    /// Danish
		    DA = 0x0406,
		
		    /// Dutch (Netherlands)
		    NL = 0x0413,
		    /// Dutch (Belgium)
		    NL_BE = 0x0813,
		
		    /// English
		    EN = 0x0009,
		    /// English (United States)
		    EN_US = 0x0409,
		    /// English (United Kingdom)
		    EN_GB = 0x0809,
		    /// English (Australian)
		    EN_AU = 0x0C09,
		    /// English (Canadian)
		    EN_CA = 0x1009,
		    /// English (New Zealand)
		    EN_NZ = 0x1409,
		    /// English (Ireland)
		    EN_IR = 0x1809,
		    /// English (South Africa)
		    EN_ZA = 0x1C09,
		    /// English (Jamaica)
		    EN_JM = 0x2009,
		    /// English (Caribbean)
		    EN_CR = 0x2409,
		    /// English (Belize)
		    EN_BZ = 0x2809,
		    /// English (Trinidad)
		    EN_TT = 0x2C09,
		
		    /// Estonian
		    ET = 0x0425,
		
		    /// Faeroese
		    FO = 0x0438,
		
		    /// Farsi
		    FA = 0x0429,
		
		    /// Finish
		    FI = 0x040B,
		
		    /// French (Standard)
		    FR = 0x040C,
		    /// French (Belgian)
		    FR_BE = 0x080C,
		    /// French (Canadian)
		    FR_CA = 0x0C0C,
		    /// French (Switzerland)
		    FR_CH = 0x100C,
		    /// French (Luxembourg)
		    FR_LU = 0x140C,
		
		    /// Gaelic (Scotland)
		    GD = 0x043C,
		    /// Gaelic (Ireland)
		    GD_IE = 0x083C,
		
		    /// German (Standard)
		    DE = 0x0407,
		    /// German (Switzerland)
		    DE_CH = 0x0807,
		    /// German (Austria)
		    DE_AT = 0x0C07,
		    /// German (Luxembourg)
		    DE_LU = 0x1007,
		    /// German (Liechtenstein)
		    DE_LI = 0x1407,
		
		    /// Greek
		    EL = 0x0408,
		
		    /// Hebrew
		    HE = 0x040D,
		
		    /// Hindi
		    HI = 0x0439,
		
		    /// Hungarian
		    HU = 0x040E,
		
		    /// Icelandic
		    IS = 0x040F,
		
		    /// Indonesian
		    IN = 0x0421,
		
		    /// Italian (Standard)
		    IT = 0x0410,
		    /// Italian (Switzerland)
		    IT_CH = 0x0810,
		
		    /// Japanese
		    JA = 0x0411,
		
		    /// Korean
		    KO = 0x0412,
		    /// Korean (Johab)
		    KO_JO = 0x0812,
		
		    /// Latvian
		    LV = 0x0426,
		
		    /// Lithuanian
		    LT = 0x0427,
		
		    /// Macedonian (FYROM)
		    MK = 0x042F,
		
		    /// Malay (Malaysian)
		    MS = 0x043E,
		
		    /// Maltese
		    MT = 0x043A,
		
		    /// Norwegian (Bokml)
		    NO = 0x0414,
		    /// Norwegian (Nynorsk)
		    NO_NY = 0x0814,
		
		    /// Polish
		    PL = 0x0415,
		
		    /// Portuguese (Portugal)
		    PT = 0x0816,
		    /// Portuguese (Brazilian)
		    PT_BR = 0x0416,
		
		    /// Raeto-Romance
		    RM = 0x0417,
		
		    /// Romanian
		    RO = 0x0418,
		    /// Romanian (Moldova)
		    RO_MO = 0x0818,
		
		    /// Russian
		    RU = 0x0419,
		    /// Russian (Moldova)
		    RU_MO = 0x0819,
		
		    /// Sami (Lappish)
		    SZ = 0x043B,
		
		    /// Serbian 0xSome times shown as: "Serbo-Croatian (Latin1)" 0x
		    SR = 0x0C1A,
		    /// Serbian (Cyrillic)
		    SR_LA = 0x081A,
		
		    /// Slovak
		    SK = 0x041B,
		
		    /// Slovenian
		    SL = 0x0424,
		
		    /// Sorbian
		    SB = 0x042E,
		
		    /// Spanish
		    ES = 0x040A,
		    /// Spanish (Mexico)
		    ES_MX = 0x080A,
		    /// Spanish (Spain)
		    ES_MS = 0x0C0A,
		    /// Spanish (Guatemala)
		    ES_GT = 0x100A,
		    /// Spanish (Costa Rica)
		    ES_CR = 0x140A,
		    /// Spanish (Panama)
		    ES_PA = 0x180A,
		    /// Spanish (Dominican Republic)
		    ES_DO = 0x1C0A,
		    /// Spanish (Venezuela)
		    ES_VE = 0x200A,
		    /// Spanish (Colombia)
		    ES_CO = 0x240A,
		    /// Spanish (Peru)
		    ES_PE = 0x280A,
		    /// Spanish (Argentina)
		    ES_AR = 0x2C0A,
		    /// Spanish (Ecuador)
		    ES_EC = 0x300A,
		    /// Spanish (Chile)
		    ES_CL = 0x340A,
		    /// Spanish (Uruguay)
		    ES_UY = 0x380A,
		    /// Spanish (Paraguay)
		    ES_PY = 0x3C0A,
		    /// Spanish (Bolivia)
		    ES_BO = 0x400A,
		    /// Spanish (El Salvador)
		    ES_SV = 0x440A,
		    /// Spanish (Honduras)
		    ES_HN = 0x480A,
		    /// Spanish (Nicaragua)
		    ES_NI = 0x4C0A,
		    /// Spanish (Puerto Rico)
		    ES_PR = 0x500A,
		
		    /// Sutu
		    SX = 0x0430,
		
		    /// Swedish
		    SV = 0x041D,
		    /// Swedish (Finland)
		    SV_FI = 0x081D,
		
		    /// Thai
		    TH = 0x041E,
		
		    /// Tsonga
		    TS = 0x0431,
		
		    /// Tswana
		    TN = 0x0432,
		
		    /// Turkish
		    TR = 0x041F,
		
		    /// Ukrainian
		    UK = 0x0422,
		
		    /// Urdu
		    UR = 0x0420,
		
		    /// Venda
		    VE = 0x0433,
		
		    /// Vietnamese
		    VI = 0x042A,
		
		    /// Xhosa
		    XH = 0x0434,
		
		    /// Yiddish
		    JI = 0x043D,
		
		    /// Zulu
		    ZU = 0x0435,
		
		    /// <summary>
		    /// MAX has the value of AF, 0x0436, so it is not one past the largest member; ANY
		    /// (0xFFFF) and most regional entries are larger. Because two names share 0x0436, a
		    /// switch cannot list both as cases, and ToString on that value may return either name.
		    /// </summary>
		    MAX = KER_E_LANG_ID.AF
		};
		public enum KER_E_MSGB_DATA_TRACE_LAYER_ID
		{
		    SOCK = 0,
		    NN_RES,
		    MSGB_CORE,
		    TXT_CORE,
		    /// <summary>
		    /// MAX is the layer count, 4.
		    /// </summary>
		    MAX
		};
		public enum KER_E_PROCESS_NNLIB_FOLDER
		{
		    DEFAULT_INIFILE = 0,
		    LOG_DATA,
		    TRACE_FILE_PREFIX,
		    TRACE_ARCH_FILE_PREFIX,
		    DB_DATA,
		    WEB_HTML,
		    AOC,
		    RTP,
		    /// <summary>
		    /// MAX is the folder count, 8. The comma after it lets a new folder be added on the
		    /// line above MAX without other edits.
		    /// </summary>
		    MAX,
		}
		; // enum eProcess_NNLibFolder
		public enum KER_E_TYPE_SIZES
		{
		    VERSION = 0,
		    ALIGNMENT,
		    TRACE_ID,
		    TRACE_TIME,
		    INT,
		    LONG,
		    /// <summary>
		    /// MAX is the count of size kinds, 6.
		    /// </summary>
		    MAX
		};
		public enum KER_HANDLE_TYPE
		{
		    /// <summary>
		    /// INVALID and ALL are negative values outside 0..MAX-1, so MAX (5) counts only THREAD
		    /// through SHARED_MEMORY. A range check of 0 &lt;= v &lt; MAX excludes both of them.
		    /// </summary>
		    INVALID = -127,
		    ALL = -126,
		    /// <summary>
		    /// THREAD is pinned to 0, so the kinds after it are 1..4 whatever values the negative
		    /// entries above take.
		    /// </summary>
		    THREAD = 0,
		    MSGB_CHANNEL,
		    MSGB_REMOTE_OBJECT,
		    SCHED_OBJECT,
		    SHARED_MEMORY,
		    MAX
		};
		public enum KER_INDEP_CORE_E_TRACE_HANDLE_EVENT
		{
		    CREATE = 0,
		    DESTROY,
		    SET_NAME,
		    SET_PARS,
		    /// <summary>
		    /// MAX is the event count, 4.
		    /// </summary>
		    MAX
		};
		public enum KER_INDEP_CORE_E_TRACE_THREAD_EVENT
		{
		    START = 0,
		    STOP,
		    READY,
		    UNREADY,
		    /// <summary>
		    /// MAX is the event count, 4.
		    /// </summary>
		    MAX
		};
		/// <summary>
		/// Only the first member is given a value, and every later one is numbered by position.
		/// Inserting, removing or reordering a member shifts the code of everything after it and of
		/// MAX. Existing codes stay as they are only when new members go just before MAX.
		/// </summary>
		public enum KER_MESS_ENUM_AOC
		{
		    /// AOC_TID_CREATED_IND -- AOC main body msg
		    AOC_TID_CREATED_IND = 0,
		    AOC_TID_CREATED_RESP,
		    AOC_TID_RELEASED_IND,
		
		    AOC_INCOMING_DESTINATION_CREATED_IND,
		    AOC_OUTGOING_DESTINATION_CREATED_IND,
		    AOC_OUTGOING_DESTINATION_FORWARDED_IND,
		
		    AOC_INFO_IND,
		    AOC_ACTIVE_INFO_IND,
		
		    AOC_DESTINATION_ACTIVATED_IND,
		    AOC_DESTINATION_CLEARED_IND,
		    AOC_DESTINATION_ALERTING_IND,
		
		    AOC_TRANSACTION_JOIN_IND,
		
		    AOC_NOTIFY_IND,
		
		    AOC_GET_LAST_REFERENCES_REQ,
		    AOC_GET_LAST_REFERENCES_CONF,
		
		    AOC_SAVE_RECORD_REQ,
		    AOC_LOG_RECORD_REQ,
		
		    AOC_LOG_THREAD_IND,
		    AOC_DEBUG_SHOW_STATS_REQ,
		
		    AOC_USERS_SELECT_FOR_UPDATE_REQ,
		
		    AOC_GET_USER_HISTORY_REQ,
		    AOC_GET_USER_HISTORY_CONF,
		
		    AOC_DEL_USER_HISTORY_REQ,
		    AOC_DEL_USER_HISTORY_CONF,
		
		    AOC_GET_USER_HISTORY_COUNTS_REQ,
		    AOC_GET_USER_HISTORY_COUNTS_CONF,
		
		    AOC_GET_RECORD_REQ,
		    AOC_GET_RECORD_CONF,
		
		    AOC_MESSAGE_REQ,
		
		    AOC_REGISTER_MISSED_NOTIFY_REQ,
		    AOC_UNREGISTER_MISSED_NOTIFY_REQ,
		    AOC_MISSED_IND,
		
		
		    /// Tarify
		    AOC_TARIF_IS_PORT_COUNTED_REQ,
		    AOC_TARIF_IS_PORT_COUNTED_CONF,
		    AOC_TARIF_IS_USER_COUNTED_REQ,
		    AOC_TARIF_IS_USER_COUNTED_CONF,
		
		    /// UCall contains a number of what call contains call data.
		    /// User Controller receives the number of the messages immediately 
		    /// after creating. When last message of the bunch was
		    /// processed by a User Controller, it sends release message AOC_TARIF_RELEASE_UCALL_IND.
		    /// That message contains a number of UCall.
		    /// When tarification stack for some UCall becames empty,
		    /// additional release message is generated.
		    /// If Time Stamp is not expected, UCALL_RELEASE_REQ (it is more simple).
		    AOC_TARIF_CALL_END_IND,
		
		    AOC_TARIF_SMS_SENT_IND,
		    AOC_TARIF_PSEUDO_IMPULS_IND,
		
		        /// Limit messages. 
		    AOC_TARIF_LIMIT_EXCEEDED_SEC_IND,
		    AOC_TARIF_LIMIT_EXCEEDED_SMS_IND,
		    AOC_TARIF_LIMIT_EXCEEDED_PRICE_IND,
		    AOC_TARIF_LIMIT_RELOADED_SEC_IND,
		    AOC_TARIF_LIMIT_RELOADED_SMS_IND,
		    AOC_TARIF_LIMIT_RELOADED_PRICE_IND,
		    AOC_TARIF_CREDIT_ALARM_IND,
		
		    AOC_TARIF_LIMIT_SEC_MON_CHANGED_IND,
		    AOC_TARIF_LIMIT_PRICE_MON_CHANGED_IND,
		    AOC_TARIF_LIMIT_SMS_MON_CHANGED_IND,
		    AOC_TARIF_RELOAD_MONTH_DAY_CHANGED_IND,
		    AOC_TARIF_CREDIT_TABLE_CHANGED_IND,
		    
		    /// Shutdown for Tarify
		    AOC_TERMINATE_REQ,
		
		    AOC_CREDIT_INFO_REQ,
		    AOC_CREDIT_INFO_CONF,
		
		    /// Writers readyness indications
		    AOC_AOC_NB_READY_IND,
		    AOC_COLL_NB_READY_IND,
		
		    /// Feature to check crediting functionality
		    AOC_CREDIT_FEATURE_IND,
		
		    /// Feature to check crediting of sms functionality
		    AOC_SMS_CREDIT_FEATURE_IND,
		    AOC_DB_READY_IND,
		    AOC_TARIFFICATION_IMPULS_IND,
		    AOC_TARIFFICATION_TID_RELEASED_IND,
		
		    MAX
		};
		/// <summary>
		/// Members are numbered by position from 0, so an insertion shifts every later code,
		/// including DB_SUBSCRIBE_EVENT at 20. MAX is the count, 28.
		/// </summary>
		public enum KER_MESS_ENUM_APIPSCOMMON
		{
		    CHANNEL_ALLOC = 0,
		    CHANNEL_REALLOC,
		    CHANNEL_FREE,
		    CHANNEL_CHECK,
		    CHANNEL_OFFER,
		    CHANNEL_PEER_CHANGE,
		    CHANNEL_PEER_ERROR,
		
		    NUMBER_IND,
		    FSK_IND,
		    DIAL_TONE_DETECTED,
		    CONGESTION_TONE_DETECTED,
		    TIMER_TONE_HOLD,
		    TONE_FLASH_IND,
		    TONE_DISC_IND,
		    DTMF_TX_CONF,
		    DTMF_TX_EMPTY,
		    FSK_TX_CONF,
		    FSK_TX_EMPTY,
		
		    MANDATORY_UR_READY,
		    TIMER_DISCONNECT_REQ,
		
		    /// <summary>
		    /// DB_SUBSCRIBE_EVENT is 20 here but 0 in KER_MESS_ENUM_ASL, KER_MESS_ENUM_AVL and
		    /// KER_MESS_ENUM_BIO. Equal names do not mean equal codes, so compare message codes
		    /// only within one enum type.
		    /// </summary>
		    DB_SUBSCRIBE_EVENT,
		    DB_CAUSE_MAP_GET_REQ,
		    DB_CAUSE_MAP_IND,
		    DB_CAUSE_MAP_TABLE_GET_REQ,
		    DB_CAUSE_MAP_TABLE_FREE_REQ,
		    DB_CAUSE_MAP_TABLE_IND,
		
		    TIMER_VOICE_MONITOR,
		    
		    MAX
		};
		public enum KER_MESS_ENUM_ASL
		{
		    /// <summary>
		    /// DB_SUBSCRIBE_EVENT through DB_GET_CONFIG_REQ carry the same names and values 0..3
		    /// here, in KER_MESS_ENUM_AVL and in KER_MESS_ENUM_BIO. Inserting a member before them
		    /// in only one of these enums makes the shared names carry different numbers.
		    /// </summary>
		    DB_SUBSCRIBE_EVENT = 0,
		    DB_SUBSCRIBE_PS_PORT_INFO_IND,
		    DB_SUBSCRIBE_COLL_REQ,
		    DB_GET_CONFIG_REQ,
		
		    OFF_HOOK_REQ,
		    OFF_HOOK_CONF,
		    ON_HOOK_REQ,
		    ON_HOOK_CONF,
		    RING_ON_IND,
		    RING_OFF_IND,
		    CURRENT_ON_IND,
		    CURRENT_OFF_IND,
		    REVERSE_ON_IND,
		    REVERSE_OFF_IND,
		    OVERLOAD_IND,
		    TARIF_PULSE_IND,
		
		    PULSE_NUM_REQ,
		    PULSE_NUM_CONF,
		    FLASH_REQ,
		    FLASH_CONF,
		
		    TIMER_CURRENT,
		    TIMER_RING_PATTERN,
		    TIMER_CLIP_RECEIVE,
		    TIMER_WAIT_POLARITY,
		    TIMER_REJECT_OFF_HOOK,
		    TIMER_WAIT_DIAL_TONE,
		    TIMER_DIAL_TO_CONNECT,
		    TIMER_TEST_OFF_HOOK,
		    TIMER_TEST_ON_HOOK,
		    TIMER_RETRIEVE_CHAN,
		    
		    MAX
		};
		/// <summary>
		/// Members are numbered by position from 0, and the grouping comments do not reserve
		/// ranges. Adding a member inside a group shifts the codes of every later group.
		/// </summary>
		public enum KER_MESS_ENUM_ASSIST
		{
		    /// Select request
		    ASSIST_SELECT_ALL_REQ = 0,
		    ASSIST_SELECT_ALL_CONF,
		    ASSIST_SELECT_KEYS_REQ,
		    ASSIST_SELECT_KEYS_CONF,
		
		    /// Set Table data
		    ASSIST_SET_TABLE_DATA_REQ,
		    ASSIST_SET_TABLE_DATA_CONF,
		
		    ASSIST_DELETE_TABLE_DATA_REQ,
		    ASSIST_DELETE_TABLE_DATA_CONF,
		
		    /// Get Runtime info
		    ASSIST_GET_PROCESS_INFO_REQ,
		    ASSIST_GET_PROCESS_INFO_CONF,
		    ASSIST_GET_DATETIME_REQ,
		    ASSIST_GET_DATETIME_CONF,
		    ASSIST_SET_DATETIME_REQ,
		    ASSIST_SET_DATETIME_CONF,
		
		    ASSIST_GET_TIME_ZONE_INFO_REQ,
		    ASSIST_GET_TIME_ZONE_INFO_CONF,
		
		    ASSIST_GET_USER_HIST_REQ,
		    ASSIST_GET_USER_HIST_CONF,
		    ASSIST_DELETE_USER_HIST_REQ,
		    ASSIST_DELETE_USER_HIST_CONF,
		
		    /// CM GetStats
		    ASSIST_GET_SERVICES_REQ,
		    ASSIST_GET_SERVICES_CONF,
		    ASSIST_GET_STAT_TELS_REQ,
		    ASSIST_GET_STAT_TELS_CONF,
		    ASSIST_GET_STATIONWP_REQ,
		    ASSIST_GET_STATIONWP_CONF,
		    ASSIST_GET_ALL_STATS_FCES_REQ,
		    ASSIST_GET_ALL_STATS_FCES_CONF,
		    ASSIST_GET_STATS_FCE_REQ,
		    ASSIST_GET_STATS_FCE_CONF,
		    ASSIST_COPY_STATS_FCES_REQ,
		    ASSIST_COPY_STATS_FCES_CONF,
		    ASSIST_COPY_STATS_PAR_REQ,
		    ASSIST_COPY_STATS_PAR_CONF,
		    ASSIST_GET_USER_BY_USERNAME_REQ,
		    ASSIST_GET_USER_BY_USERNAME_CONF,
		    ASSIST_GET_USER_WITH_PARAMS_REQ,
		    ASSIST_GET_USER_WITH_PARAMS_CONF,
		
		    /// Login
		    ASSIST_LOGIN_USER_REQ,
		    ASSIST_LOGIN_USER_CONF,
		
		    /// InsertUSSTone
		    ASSIST_INSERT_USS_TONE_REQ,
		    ASSIST_INSERT_USS_TONE_CONF,
		    ASSIST_INSERT_USER_REQ,
		    ASSIST_INSERT_USER_CONF,
		    ASSIST_INSERT_GROUP_REQ,
		    ASSIST_INSERT_GROUP_CONF,
		    ASSIST_SET_FORWARD_REQ,
		    ASSIST_SET_FORWARD_CONF,
		    ASSIST_ADD_TELEPHONE_TYPE_REQ,
		    ASSIST_ADD_TELEPHONE_TYPE_CONF,
		    ASSIST_SET_OPERATORS_STATION_REQ,
		    ASSIST_SET_OPERATORS_STATION_CONF,
		    ASSIST_GET_STATS_PAR_REQ,
		    ASSIST_GET_STATS_PAR_CONF,
		    ASSIST_SET_USER_FLAG_REQ,
		    ASSIST_SET_USER_FLAG_CONF,
		    ASSIST_SET_MON_TYPE_REQ,
		    ASSIST_SET_MON_TYPE_CONF,
		    ASSIST_GET_USER_LOGIN_PROPS_REQ,
		    ASSIST_GET_USER_LOGIN_PROPS_CONF,
		    ASSIST_GET_STATION_PROPID_REQ,
		    ASSIST_GET_STATION_PROPID_CONF,
		    ASSIST_GET_USERWP_REQ,
		    ASSIST_GET_USERWP_CONF,
		    ASSIST_GET_GROUPWP_REQ,
		    ASSIST_GET_GROUPWP_CONF,
		    ASSIST_CANCEL_FORWARD_ALL_REQ,
		    ASSIST_CANCEL_FORWARD_ALL_CONF,
		    ASSIST_GET_SIP_TERMINAL_BINDING_ID_REQ,
		    ASSIST_GET_SIP_TERMINAL_BINDING_ID_CONF,
		    ASSIST_MS_SEND_BULK_SMS_REQ,
		    ASSIST_MS_SEND_BULK_SMS_CONF,
		
		    ASSIST_DB_READY_IND,
		    ASSIST_ALL_RETURNED_IND,
		    ASSIST_KEYS_RETURNED_IND,
		    
		    /// CM SaveGroup
		    ASSIST_SG_AUTHORIZE_REQ,
		    ASSIST_SG_AUTHORIZE_CONF,
		    /// Employees might be removed from the group by
		    /// whoever outisde the service
		    ASSIST_SG_UNAUTHORIZED_IND,
		    ASSIST_SG_DESTROY_REQ,
		    
		    /// XDB - new api for getting data to web kit
		    ASSIST_XDB_SELECT_KEY_REQ,
		    ASSIST_XDB_SELECT_ROW_KEY_REQ,
		    
		    /// XPB - phonebook api
		    ASSIST_XPB_SELECT_TEL_NUMS_REQ,
		    ASSIST_XPB_ADD_TEL_NUM_REQ,
		    ASSIST_XPB_MODIFY_TEL_NUM_REQ,
		    ASSIST_XPB_DELETE_TEL_NUM_REQ,
		    ASSIST_XPB_GET_TEL_NUMS_BY_NAME_PREFIX_REQ,
		    ASSIST_XPB_GET_NAMES_BY_TEL_NUM_PREFIX_REQ,
		    ASSIST_XPB_GET_NAME_BY_TEL_NUM_REQ,
		    
		    /// XCTI - new api to control calls
		    ASSIST_XCTI_GLOBAL_STATE_REQ,
		    ASSIST_XCTI_GET_STATE_REQ,
		    ASSIST_XCTI_DIAL_REQ,
		    ASSIST_XCTI_PICK_UP_REQ,
		    ASSIST_XCTI_HANG_UP_REQ,
		    ASSIST_XCTI_ECT_DEST_REQ,
		    ASSIST_XCTI_ADD_CF_REQ,
		    ASSIST_XCTI_CALL_CF_ROOM_REQ,
		    ASSIST_XCTI_PROCEED_QUEUED_REQ,
		    ASSIST_XCTI_CHANGE_QUEUE_ORDER_REQ,
		    ASSIST_XCTI_RESYNC_SIP_TERMINAL_REQ,
		    
		    /// XMS - support for searching in message databases
		    ASSIST_XMS_SETUP_IND,
		    ASSIST_XMSD_MSG_GET_REQ,
		    ASSIST_XMSD_MSG_SET_AS_READ_REQ,
		    ASSIST_XMSD_MSG_DELETE_REQ,
		    
		    /// XSSD - support for searching sip states
		    ASSIST_XSSD_BUNDLE_LOGIN_REQ,
		    ASSIST_XSSD_BUNDLE_LOGOUT_REQ,
		    ASSIST_XSSD_PROFILE_ACTIVATE_REQ,
		    ASSIST_XSSD_PROFILE_TIME_REQ,
		    ASSIST_XSSD_PROFILE_NEW_REQ,
		    ASSIST_XSSD_PROFILE_DELETE_REQ,
		    ASSIST_XSSD_PROFILE_RENAME_REQ,
		    ASSIST_XSSD_PRESENCE_SET_REQ,
		    ASSIST_XSSD_USER_STATUS_SET_REQ,
		    ASSIST_XSSD_CHANGE_PIN_REQ,
		    ASSIST_XSSD_SET_USER_RING_ON_REQ,
		    ASSIST_XSSD_SET_USER_RING_OFF_REQ,
		    ASSIST_XSSD_ALARM_SET_REQ,
		    ASSIST_XSSD_ALARM_DEL_REQ,
		    ASSIST_XSSD_CLIR_GET_REQ,
		    ASSIST_XSSD_CLIR_SET_REQ,
		    ASSIST_XSSD_CLIR_RESET_REQ,
		    ASSIST_XSSD_CLIR_SWITCH_REQ,
		    ASSIST_XSSD_EMERGENCY_ALARM_SET_REQ,
		    ASSIST_XSSD_EMERGENCY_ALARM_DEL_REQ,
		    ASSIST_XSSD_SWITCH_ROUTER_PARAM_SET_REQ,
		    ASSIST_XSSD_CF_ITEM_MUTE_REQ,
		    ASSIST_XSSD_CF_ROOM_SEND_MESSAGES_REQ,
		    ASSIST_XSS_CF_DISCONNECT_ITEM_REQ,
		    
		    /// XSEC - security (login/privileges/passwords)
		    ASSIST_XSEC_ISSUE_PASSWORD_TOKEN_REQ,
		    ASSIST_XSEC_SET_LOGIN_PASSWORD_REQ,
		    ASSIST_XSEC_GET_ACCESS_REQ,
		    ASSIST_XSEC_GRANT_ACCESS_REQ,
		    
		    ASSIST_AUTORESTART_HTTP_SERVICE_IND,
		    ASSIST_TRACE,
		    
		    MAX
		};
		public enum KER_MESS_ENUM_AVL
		{
		    /// <summary>
		    /// These first four members match KER_MESS_ENUM_ASL and KER_MESS_ENUM_BIO in both name
		    /// and value (0..3).
		    /// </summary>
		    DB_SUBSCRIBE_EVENT = 0,
		    DB_SUBSCRIBE_PS_PORT_INFO_IND,
		    DB_SUBSCRIBE_COLL_REQ,
		    DB_GET_CONFIG_REQ,
		
		    ON_HOOK_IND,
		    OFF_HOOK_IND,
		    FLASH_IND,
		    PULSE_NUM_IND,
		
		    RING_ON_REQ,	/// param.i1 = ring number; 1 - code 25Hz=alert; 2 - code 50Hz=ext call;
		    RING_ON_CONF,
		    RING_CHANGE_PATTERN_REQ,	/// param.i1 = ring number
		    RING_CHANGE_PATTERN_CONF,
		    RING_OFF_REQ,
		    RING_OFF_CONF,
		    RING_PULSE_END_IND,
		    RING_PULSE_END_RESP,
		
		    REVERSE_ON_REQ,
		    REVERSE_ON_CONF,
		    REVERSE_OFF_REQ,
		    REVERSE_OFF_CONF,
		
		    AOC_PULSE_REQ,	/// param.i1 = number of impulses
		    AOC_PULSE_CONF,
		
		    CLIP_BEFORE_IDLE_TOUT,
		    CLIP_AFTER_IDLE_TOUT,
		
		    ERROR_OFF_HOOK,
		
		    TIMER_ERROR_OFF_HOOK,
		    TIMER_ERROR_STOP,
		    TIMER_ERROR_START,
		    MAX
		};
		public enum KER_MESS_ENUM_BIO
		{
		    /// <summary>
		    /// These first four members match KER_MESS_ENUM_ASL and KER_MESS_ENUM_AVL in both name
		    /// and value (0..3).
		    /// </summary>
		    DB_SUBSCRIBE_EVENT = 0,
		    DB_SUBSCRIBE_PS_PORT_INFO_IND,
		    DB_SUBSCRIBE_COLL_REQ,
		    DB_GET_CONFIG_REQ,
		    DB_IN_STATE_IND,
		    DB_OUT_STATE_IND,
		    MAX
		};
		public enum KER_MESS_ENUM_CB
		{
		    CB_CREATE_REQ = 0,
		    CB_CREATE_CONF,
		    CB_CREATE_REJECT_CONF,
		    CB_ACTIVATE_REQ,
		    CB_DESTROY_REQ,
		    CB_DESTROY_CONF,
		    CB_DESTROY_REJECT_CONF,
		    CB_STATE_IND,
		
		    CBI_START_LEG1_REQ,
		    CBI_START_LEG2_REQ,
		    MAX
		};
		/// <summary>
		/// Members are numbered by position from 0; an insertion shifts every later code and MAX.
		/// </summary>
		public enum KER_MESS_ENUM_CC
		{
		    CC_CHECK_IN_CALL_REQ = 0,
		    CC_IN_CALL_REJECT_IND,
		    CC_IN_CALL_DISCONNECT_IND,
		    CC_IN_CALL_GET_SETUP_INFO_IND,
		    CC_IN_CALL_SETUP_INFO_REQ,
		    CC_IN_CALL_OVERLAP_SENDING_IND,
		
		    CC_INFO_IND,
		    CC_ACTIVE_INFO_IND,
		
		    CC_DESTINATION_IND,
		    CC_DESTINATION_RESP,
		    CC_NEXT_DESTINATION_IND,
		    CC_PROGRESS_IND,
		
		    CC_DESTINATION_ALERTING_REQ,
		    CC_DESTINATION_ACTIVATED_REQ,
		    CC_DESTINATION_CLEARED_REQ,
		
		    CC_GET_CFU_DESTINATION_REQ,
		    CC_GET_CFU_DESTINATION_CONF,
		    CC_GET_CFNA_DESTINATION_REQ,
		    CC_GET_CFNA_DESTINATION_CONF,
		    CC_GET_CFEC_DESTINATION_REQ,
		    CC_GET_CFEC_DESTINATION_CONF,
		    CC_GET_CT_DESTINATION_REQ,
		    CC_GET_CT_DESTINATION_CONF,
		
		    CC_CHANGE_QUEUE_ORDER_REQ,
		    CC_CHANGE_QUEUE_ORDER_CONF,
		    CC_CHANGE_QUEUE_ORDER_REJECT_CONF,
		
		    CC_PROCEED_QUEUED_REQ,
		    CC_PROCEED_QUEUED_FORCE_REQ,
		    CC_PROCEED_QUEUED_CONF,
		    CC_PROCEED_QUEUED_REJECT_CONF,
		
		    CC_CANCEL_QUEUED_REQ,
		    CC_CANCEL_QUEUED_CONF,
		    CC_CANCEL_QUEUED_REJECT_CONF,
		
		    /// 24.3.2005 - queue for hook / unhook user
		    CC_QUEUE_HOOK_USER_REQ,
		    CC_QUEUE_UNHOOK_USER_REQ,		///param2 = incall TID
		    CC_QUEUE_INFO_IND,
		
		    CC_BACK_TO_QUEUE_REQ,
		    CC_BACK_TO_QUEUE_CONF,
		
		    CC_MSG_ROUTE_REQ,		//delivers message without activated personal call
		    CC_MSG_ROUTE_CONF,
		
		    CC_NOTIFY_IND,
		
		    CC_ALERT_TONES_IND,
		    CC_QUEUE_TONE_IND,
		    CC_EMERGENCY_MODE_IND,
		
		    CC_CONNECTOR_LOGIN_IND,
		    CC_CONNECTOR_LOGOUT_IND,
		    CC_RESERVE_USER_IND,
		
		    CC_ACD_RESERVE_USER_REQ,
		    CC_ACD_RESERVE_USER_CONF,
		    CC_ACD_RESERVE_USER_REJECT_CONF,
		
		    CC_ACD_CANCEL_RESERVATION_REQ,
		    CC_ACD_CANCEL_RESERVATION_CONF,
		
		    CC_ACD_START_TRYING_REQ,
		    CC_ACD_START_TRYING_CONF,
		    CC_ACD_START_TRYING_REJECT_CONF,
		
		    CC_ACD_STOP_TRYING_REQ,
		    CC_ACD_STOP_TRYING_CONF,
		    CC_ACD_STOP_TRYING_REJECT_CONF,
		    
		    MAX
		};
}

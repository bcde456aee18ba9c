using System;

namespace TracePrintGenerated
{
    /// <summary>
    /// DSS1_E_PORT_CONFIG_FLAGS
    /// </summary>
    [Flags]
    public enum DSS1_E_PORT_CONFIG_FLAGS
    {
        /// <summary>
        /// Invert Layer-1 activation
        /// </summary>
        L1_REVERSE = 0x1,
        /// <summary>
        /// Enable/Disable I.E. Timeout
        /// </summary>
        IE_TIME_OFF = 0x2,
        /// <summary>
        /// Enable/Disable Cause&BChannel Forcing
        /// </summary>
        CHAN_FORCE_SELECT = 0x4,
        /// <summary>
        /// ‘B-Channel Excepclusion’ Check Disable
        /// </summary>
        CHAN_EX_CHECK_OFF = 0x8,
        /// <summary>
        /// DeActivate/Activate L2 On Missing layer1
        /// </summary>
        L2_DEACTIVATE_ON = 0x10,
        /// <summary>
        /// ERROR Signal On Layer2 DeActivation
        /// </summary>
        L2_DEACTIVE_AS_ERROR = 0x20,
        /// <summary>
        /// Force ‘Au-Bit Justified’ L2 Establish
        /// </summary>
        L2_FORCE_ESTABLISH = 0x40,
        /// <summary>
        /// Send 'InBand Tone' As Ringing Signal
        /// </summary>
        IN_BAND_AS_ALERTING = 0x80,
    }

    /// <summary>
    /// ETH_E_LINK_FLAGS
    /// </summary>
    [Flags]
    public enum ETH_E_LINK_FLAGS
    {
        /// <summary>
        /// REJECT_BROADCAST_FRAME
        /// </summary>
        DISABLE_BROADCAST_FRAMES = 0x1,
        /// <summary>
        /// ACCEPT_ANY_MAC
        /// </summary>
        ENABLE_PROMISCUOUS_MODE = 0x2,
        /// <summary>
        /// ACCEPT_MULTICAST_FRAME
        /// </summary>
        ENABLE_MULTICAST_FRAMES = 0x4,
        /// <summary>
        /// MAC Private Loopback
        /// </summary>
        ENABLE_MAC_MII_LOOPBACK = 0x8,
        /// <summary>
        /// MII Interface Loopback
        /// </summary>
        ENABLE_PHY_MII_LOOPBACK = 0x10,
        /// <summary>
        /// Enable/Disable PHY Remote Loopback
        /// </summary>
        ENABLE_PHY_REMOTE_LOOPBACK = 0x20,
        /// <summary>
        /// This is the highest defined bit, and all seven bits together make 0x7F. The bits do not
        /// all point the same way: DISABLE_BROADCAST_FRAMES turns something off when set, while the
        /// ENABLE_ bits turn something on. So 0 does not mean everything is off.
        /// </summary>
        IGNORE_PHY_DEFAULT_SETTINGS = 0x40,
    }

    /// <summary>
    /// ETH_E_LINK_LED_MODE
    /// </summary>
    public enum ETH_E_LINK_LED_MODE
    {
        /// <summary>
        /// Link state
        /// </summary>
        LINK_OK = 0,
        /// <summary>
        /// Tx/Rx activity
        /// </summary>
        RXTX_ACTIVITY = 1,
        /// <summary>
        /// Link state and Tx/Rx activity
        /// </summary>
        LINK_OK_RXTX_ACTIVITY = 2,
        /// <summary>
        /// Link Up in 100Mbps @fdupmode=auto
        /// </summary>
        LINK_100BASE = 3,
        /// <summary>
        /// Link Up in 10Mbps @fdupmode=auto
        /// </summary>
        LINK_10BASE = 4,
        /// <summary>
        /// Link Up in full duplex mode @fdupmode=auto
        /// </summary>
        FULLDUPLEX = 5,
        /// <summary>
        /// Values run from 0 to 5 with no gaps, so MAX equals the number of real members.
        /// Enum.GetValues still returns MAX, so a loop over all members must skip it.
        /// </summary>
        MAX = 6,
    }

    /// <summary>
    /// ETH_E_LINK_MODE
    /// </summary>
    public enum ETH_E_LINK_MODE
    {
        /// <summary>
        /// Zero is HALF_DUPLEX, so a mode left at its default reads as half duplex.
        /// </summary>
        HALF_DUPLEX = 0,
        DUPLEX = 1,
        MAX = 2,
    }

    /// <summary>
    /// ETH_E_LINK_SPEED
    /// </summary>
    public enum ETH_E_LINK_SPEED
    {
        /// <summary>
        /// 10Base-T
        /// </summary>
        _10Mbps = 0,
        /// <summary>
        /// 100Base-T
        /// </summary>
        _100Mbps = 1,
        /// <summary>
        /// 1000Base-T
        /// </summary>
        _1Gbps = 2,
        /// <summary>
        /// Members start with an underscore because a C# name cannot start with a digit, so
        /// ToString gives _10Mbps. MAX is 3, the count of speeds, and is not a speed itself.
        /// </summary>
        MAX = 3,
    }

    /// <summary>
    /// ETH_E_RESULT
    /// </summary>
    public enum ETH_E_RESULT
    {
        OK = 0,
        ABORT = 1,
        OVERFLOW = 2,
        INVALID_SIZE = 3,
        /// <summary>
        /// MAX is the count of results 0 to 3, not a result itself.
        /// </summary>
        MAX = 4,
    }

    /// <summary>
    /// E_ASN1_TAG_CLASS
    /// </summary>
    public enum E_ASN1_TAG_CLASS
    {
        /// <summary>
        /// Indentifier octet value 0x00XXXX
        /// </summary>
        UNIVERSAL = 0,
        /// <summary>
        /// Indentifier octet value  0x01XXXX
        /// </summary>
        APPLICATION = 64,
        /// <summary>
        /// Indentifier octet value  0x10XXXX
        /// </summary>
        CONTEXT = 128,
        /// <summary>
        /// Indentifier octet value  0x11XXXX
        /// </summary>
        PRIVATE = 192,
        /// <summary>
        /// The class is held in the top two bits of an ASN.1 identifier octet, so masking an octet
        /// with 0xC0 gives the class. For 0xA1 that is 0x80, which is CONTEXT. MAX is PRIVATE + 1,
        /// not a count of members, and no masked octet can equal it.
        /// </summary>
        MAX = 193,
    }

    /// <summary>
    /// E_COFF_ERR
    /// </summary>
    public enum E_COFF_ERR
    {
        /// <summary>
        /// No error
        /// </summary>
        OK = 0,
        /// <summary>
        /// Unable to open file for reading
        /// </summary>
        OPEN_FILE = 1,
        /// <summary>
        /// File object has been closed
        /// </summary>
        FILE_CLOSED = 2,
        /// <summary>
        /// Failed to gotoxy in file
        /// </summary>
        FILE_SEEK = 3,
        /// <summary>
        /// Failed to read COFF header
        /// </summary>
        FILE_READ_HEADER = 4,
        /// <summary>
        /// Failed to read Optional COFF header
        /// </summary>
        FILE_READ_HEADER_OPTIONAL = 5,
        /// <summary>
        /// Failed to read Section Header
        /// </summary>
        FILE_READ_SECTION_HEADER = 6,
        /// <summary>
        /// Failed to read Section data
        /// </summary>
        FILE_READ_SECTION_DATA = 7,
        /// <summary>
        /// Failed to read string table
        /// </summary>
        FILE_READ_STRING_TABLE = 8,
        /// <summary>
        /// Requested Section id does not belong to file
        /// </summary>
        INVALID_SECTION_ID = 9,
        /// <summary>
        /// Failed to read Optional COFF header Magic
        /// </summary>
        OPTIONAL_HEADER_MAGIC = 10,
        /// <summary>
        /// No file name reference
        /// </summary>
        PROCESSING = 11,
        /// <summary>
        /// Target processor ID is not supported
        /// </summary>
        TARGET_ID = 12,
        /// <summary>
        /// MAX is the count of codes 0 to 12.
        /// </summary>
        MAX = 13,
    }

    /// <summary>
    /// E_COLL_FEATURE_GET_MODE
    /// </summary>
    public enum E_COLL_FEATURE_GET_MODE
    {
        STRICT = 0,
        FORWARD = 1,
        BACKWARD = 2,
        MAX = 3,
    }

    /// <summary>
    /// E_COLL_FEATURE_NOTIFY_MODE
    /// </summary>
    public enum E_COLL_FEATURE_NOTIFY_MODE
    {
        /// <summary>
        /// Disable notify
        /// </summary>
        DISABLE = 0,
        /// <summary>
        /// Enable notify
        /// </summary>
        ENABLE = 1,
        MAX = 2,
    }

    /// <summary>
    /// E_COLL_FEATURE_RESULT
    /// </summary>
    public enum E_COLL_FEATURE_RESULT
    {
        OK = 0,
        NOT_IMPLEMENTED = 1,
        TOO_MUCH_NESTED_ITERS = 2,
        NO_SUCH_FEATURE = 3,
        NO_SUCH_KEY = 4,
        NO_SUCH_VALUE = 5,
        INVALID_KEY = 6,
        INVALID_VALUE = 7,
        MAX = 8,
    }

    /// <summary>
    /// E_COLL_FEATURE_STATE
    /// </summary>
    public enum E_COLL_FEATURE_STATE
    {
        INIT = 0,
        DESTROY = 1,
        MAX = 2,
    }

    /// <summary>
    /// E_COLL_NOTIFY_METHOD
    /// </summary>
    public enum E_COLL_NOTIFY_METHOD
    {
        UNION = 0,
        INTERSECTION = 1,
        MAX = 2,
    }

    /// <summary>
    /// E_DHCP_OPTION_TAG
    /// </summary>
    public enum E_DHCP_OPTION_TAG
    {
        /// <summary>
        /// Each value is the DHCP option code as carried on the wire, so these numbers must not
        /// change. The gaps are codes with no member here, and such a code prints as digits.
        /// </summary>
        PAD = 0,
        SUBNET_MASK = 1,
        ROUTER = 3,
        DNS_SERVER = 6,
        /// <summary>
        /// IP – requested IP
        /// </summary>
        REQ_IP_ADDR = 50,
        LEASE_TIME = 51,
        MESSAGE_TYPE = 53,
        SERVER_ID = 54,
        VENDOR_CLASS = 60,
        CLIENT_ID = 61,
        TFTP_SERVER = 66,
        /// <summary>
        /// 255 is the largest value a one-octet option tag can hold.
        /// </summary>
        END = 255,
        /// <summary>
        /// MAX is one past any one-octet tag, not a count of members.
        /// </summary>
        MAX = 256,
    }

    /// <summary>
    /// E_DNS_STATUS
    /// </summary>
    public enum E_DNS_STATUS
    {
        /// <summary>
        /// No error condition
        /// </summary>
        OK = 0,
        /// <summary>
        /// Format error - The name server was unable to interpret the query.
        /// </summary>
        FORMAT_ERROR = 1,
        /// <summary>
        /// Server failure - The name server was unable to process this query due to a problem with the name server.
        /// </summary>
        SERVER_FAILURE = 2,
        /// <summary>
        /// Name Error - Meaningful only for responses from an authoritative name server, this code signifies
        /// </summary>
        NAME_ERROR = 3,
        /// <summary>
        /// Not Implemented - The name server does not support the requested kind of query.
        /// </summary>
        NOT_IMPLEMENTED = 4,
        /// <summary>
        /// Refused - The name server refuses to perform the specified operation for policy reasons.
        /// </summary>
        REFUSED = 5,
        /// <summary>
        /// Values 0 to 5 are the DNS header response codes. That header field is four bits wide, so
        /// 16 and above can never come from a reply. These three are local outcomes kept clear of
        /// every code a server can send.
        /// </summary>
        NO_NAME_SERVER = 16,
        NO_RESPONSE = 17,
        NO_SUCH_NAME = 18,
        /// <summary>
        /// MAX is one past NO_SUCH_NAME, not a count, since only nine members are named. A code
        /// from 6 to 15 cast to this type has no name, and ToString prints its digits.
        /// </summary>
        MAX = 19,
    }

    /// <summary>
    /// E_LDAP_ATTR_NAME_TELNR
    /// </summary>
    public enum E_LDAP_ATTR_NAME_TELNR
    {
        /// <summary>
        /// These names are spelled as LDAP attribute names, and ToString returns a member's name
        /// unchanged. Renaming a member changes the string it yields.
        /// </summary>
        telephoneNumber = 0,
        mobile = 1,
        homePhone = 2,
        facsimileTelephoneNumber = 3,
        ipPhone = 4,
        MAX = 5,
    }

    /// <summary>
    /// E_LDAP_AUTH_METHOD
    /// </summary>
    public enum E_LDAP_AUTH_METHOD
    {
        SIMPLE = 0,
        KERBEROSv5 = 1,
        NTLMv2 = 2,
        MAX = 3,
    }

    /// <summary>
    /// E_LDAP_SERVER_FLAGS
    /// </summary>
    [Flags]
    public enum E_LDAP_SERVER_FLAGS
    {
        /// <summary>
        /// This is the only named bit, so a value with any other bit set has no name. ToString then
        /// falls back to digits: 0x3 prints as 3.
        /// </summary>
        NORMALIZED_USERNAME = 0x1,
    }

    /// <summary>
    /// LDAPResult code is undefined in the LDAP standard.
    /// </summary>
    public enum E_LDAP_SVR_RESULT
    {
        /// <summary>
        /// Zero is UNKNOWN, so a result that was never assigned reads as UNKNOWN rather than
        /// SUCCESS.
        /// </summary>
        UNKNOWN = 0,
        /// <summary>
        /// LDAPResult code that Indicates a successful completion of LDAP operation
        /// </summary>
        SUCCESS = 1,
        /// <summary>
        /// LDAPResult error code that Indicates a reason of error logon to LDAP server
        /// </summary>
        ERROR = 2,
        MAX = 3,
    }

    /// <summary>
    /// E_MIME_READER_LINE_STATE
    /// </summary>
    public enum E_MIME_READER_LINE_STATE
    {
        EMPTY = 0,
        EMPTY_CR = 1,
        CR = 2,
        DOT = 3,
        DOT_CR = 4,
        NON_EMPTY = 5,
        MAX = 6,
    }

    /// <summary>
    /// E_MIME_READER_STATE
    /// </summary>
    public enum E_MIME_READER_STATE
    {
        /// <summary>
        /// Read pointer is out of sync
        /// </summary>
        UNSYNC = 0,
        /// <summary>
        /// Processing request-line or status-line
        /// </summary>
        HEADER_NAME = 1,
        /// <summary>
        /// Processing header
        /// </summary>
        HEADER_COLON = 2,
        /// <summary>
        /// Processing header value
        /// </summary>
        HEADER_VALUE = 3,
        /// <summary>
        /// Waiting for end-of-header CRLF
        /// </summary>
        HEADER = 4,
        /// <summary>
        /// Pocessing folded header
        /// </summary>
        HEADER_FOLDING = 5,
        /// <summary>
        /// Processing content text
        /// </summary>
        CONTENT_TEXT = 6,
        /// <summary>
        /// Processing content binary
        /// </summary>
        CONTENT_BIN = 7,
        /// <summary>
        /// Processing is stopped on message end (EOF reached)
        /// </summary>
        EOF = 8,
        /// <summary>
        /// Zero is UNSYNC, so a reader state left at its default reads as out of sync. MAX is the
        /// count of states 0 to 8.
        /// </summary>
        MAX = 9,
    }

    /// <summary>
    /// E_MIME_STATUS
    /// </summary>
    public enum E_MIME_STATUS
    {
        OK = 0,
        VOID = 1,
        BUFFER_OVERRUN = 2,
        NO_HEADER_NAME = 3,
        NO_COLON = 4,
        CR_WITHOUT_LF = 5,
        UNEXPECTED_EOL = 6,
        NO_CONTENT_LENGTH = 7,
        UNCLOSED_BRACKET = 8,
        APE_WITHOUT_DOMAIN = 9,
        NO_MEDIA_TYPE = 10,
        NO_MEDIA_SUBTYPE = 11,
        MISSING_ATTR_NAME = 12,
        MISSING_ATTR_EQ_SIGN = 13,
        MISSING_ATTR_VALUE_DQ = 14,
        UNCLOSED_ATTR_VALUE = 15,
        INVALID_ATTR_SEPARATOR = 16,
        UNSUPPORTED_ENCODING = 17,
        UNSUPPORTED_CHARSET = 18,
        DECODER_ERROR = 19,
        MAX = 20,
    }

    /// <summary>
    /// E_MIME_SUBTYPE
    /// </summary>
    public enum E_MIME_SUBTYPE
    {
        MULTIPART_BASE = 0,
        ALTERNATIVE = 1,
        TEXT_BASE = 2,
        PLAIN = 3,
        MAX = 4,
    }

    /// <summary>
    /// E_MIME_TRANSFER_ENCODING
    /// </summary>
    public enum E_MIME_TRANSFER_ENCODING
    {
        /// <summary>
        /// The ENCODING_ prefix is there because a C# identifier cannot start with a digit.
        /// ToString therefore gives ENCODING_7BIT, not the header token 7bit.
        /// </summary>
        ENCODING_7BIT = 0,
        ENCODING_8BIT = 1,
        ENCODING_QUOTED_PRINTABLE = 2,
        ENCODING_BASE64 = 3,
        ENCODING_BINARY = 4,
        MAX = 5,
    }

    /// <summary>
    /// E_MIME_TYPE
    /// </summary>
    public enum E_MIME_TYPE
    {
        MULTIPART = 0,
        TEXT = 1,
        MAX = 2,
    }

    /// <summary>
    /// E_NET_ROUTE_PROTOCOL
    /// </summary>
    public enum E_NET_ROUTE_PROTOCOL
    {
        /// <summary>
        /// The order follows the MIB-II ipRouteProto list but starts at zero, so a MIB value is
        /// this value plus one. For example, rip is 8 in the MIB and 7 here.
        /// </summary>
        OTHER = 0,
        LOCAL = 1,
        NETMGMT = 2,
        ICMP = 3,
        EGP = 4,
        GGP = 5,
        HELLO = 6,
        RIP = 7,
        IS_IS = 8,
        ES_IS = 9,
        CISCO_IGRP = 10,
        BBN_SPF_IGP = 11,
        OSPF = 12,
        BGP = 13,
        MAX = 14,
    }

    /// <summary>
    /// E_NET_ROUTE_STATUS
    /// </summary>
    public enum E_NET_ROUTE_STATUS
    {
        OK = 0,
        ERROR = 1,
        DEGRADED = 2,
        UNKNOWN = 3,
        PRED_FAIL = 4,
        STARTING = 5,
        STOPPING = 6,
        SERVICE = 7,
        MAX = 8,
    }

    /// <summary>
    /// E_NET_ROUTE_TYPE
    /// </summary>
    public enum E_NET_ROUTE_TYPE
    {
        /// <summary>
        /// Like the route protocol, this follows MIB-II ipRouteType shifted down by one: direct is
        /// 3 in the MIB and 2 here.
        /// </summary>
        OTHER = 0,
        INVALID = 1,
        DIRECT = 2,
        INDIRECT = 3,
        MAX = 4,
    }

    /// <summary>
    /// E_TFTP_STATUS
    /// </summary>
    public enum E_TFTP_STATUS
    {
        OK = 0,
        NOT_FOUND = 1,
        MAX = 2,
    }

    /// <summary>
    /// FS_B_FAT_FORMAT_FLAGS
    /// </summary>
    [Flags]
    public enum FS_B_FAT_FORMAT_FLAGS
    {
        FORSE_FAT32 = 0x1,
    }

    /// <summary>
    /// FS_B_FILE_DESC_FLAGS
    /// </summary>
    [Flags]
    public enum FS_B_FILE_DESC_FLAGS
    {
        /// <summary>
        /// No member is zero, so an empty set has no name and ToString prints it as 0.
        /// </summary>
        FORMAT_PATH = 0x1,
        REFERENCE_ETERNAL = 0x2,
        EVIDENCE_CREATED = 0x4,
        CREATE = 0x8,
    }

    /// <summary>
    /// FS_B_FILE_FLAG
    /// </summary>
    [Flags]
    public enum FS_B_FILE_FLAG
    {
        STRUCTURE = 0x1,
        /// <summary>
        /// The same idea sits on different bits in different enums. REF_ETERNAL is 0x4 here, but
        /// REFERENCE_ETERNAL in FS_B_FILE_DESC_FLAGS is 0x2. A cast between the two keeps the bits,
        /// not the meaning, so 0x2 from the descriptor flags reads here as ETERNAL.
        /// </summary>
        ETERNAL = 0x2,
        REF_ETERNAL = 0x4,
        SEGMENTED = 0x8,
        HANDLED = 0x10,
    }

    /// <summary>
    /// FS_B_FILE_FLAGS
    /// </summary>
    [Flags]
    public enum FS_B_FILE_FLAGS
    {
        ONE_SHOT = 0x1,
        WRITE_THROUGH = 0x2,
        DB_EVIDENCE = 0x4,
    }

    /// <summary>
    /// FS_B_FILE_STATS
    /// </summary>
    [Flags]
    public enum FS_B_FILE_STATS
    {
        DELETE = 0x1,
        LOG = 0x2,
        SHIFT = 0x4,
    }

    /// <summary>
    /// FS_B_LOG_STORAGE_FLAG
    /// </summary>
    [Flags]
    public enum FS_B_LOG_STORAGE_FLAG
    {
        KEEP_DELETED_FILES = 0x1,
        DELETE_EMPTY_DIRS = 0x2,
        SAVE_FILE_EVIDENCE = 0x4,
    }

    /// <summary>
    /// FS_B_MEDIUM_SETUP_FLAGS
    /// </summary>
    [Flags]
    public enum FS_B_MEDIUM_SETUP_FLAGS
    {
        WRITE_VERIFY = 0x1,
    }

    /// <summary>
    /// FS_B_QUOTA_FLAG
    /// </summary>
    [Flags]
    public enum FS_B_QUOTA_FLAG
    {
        DELETE_OLDEST = 0x1,
    }

    /// <summary>
    /// Storage Flags
    /// </summary>
    [Flags]
    public enum FS_B_STORAGE_FLAGS
    {
        /// <summary>
        /// BACKUP
        /// </summary>
        SPARE = 0x1,
    }

    /// <summary>
    /// FS_B_STORAGE_ITEM_ATTRIBUTES
    /// </summary>
    [Flags]
    public enum FS_B_STORAGE_ITEM_ATTRIBUTES
    {
        READONLY = 0x1,
        HIDDEN = 0x2,
        SYSTEM = 0x4,
        TEMPORARY = 0x8,
        SYMLINK = 0x10,
    }

    /// <summary>
    /// FS_B_STORAGE_MAP_FLAG
    /// </summary>
    [Flags]
    public enum FS_B_STORAGE_MAP_FLAG
    {
        RDONLY = 0x1,
        SHIFT_FILES = 0x2,
    }

    /// <summary>
    /// FS_B_STORAGE_NOTIFY_FLAGS
    /// </summary>
    [Flags]
    public enum FS_B_STORAGE_NOTIFY_FLAGS
    {
        RECURSIVE = 0x1,
        FULL_PATH = 0x2,
    }

    /// <summary>
    /// FS_B_STORAGE_PROPS_FLAGS
    /// </summary>
    [Flags]
    public enum FS_B_STORAGE_PROPS_FLAGS
    {
        READ_ONLY = 0x1,
        FORMAT_ONLY = 0x2,
    }

    /// <summary>
    /// Db trace
    /// </summary>
    public enum FS_E_DB_INVOKE_CMD
    {
        SUBSCRIBE_RECORD_TO_STRING = 0,
        SUBSCRIBE_DELETE_FILE = 1,
        /// <summary>
        /// PARAM: File name / cluster of dentry / length of file
        /// </summary>
        CREATE_FILE = 2,
        /// <summary>
        /// PARAM: File name / cluster of dentry/ length of file
        /// </summary>
        ATTACH_FILE = 3,
        DETACH_FILE = 4,
        MAX = 5,
    }

    /// <summary>
    /// FS_E_FAT_TRACE_EVENT
    /// </summary>
    public enum FS_E_FAT_TRACE_EVENT
    {
        ALLOC_CLUSTER = 0,
        FREE_CLUSTER = 1,
        CHAIN_CLUSTER = 2,
        ALLOC_DENTRY = 3,
        FREE_DENTRY = 4,
        EDIT_DENTRY = 5,
        MAX = 6,
    }

    /// <summary>
    /// Create Disposition values
    /// </summary>
    public enum FS_E_FILE_DISPOSITION
    {
        /// <summary>
        /// Zero is CREATE_ALWAYS, so a disposition left at its default reads as CREATE_ALWAYS
        /// rather than as one of the open modes.
        /// </summary>
        CREATE_ALWAYS = 0,
        CREATE_NEW = 1,
        OPEN_ALWAYS = 2,
        OPEN_EXISTING = 3,
        TRUNCATE_EXISTING = 4,
        MAX = 5,
    }

    /// <summary>
    /// FS_E_LOG_STORAGE_SERVICE
    /// </summary>
    public enum FS_E_LOG_STORAGE_SERVICE
    {
        TEMPORARY = 0,
        FIRMWARE = 1,
        LOCALES = 2,
        PROGRESS = 3,
        VOICEMAIL = 4,
        VOICEREC = 5,
        TFTP = 6,
        LICENCE = 7,
        LOG = 8,
        TRACE = 9,
        DB_BACKUP = 10,
        MAX = 11,
    }

    /// <summary>
    /// FS_E_LOG_STORAGE_STRATEGY
    /// </summary>
    public enum FS_E_LOG_STORAGE_STRATEGY
    {
        /// <summary>
        /// Linear filling
        /// </summary>
        LINEAR = 0,
        /// <summary>
        /// Only one strategy exists, so MAX is 1. Any value other than 0 names no strategy.
        /// </summary>
        MAX = 1,
    }

    /// <summary>
    /// FS_E_PHY_STORAGE_STATUS
    /// </summary>
    public enum FS_E_PHY_STORAGE_STATUS
    {
        /// <summary>
        /// On manager execute - medium is physical accessible
        /// </summary>
        DETECTED = 0,
        /// <summary>
        /// Storage error - medium is not physical accessible
        /// </summary>
        ERROR = 1,
        /// <summary>
        /// Physical medium is closed - medium is not usable for IO operations
        /// </summary>
        CLOSE = 2,
        /// <summary>
        /// ONLY Physical medium is open -volumes are not mounted - medium is usable for direct IO operations
        /// </summary>
        OPEN = 3,
        /// <summary>
        /// Physical medium is open, ALL associated volumes in OPEN state (mounted)
        /// </summary>
        FULL = 4,
        MAX = 5,
    }

    /// <summary>
    /// FS_E_RESULT
    /// </summary>
    public enum FS_E_RESULT
    {
        OK = 0,
        /// <summary>
        /// PENDING is nonzero. A check that treats every value other than OK as a failure also
        /// counts an operation still in progress as failed.
        /// </summary>
        PENDING = 1,
        UNKNOWN = 2,
        CANCEL = 3,
        OVERFLOW = 4,
        NO_RESOURCES = 5,
        ALREADY_EXISTS = 6,
        ACCESS_DENIED = 7,
        SHARING_VIOLATION = 8,
        IO_ERROR = 9,
        INVALID_POINTER = 10,
        DIR_NOT_EMPTY = 11,
        INVALID_PATH = 12,
        PATH_NOT_FOUND = 13,
        STORAGE_FULL = 14,
        STORAGE_CLOSED = 15,
        STORAGE_UNSUPPORTED_OP = 16,
        STORAGE_UNAVAILABLE = 17,
        STORAGE_NOT_FOUND = 18,
        STORAGE_MOUNT_ERROR = 19,
        STORAGE_INVALID_FORMAT = 20,
        STORAGE_UNRECOVERABLE_ERROR = 21,
        STORAGE_MEDIUM_DEVICE_ERROR = 22,
        STORAGE_MEDIUM_BAD_UNIT = 23,
        STORAGE_MEDIUM_PARTITION_NOT_FOUND = 24,
        /// <summary>
        /// MAX is the count of results 0 to 24.
        /// </summary>
        MAX = 25,
    }

    /// <summary>
    /// FS_E_STORAGE_ITEM_TYPE
    /// </summary>
    public enum FS_E_STORAGE_ITEM_TYPE
    {
        UNKNOWN = 0,
        FILE = 1,
        DIR = 2,
        VOLUME = 3,
        MAX = 4,
    }

    /// <summary>
    /// FS_E_STORAGE_LOCATION_TYPE
    /// </summary>
    public enum FS_E_STORAGE_LOCATION_TYPE
    {
        /// <summary>
        /// NAND / HDD, resident with reserved name
        /// </summary>
        ONBOARD = 0,
        /// <summary>
        /// CF/SD/USB etc
        /// </summary>
        REMOVABLE = 1,
        /// <summary>
        /// NFS / SMB etc
        /// </summary>
        NETWORK = 2,
        MAX = 3,
    }

    /// <summary>
    /// FS_E_STORAGE_MAP_STATE
    /// </summary>
    public enum FS_E_STORAGE_MAP_STATE
    {
        /// <summary>
        /// Initial state;
        /// Removed or shared resource is not ready
        /// </summary>
        UNREADY = 0,
        /// <summary>
        /// Set bye deleter;
        /// Owner count equals zero;
        /// Map will be deleted
        /// </summary>
        DELETE = 1,
        /// <summary>
        /// Set by unmap manager;
        /// Device was removed from system;
        /// Waiting for all owners unmount volume
        /// </summary>
        REMOVE = 2,
        /// <summary>
        /// Set by Map manager;
        /// Device is recognized in the system;
        /// Storage state is CLOSED or preparing of volume is in progress
        /// </summary>
        INSERT = 3,
        /// <summary>
        /// Set by unmap manager;
        /// Device was changed in the system;
        /// Waiting for all owners unmount volume
        /// </summary>
        REINSERT = 4,
        /// <summary>
        /// Preparation is done
        /// </summary>
        READY = 5,
        MAX = 6,
    }

    /// <summary>
    /// FS_E_STORAGE_MAP_STATUS
    /// </summary>
    public enum FS_E_STORAGE_MAP_STATUS
    {
        /// <summary>
        /// UNREADY is 0 both here and in FS_E_STORAGE_MAP_STATE, but READY is 2 here and 5 there.
        /// Values must be mapped by name between the two, not cast.
        /// </summary>
        UNREADY = 0,
        PREPARING = 1,
        READY = 2,
        INVALID_ACCESS_POINT = 3,
        ACCESS_POINT_CREATE_ERROR = 4,
        ACCESS_POINT_WRITE_ERROR = 5,
        FULL = 6,
        WAIT_EMPTY = 7,
        /// <summary>
        /// Reasons of error
        /// </summary>
        STORAGE_OUT_OF_ORDER = 8,
        STORAGE_FULL = 9,
        /// <summary>
        /// Old style LOG
        /// </summary>
        STORAGE_WAIT_EMPTY = 10,
        MAX = 11,
    }

    /// <summary>
    /// FS_E_STORAGE_NETWORK_TYPE
    /// </summary>
    public enum FS_E_STORAGE_NETWORK_TYPE
    {
        CIFS = 0,
        NFS = 1,
        MAX = 2,
    }

    /// <summary>
    /// FS_E_STORAGE_NOTIFY_ACTION
    /// </summary>
    public enum FS_E_STORAGE_NOTIFY_ACTION
    {
        UNSPECIFIED = 0,
        ADD = 1,
        REMOVE = 2,
        RENAME = 3,
        MODIFY = 4,
        MAX = 5,
    }

    /// <summary>
    /// FS_E_STORAGE_OP
    /// </summary>
    public enum FS_E_STORAGE_OP
    {
        MOUNT = 0,
        UNMOUNT = 1,
        FORMAT = 2,
        GET_USAGE = 3,
        OPEN_FILE = 4,
        SEEK_FILE = 5,
        READ_FILE = 6,
        WRITE_FILE = 7,
        CLOSE_FILE = 8,
        OPEN_DIR = 9,
        GET_DIR_ITEM = 10,
        CLOSE_DIR = 11,
        RENAME = 12,
        SET_INFO = 13,
        GET_INFO = 14,
        DELETE_FILE = 15,
        CREATE_DIR = 16,
        DELETE_DIR = 17,
        DELETE_DIR_TREE = 18,
        GET_DIR_TREE_USAGE = 19,
        ADD_NOTIFY = 20,
        REMOVE_NOTIFY = 21,
        LIST = 22,
        UNZIP = 23,
        SYNC = 24,
        /// <summary>
        /// MAX is 25, the count of operations 0 to 24. A new operation goes before MAX, and MAX
        /// then rises by one so it stays equal to the count.
        /// </summary>
        MAX = 25,
    }

    /// <summary>
    /// FS_E_STORAGE_OP_STATE
    /// </summary>
    public enum FS_E_STORAGE_OP_STATE
    {
        UNREADY = 0,
        WAIT_UNREADY = 1,
        WAIT_READY = 2,
        READY = 3,
        MAX = 4,
    }

    /// <summary>
    /// FS_E_STORAGE_STATE
    /// </summary>
    public enum FS_E_STORAGE_STATE
    {
        /// <summary>
        /// CLOSE is 0 and OPEN is 6 here, while FS_E_PHY_STORAGE_STATUS uses 2 and 3 for the same
        /// names. A cast between the two enums changes the meaning.
        /// </summary>
        CLOSE = 0,
        CLOSE_REQ = 1,
        REOPEN_REQ = 2,
        FORMAT_REQ = 3,
        OPEN_REQ = 4,
        OPEN_AWAITING = 5,
        OPEN = 6,
        MAX = 7,
    }

    /// <summary>
    /// FS_E_TRACE_EVENT
    /// </summary>
    public enum FS_E_TRACE_EVENT
    {
        CREATE = 0,
        DELETE = 1,
        DESTROY = 2,
        PARENT_CHANGED = 3,
        STATE_CHANGED = 4,
        OP_STATE_CHANGED = 5,
        MAX = 6,
    }

    /// <summary>
    /// FS_NV_MEMORY_E_VOLUME_STATE
    /// </summary>
    public enum FS_NV_MEMORY_E_VOLUME_STATE
    {
        IDLE = 0,
        MEM_MOUNT = 1,
        PARTITIONS_PARSE = 2,
        MEM_UNMOUNT = 3,
        READ_VOLUME_HEAD = 4,
        READ_PARTITION_HEAD = 5,
        READ_PAGE = 6,
        WRITE_PAGE = 7,
        ERASE_BLOCK = 8,
        MAX = 9,
    }

    /// <summary>
    /// GSM_E_AUDIO_PARS_ID
    /// </summary>
    public enum GSM_E_AUDIO_PARS_ID
    {
        MC55_V02 = 0,
        MC55_V04 = 1,
        MC55_V06 = 2,
        MC55_V07 = 3,
        MC55_V09 = 4,
        MAX = 5,
    }

    /// <summary>
    /// GSM_E_CALL_TYPE
    /// </summary>
    public enum GSM_E_CALL_TYPE
    {
        VOICE = 0,
        DATA9k6 = 1,
        GPRS = 2,
        MAX = 3,
    }

    /// <summary>
    /// GSM_E_CELL_LOCK_STATE
    /// </summary>
    public enum GSM_E_CELL_LOCK_STATE
    {
        /// <summary>
        /// UNSUPPORTED takes 0, so OFF is 1 here but 0 in GSM_E_CELL_LOCK_TYPE. Casting a lock type
        /// straight to a lock state turns OFF (0) into UNSUPPORTED and PREFERED (1) into OFF.
        /// </summary>
        UNSUPPORTED = 0,
        OFF = 1,
        NO_PREFERED = 2,
        ACTIVE = 3,
        MAX = 4,
    }

    /// <summary>
    /// GSM_E_CELL_LOCK_TYPE
    /// </summary>
    public enum GSM_E_CELL_LOCK_TYPE
    {
        OFF = 0,
        PREFERED = 1,
        STRICT = 2,
        MAX = 3,
    }

    /// <summary>
    /// GSM_E_CLIP_MODE
    /// </summary>
    public enum GSM_E_CLIP_MODE
    {
        BY_SIM = 0,
        BY_CALLING_NUM = 1,
        PRESENTED = 2,
        RESTRICTED = 3,
        MAX = 4,
    }

    /// <summary>
    /// GSM_E_CON_CALL_STATE
    /// </summary>
    public enum GSM_E_CON_CALL_STATE
    {
        /// <summary>
        /// Zero is NULL, so a call state left at its default reads as NULL.
        /// </summary>
        NULL = 0,
        /// <summary>
        /// Call tregtered in stack,Layer-1 no present
        /// </summary>
        OUT_WAIT_CHANNEL = 1,
        /// <summary>
        /// Layer-1 present, activate call request
        /// </summary>
        OUT_SETUP_REQ = 2,
        /// <summary>
        /// Indication OutCall was accepted (destination is ReRining)
        /// </summary>
        OUT_ALERTING = 3,
        /// <summary>
        /// Indication InCall accept
        /// </summary>
        OUT_CONNECT = 4,
        /// <summary>
        /// Call tregtered in stack,Layer-1 no present
        /// </summary>
        IN_WAIT_CHANNEL = 5,
        IN_SETUP = 6,
        IN_OVERLAP = 7,
        IN_PROCEEDING = 8,
        IN_ALERTING = 9,
        IN_CONNECT_WAIT_CHANNEL = 10,
        IN_CONNECT = 11,
        /// <summary>
        /// Get connection info : voice or data
        /// </summary>
        ACTIVE = 12,
        /// <summary>
        /// Call terminated by FAR STATION
        /// </summary>
        DISCONNECT_IND = 13,
        /// <summary>
        /// Call terminated by LOCAL STATION
        /// </summary>
        DISCONNECT_REQ = 14,
        /// <summary>
        /// Internal state
        /// </summary>
        RELEASE_REQ = 15,
        /// <summary>
        /// Internal state
        /// </summary>
        CLEARING = 16,
        /// <summary>
        /// Outgoing call states take 1 to 4, incoming 5 to 11, release 13 to 16, and message states
        /// 17 to 29. Inserting a member inside a block shifts every later number. Numbers already
        /// stored or logged would then read as a different state.
        /// </summary>
        MSG_PRESENT = 17,
        MSG_TXT_READ = 18,
        MSG_PDU_READ = 19,
        MSG_PDU_PART_STORE = 20,
        MSG_PDU_PART_SIM_DELETE = 21,
        MSG_PDU_PART_READY = 22,
        MSG_PDU_PART_DB_DELETE = 23,
        MSG_PDU_HEAD_IND = 24,
        /// <summary>
        /// Incomming short message
        /// </summary>
        MSG_IND = 25,
        /// <summary>
        /// New sending, forming message state
        /// </summary>
        MSG_DELETE = 26,
        /// <summary>
        /// New sending, forming message state
        /// </summary>
        MSG_REQ = 27,
        /// <summary>
        /// Sending process in progress
        /// </summary>
        MSG_SENDING = 28,
        /// <summary>
        /// Sending canceling process
        /// </summary>
        MSG_CANCEL = 29,
        /// <summary>
        /// MAX is the count of states 0 to 29.
        /// </summary>
        MAX = 30,
    }

    /// <summary>
    /// GSM_E_IMEI_WRITE_RESULT
    /// </summary>
    public enum GSM_E_IMEI_WRITE_RESULT
    {
        /// <summary>
        /// IMEI recording did not take place
        /// </summary>
        NO_OPERATION = 0,
        /// <summary>
        /// Writing is in process
        /// </summary>
        PROCEEDING = 1,
        /// <summary>
        /// Success is 2, not 0, so a test against zero does not test for success.
        /// </summary>
        OK = 2,
        ERROR = 3,
        MAX = 4,
    }

    /// <summary>
    /// GSM_E_IMEI_WRITE_STATE
    /// </summary>
    public enum GSM_E_IMEI_WRITE_STATE
    {
        /// <summary>
        /// Feature unsupported by device (MC55 transponder)
        /// </summary>
        NOT_SUPPORTED = 0,
        /// <summary>
        /// IMEI write (store) operation can be started
        /// </summary>
        IDLE = 1,
        /// <summary>
        /// WRITTING is 2 here, while WRITING in GSM_E_PORT_IMEI_STATE is 3. These are separate
        /// numberings.
        /// </summary>
        WRITTING = 2,
        /// <summary>
        /// If device controlled by terminal and IMEI writing was performed successfully, then terminal will restart device
        /// </summary>
        RESTARTING = 3,
        MAX = 4,
    }

    /// <summary>
    /// GSM_E_INTEGRA_MODE
    /// </summary>
    public enum GSM_E_INTEGRA_MODE
    {
        /// <summary>
        /// Recall with unsoliced integration, redial by location
        /// </summary>
        BY_CALLING_NUM = 0,
        /// <summary>
        /// Integration always
        /// </summary>
        ALWAYS = 1,
        /// <summary>
        /// If is CKIP HOT RESPONSE then Recall without unsol integration, else as STRING_MODE
        /// </summary>
        REPLACE_RESTRICTED = 2,
        /// <summary>
        /// For application enable manual handling
        /// </summary>
        NONE = 3,
        MAX = 4,
    }

    /// <summary>
    /// GSM_E_LOCK_LIC_MASK
    /// </summary>
    [Flags]
    public enum GSM_E_LOCK_LIC_MASK
    {
        /// <summary>
        /// Clear Locks lock-up
        /// </summary>
        CLR_LOCKS = 0x1,
        /// <summary>
        /// Network/SIM lock-up management
        /// </summary>
        LOCK_MNG = 0x2,
        /// <summary>
        /// Enable network lock SIM mode
        /// </summary>
        FIRST_SIM = 0x4,
        /// <summary>
        /// Enable network lock NETWORK mode
        /// </summary>
        FIRST_NET = 0x8,
    }

    /// <summary>
    /// GSM_E_LOCK_MODE
    /// </summary>
    public enum GSM_E_LOCK_MODE
    {
        UNUSED = 0,
        FIRST_ENABLE = 1,
        ENABLE = 2,
        DISABLE = 3,
        MAX = 4,
    }

    /// <summary>
    /// GSM_E_NET_STATE
    /// </summary>
    public enum GSM_E_NET_STATE
    {
        /// <summary>
        /// Registered, home network
        /// </summary>
        HOME = 0,
        /// <summary>
        /// Not registered, but MT is currently searching a new oper-ator to register to
        /// </summary>
        AVAILABLE = 1,
        /// <summary>
        /// Registration denied
        /// </summary>
        DENIED = 2,
        /// <summary>
        /// Registration failed
        /// </summary>
        UNKNOWN = 3,
        /// <summary>
        /// Zero is HOME, so a state that was never assigned reads as registered on the home
        /// network, not as UNKNOWN.
        /// </summary>
        MAX = 4,
    }

    /// <summary>
    /// GSM_E_NET_TYPE
    /// </summary>
    public enum GSM_E_NET_TYPE
    {
        /// <summary>
        /// Unknown, no registered
        /// </summary>
        UNKNOWN = 0,
        /// <summary>
        /// No signal found
        /// </summary>
        NONE = 1,
        GSM = 2,
        UMTS = 3,
        MAX = 4,
    }

    /// <summary>
    /// GSM_E_NET_TYPE_SELECTION
    /// </summary>
    public enum GSM_E_NET_TYPE_SELECTION
    {
        ANY = 0,
        GSM_ONLY = 1,
        GSM_PREFERED = 2,
        UMTS_ONLY = 3,
        UMTS_PREFERED = 4,
        MAX = 5,
    }

    /// <summary>
    /// GSM_E_PORT_CONFIG_FLAGS
    /// </summary>
    [Flags]
    public enum GSM_E_PORT_CONFIG_FLAGS
    {
        /// <summary>
        /// Roaming enable
        /// </summary>
        ROAMING_ENABLE = 0x1,
        /// <summary>
        /// Manual mode enable (scan nets on start)
        /// </summary>
        MANUAL_ENABLE = 0x2,
        /// <summary>
        /// Unsplicit net scan (scan networks on IN call)
        /// </summary>
        UNUSED_04 = 0x4,
        /// <summary>
        /// Signal monitoring enable (rating difference)
        /// </summary>
        SQ_MONITORING = 0x8,
        /// <summary>
        /// Signal measure on OUT Call
        /// </summary>
        SQ_MEASURING = 0x10,
        /// <summary>
        /// Integration enable
        /// </summary>
        INTEGRA = 0x20,
        /// <summary>
        /// Disconnect indication All call on network lost
        /// </summary>
        DISC_TONE = 0x40,
        /// <summary>
        /// Because 0x04 and 0x80 are named, ToString can still print a value with those bits by
        /// name. Without those names, 0x84 would print as 132. All the named bits together make
        /// 0x7FF.
        /// </summary>
        UNUSED_80 = 0x80,
        /// <summary>
        /// DISABLE CHANGE CELL ON EMERGENCY CALL
        /// </summary>
        EMERGENCY_NO_INTEGRA = 0x100,
        /// <summary>
        /// Filtering DTMF simbols form device
        /// </summary>
        DTMF_FILTERING = 0x200,
        /// <summary>
        /// Call activity independently call waiting service state
        /// </summary>
        CALL_WAITING = 0x400,
    }

    /// <summary>
    /// GSM_E_PORT_IMEI_STATE
    /// </summary>
    public enum GSM_E_PORT_IMEI_STATE
    {
        /// <summary>
        /// NULL (0) and IDLE (1) are different values. A zero-initialized field reads as NULL, not
        /// IDLE.
        /// </summary>
        NULL = 0,
        IDLE = 1,
        /// <summary>
        /// Pending for signal != 0
        /// </summary>
        PENDING = 2,
        WRITING = 3,
        MAX = 4,
    }

    /// <summary>
    /// GSM_E_PORT_STACK_STATE
    /// </summary>
    public enum GSM_E_PORT_STACK_STATE
    {
        NULL = 0,
        /// <summary>
        /// Communication with GSM devices stoped
        /// </summary>
        STOP = 1,
        /// <summary>
        /// Wait SIM state from device
        /// </summary>
        WAIT_SIM_STATE = 2,
        /// <summary>
        /// Waiting PIN answer
        /// </summary>
        PUT_PIN = 3,
        /// <summary>
        /// Waiting PUK answer
        /// </summary>
        PUT_PUK = 4,
        /// <summary>
        /// Logout from network (registration on HOME network)
        /// </summary>
        LOGOUT = 5,
        /// <summary>
        /// Searching net to registration
        /// </summary>
        SCAN_NETS = 6,
        /// <summary>
        /// Get login confirmation result
        /// </summary>
        IN_LOGIN = 7,
        /// <summary>
        /// Net search error
        /// </summary>
        IN_LOGIN_NOT_FOUND = 8,
        /// <summary>
        /// Registration denied from network
        /// </summary>
        IN_LOGIN_DENIED = 9,
        LOGIN = 10,
        /// <summary>
        /// Login successfull, but no signal level
        /// </summary>
        LOGIN_WAIT_SIGNAL = 11,
        /// <summary>
        /// Login successfull, but low level of signal
        /// </summary>
        LOGIN_POOR_SIGNAL = 12,
        IN_LOGOUT = 13,
        ERROR = 14,
        /// <summary>
        /// Set specific engine atcmd config
        /// </summary>
        ENGINE_SPEC_CFG = 15,
        /// <summary>
        /// Atcmd config setup request
        /// </summary>
        PUT_CFG_ATCMD = 16,
        /// <summary>
        /// Audio parameters load request
        /// </summary>
        PUT_AUDIO_PARS = 17,
        /// <summary>
        /// Language config request
        /// </summary>
        WRITE_LOCKS = 18,
        /// <summary>
        /// MAX is the count of stack states 0 to 18.
        /// </summary>
        MAX = 19,
    }

    /// <summary>
    /// GSM_E_PORT_USSD_STATE
    /// </summary>
    public enum GSM_E_PORT_USSD_STATE
    {
        /// <summary>
        /// As with the IMEI state, zero is NULL, and IDLE is a separate value, 1.
        /// </summary>
        NULL = 0,
        IDLE = 1,
        /// <summary>
        /// Call for USSD processing answered
        /// </summary>
        WAIT_CALL = 2,
        /// <summary>
        /// Waiting for USSD completation
        /// </summary>
        WAIT_CONF = 3,
        /// <summary>
        /// Wait CLCC answer, etc
        /// </summary>
        PENDING = 4,
        /// <summary>
        /// Invoke ATH
        /// </summary>
        CANCELING = 5,
        MAX = 6,
    }

    /// <summary>
    /// GSM_E_RESULT
    /// </summary>
    public enum GSM_E_RESULT
    {
        OK = 0,
        INVALID_STATE = 1,
        INVALID_PARAM = 2,
        INVALID_PWD = 3,
        ATCMD_END = 4,
        ATCMD_PART = 5,
        ATCMD_TOO_MUCH_CMDS = 6,
        NET_LOGIN_LOGGED = 7,
        NET_LOGIN_DENIED = 8,
        NET_LOGIN_NOT_FOUND = 9,
        SMS_UNREADED = 10,
        SMS_READED = 11,
        SMS_QUEUE_FULL = 12,
        SMS_IN_CALL = 13,
        SMS_NO_TXT = 14,
        SMS_CANCELED = 15,
        SMS_INVALID_FMT = 16,
        SMS_INVALID_DEST = 17,
        LOCK_SIM_FULL = 18,
        LOCK_NET_FULL = 19,
        USSD_TOO_MUCH_CMDS = 20,
        USSD_CANCELED = 21,
        USSD_IN_CALL = 22,
        /// <summary>
        /// MAX is the count of results 0 to 22.
        /// </summary>
        MAX = 23,
    }

    /// <summary>
    /// GSM_E_SIM_STATE
    /// </summary>
    public enum GSM_E_SIM_STATE
    {
        NO_PRESENT = 0,
        INVALID_STATE = 1,
        PIN = 2,
        PUK = 3,
        READY = 4,
        ERROR = 5,
        MAX = 6,
    }

    /// <summary>
    /// GSM_E_SMS_MODE
    /// </summary>
    public enum GSM_E_SMS_MODE
    {
        TXT = 0,
        PDU = 1,
        MAX = 2,
    }

    /// <summary>
    /// GSM_E_USSD_CMD_STATE
    /// </summary>
    public enum GSM_E_USSD_CMD_STATE
    {
        IDLE = 0,
        QUEUED = 1,
        PROCEEDING = 2,
        CANCELING = 3,
        WAIT_CALL_END = 4,
        CANCELED = 5,
        INVALID_STATE = 6,
        /// <summary>
        /// OK is 7, the last real member, and IDLE is zero. A zero-initialized command state reads
        /// as IDLE, not OK.
        /// </summary>
        OK = 7,
        MAX = 8,
    }

    /// <summary>
    /// GSM_E_USSD_REF_TYPE
    /// </summary>
    public enum GSM_E_USSD_REF_TYPE
    {
        CREDIT_ASK = 0,
        DB = 1,
        MAX = 2,
    }

    /// <summary>
    /// HTTP_B_MSG_BUILDER_DESC_FLAGS
    /// </summary>
    [Flags]
    public enum HTTP_B_MSG_BUILDER_DESC_FLAGS
    {
        /// <summary>
        /// With no zero member, a value with no flags set prints as 0. Both flags together make
        /// 0x3.
        /// </summary>
        STRUCT = 0x1,
        RETRANSMIT = 0x2,
    }

    public enum HTTP_E_AUTH_TYPE
    {
        BASIC = 0,
        DIGEST = 1,
        NTLM = 2,
        MAX = 3,
    }

    /// <summary>
    /// Http container element Id
    /// </summary>
    public enum HTTP_E_CONTAINER
    {
        PROTOCOL = 0,
        METHOD = 1,
        HEADER_FIELD = 2,
        STATUS = 3,
        MIME_TYPE = 4,
        URI_SCHEME = 5,
        MAX = 6,
    }

    public enum HTTP_E_HEADER_FIELD
    {
        ACCEPT = 0,
        ACCEPT_CHARSET = 1,
        ACCEPT_ENCODING = 2,
        ACCEPT_LANGUAGE = 3,
        ACCEPT_RANGES = 4,
        AGE = 5,
        ALLOW = 6,
        AUTHORIZATION = 7,
        CACHE_CONTROL = 8,
        CONNECTION = 9,
        CONTENT_ENCODING = 10,
        CONTENT_LANGUAGE = 11,
        CONTENT_LENGTH = 12,
        CONTENT_LOCATION = 13,
        CONTENT_MD5 = 14,
        CONTENT_RANGE = 15,
        CONTENT_TYPE = 16,
        CONTENT_DISPOSITION = 17,
        DATE = 18,
        ETAG = 19,
        EXPECT = 20,
        EXPIRES = 21,
        FROM = 22,
        HOST = 23,
        IF_MATCH = 24,
        IF_MODIFIED_SINCE = 25,
        IF_NONE_MATCH = 26,
        IF_RANGE = 27,
        IF_UNMODIFIED_SINCE = 28,
        LAST_MODIFIED = 29,
        LOCATION = 30,
        MAX_FORWARDS = 31,
        PRAGMA = 32,
        PROXY_AUTHENTICATE = 33,
        PROXY_AUTHORIZATION = 34,
        RANGE = 35,
        REFERER = 36,
        RETRY_AFTER = 37,
        SERVER = 38,
        TE = 39,
        TRAILER = 40,
        TRANSFER_ENCODING = 41,
        UPGRADE = 42,
        USER_AGENT = 43,
        VARY = 44,
        VIA = 45,
        WARNING = 46,
        WWW_AUTHENTICATE = 47,
        /// <summary>
        /// Values run from 0 to 47 with no gaps, so MAX (48) is the number of header fields. A
        /// header name that is not listed has no member.
        /// </summary>
        MAX = 48,
    }

    /// <summary>
    /// These numbers are local indexes. On the wire an HTTP method is sent as its text token, not
    /// as a number.
    /// </summary>
    public enum HTTP_E_METHOD
    {
        OPTIONS = 0,
        GET = 1,
        HEAD = 2,
        POST = 3,
        PUT = 4,
        DELETE = 5,
        TRACE = 6,
        CONNECT = 7,
        PATCH = 8,
        MAX = 9,
    }

    /// <summary>
    /// UNKNOWN is zero, so a type that was never set reads as UNKNOWN. MAX (48) counts every
    /// member, including UNKNOWN.
    /// </summary>
    public enum HTTP_E_MIME_TYPE
    {
        UNKNOWN = 0,
        TEXT_PLAIN = 1,
        TEXT_HTML = 2,
        TEXT_XML = 3,
        MULTIPART_FORM_DATA = 4,
        AUDIO_MP3 = 5,
        AUDIO_MPEG = 6,
        AUDIO_MPEGURL = 7,
        AUDIO_AAC = 8,
        AUDIO_AACP = 9,
        AUDIO_FLAC = 10,
        AUDIO_3GPP = 11,
        AUDIO_3GPP2 = 12,
        AUDIO_MP4 = 13,
        AUDIO_OGG = 14,
        AUDIO_WEBM = 15,
        AUDIO_AIFF = 16,
        AUDIO_AMR = 17,
        AUDIO_X_MP3 = 18,
        AUDIO_X_MPEG = 19,
        AUDIO_X_MPEGURL = 20,
        AUDIO_X_AAC = 21,
        AUDIO_X_FLAC = 22,
        AUDIO_X_MATROSKA = 23,
        AUDIO_X_AC3 = 24,
        AUDIO_X_EAC3 = 25,
        AUDIO_X_OMA = 26,
        AUDIO_X_SCPLS = 27,
        AUDIO_X_DCA = 28,
        AUDIO_X_WAV = 29,
        AUDIO_X_MS_WMA = 30,
        AUDIO_X_MS_WMV = 31,
        VIDEO_X_MS_ASF = 32,
        VIDEO_X_MS_WVX = 33,
        VIDEO_X_MS_WM = 34,
        VIDEO_X_MS_WMX = 35,
        APPLICATION_OCTET_STREAM = 36,
        APPLICATION_JSON = 37,
        APPLICATION_SDP = 38,
        APPLICATION_SIMPLE_MESSAGE_SUMMARY = 39,
        APPLICATION_DIALOG_INFO_XML = 40,
        APPLICATION_DTMF = 41,
        APPLICATION_DTMF_RELAY = 42,
        APPLICATION_BROADSOFT = 43,
        APPLICATION_PLS_XML = 44,
        APPLICATION_FORCE_DOWNLOAD = 45,
        APPLICATION_OGG = 46,
        APPLICATION_MP4 = 47,
        /// <summary>
        /// MAX is the count of members 0 to 47.
        /// </summary>
        MAX = 48,
    }

    public enum HTTP_E_MSG_TYPE
    {
        REQUEST = 0,
        RESPONSE = 1,
        MAX = 2,
    }

    /// <summary>
    /// HTTP_E_PARSER_RESULT
    /// </summary>
    public enum HTTP_E_PARSER_RESULT
    {
        /// <summary>
        /// Only OK is zero. AWAITING_COMPLETATION and INCOMPLETE_MSG are nonzero as well, so a test
        /// for any nonzero result groups them with the hard errors.
        /// </summary>
        OK = 0,
        AWAITING_COMPLETATION = 1,
        INCOMPLETE_MSG = 2,
        INVALID_MSG = 3,
        INVALID_MSG_LENGTH = 4,
        INVALID_HEADER = 5,
        INVALID_HEADER_VERSION = 6,
        INVALID_HEADER_FIELD = 7,
        INVALID_HEADER_FIELD_VALUE = 8,
        INVALID_DIGIT = 9,
        INVALID_CONTENT_LENGTH = 10,
        INVALID_CHUNK_SIZE = 11,
        UNEXPECTED_CHAR = 12,
        UNKNOWN_PROTOCOL = 13,
        UNKNOWN_METHOD = 14,
        UNKNOWN_STATUS_CODE = 15,
        UNKNOWN_AUTH_TYPE = 16,
        DIGIT_OUT_OF_RANGE = 17,
        MISSING_WHITE_SPACE = 18,
        EMPTY_DIGIT = 19,
        MAX = 20,
    }

    /// <summary>
    /// SIP, RTSP and ICECAST messages share HTTP's start-line and header layout.
    /// </summary>
    public enum HTTP_E_PROTOCOL
    {
        HTTP = 0,
        SIP = 1,
        RTSP = 2,
        ICECAST = 3,
        MAX = 4,
    }
}

using System;

namespace TracePrintGenerated
{
    /// <summary>
    /// XML communication interface general error return type
    /// </summary>
    public enum NNB_E_XML_STATUS
    {
        /// <summary>
        /// No error, call was successful
        /// </summary>
        OK,
        /// <summary>
        /// Called API function is not implemented
        /// </summary>
        NOT_IMPLEMENTED,
        /// <summary>
        /// Called API function cannot be called in current context
        /// </summary>
        NOT_ALLOWED_HERE,
        /// <summary>
        /// XmlStream is already bounded
        /// </summary>
        ALREADY_BOUND,
        /// <summary>
        /// Another subscription process is already in progress
        /// </summary>
        ALREADY_IN_PROGRESS,
        NEIGHBOUR_IS_UNREADY,
        /// <summary>
        /// Bind or Unbind was called before XmlStream was bounded
        /// </summary>
        UNBOUND_STREAM,
        UNAUTHORIZED_SESSION,
        INVALID_DIRECTION,
        INVALID_DB_FIELD,
        /// <summary>
        /// MAX is 10, the count of the codes before it. It is not a status itself.
        /// </summary>
        MAX
    }

    /// <summary>
    /// OK is 3 here, and REQUEST is 0. Unlike NNB_E_XML_STATUS, NV_MEMORY_E_RESULT and PB_E_RESULT,
    /// a zero value in this enum does not mean success.
    /// </summary>
    public enum ELLELIX_E_CMD_STATE
    {
        /// <summary>
        /// Uživatelský požadavek
        /// </summary>
        REQUEST,
        IGNORE,
        PENDING,
        /// <summary>
        /// Požadavek uspěl
        /// </summary>
        OK,
        /// <summary>
        /// session with this player type is not implemented
        /// </summary>
        NOT_SUPPORTED,
        /// <summary>
        /// uživatelská chyba - session not found
        /// </summary>
        SESSION_NOT_FOUND,
        /// <summary>
        /// uživatelská chyba - session not active
        /// </summary>
        SESSION_NOT_ACTIVE,
        /// <summary>
        /// session source has invalid ID/index (only in case of session IDLE_SDCARD)
        /// </summary>
        SESSION_SOURCE_NOT_FOUND,
        /// <summary>
        /// session source is not active (only in case of session IDLE_SDCARD)
        /// </summary>
        SESSION_SOURCE_NOT_ACTIVE,
        /// <summary>
        /// MAX is 9, the number of states before it.
        /// </summary>
        MAX
    }

    /// <summary>
    /// device (speaker) hardware revision information
    /// </summary>
    public enum ELLELIX_E_DEV_HW_REVISION
    {
        /// <summary>
        /// Undefined HW revision
        /// </summary>
        UNKNOWN,
        /// <summary>
        /// Reproduktor - krabička
        /// </summary>
        SPEAKER_BOX,
        /// <summary>
        /// Reproduktor - OEM
        /// </summary>
        SPEAKER_OEM,
        /// <summary>
        /// Reproduktor - CALLATEC OEM
        /// </summary>
        SPEAKER_CALLATEC,
        /// <summary>
        /// Reproduktor - Lite krabička
        /// </summary>
        SPEAKER_LITE_BOX,
        /// <summary>
        /// Reproduktor - Lite OEM
        /// </summary>
        SPEAKER_LITE_OEM,
        /// <summary>
        /// Mikrofon
        /// </summary>
        MIKE,
        /// <summary>
        /// IPStreamer
        /// </summary>
        STREAMER,
        /// <summary>
        /// Axis device C1004-E
        /// </summary>
        AXIS_C1004_E,
        /// <summary>
        /// Axis device C2005
        /// </summary>
        AXIS_C2005,
        /// <summary>
        /// Axis device C300X-E
        /// </summary>
        AXIS_C300X_E,
        /// <summary>
        /// Axis device C8033
        /// </summary>
        AXIS_C8033,
        /// <summary>
        /// Mikrofon online 2009
        /// </summary>
        NN_SIP_MIKE,
        /// <summary>
        /// Axis device C8210
        /// </summary>
        AXIS_C8210,
        /// <summary>
        /// Axis device Shaun
        /// </summary>
        AXIS_SHAUN,
        /// <summary>
        /// Axis device C1310-E
        /// </summary>
        AXIS_C1310_E,
        /// <summary>
        /// AXIS_C1410 is 16 and MAX is 17. A new revision added just before MAX keeps every
        /// existing value unchanged.
        /// </summary>
        AXIS_C1410,
        /// <summary>
        /// Dummy
        /// </summary>
        MAX
    }

    /// <summary>
    /// device (speaker) type
    /// </summary>
    public enum ELLELIX_E_DEV_TYPE
    {
        /// <summary>
        /// Reproduktor
        /// </summary>
        SPEAKER,
        /// <summary>
        /// Mikrofon
        /// </summary>
        MIKE,
        /// <summary>
        /// MIKE is 1 here but 6 in ELLELIX_E_DEV_HW_REVISION, and STREAMER is 2 here but 7 there.
        /// The type and the revision are separate numberings.
        /// </summary>
        STREAMER,
        /// <summary>
        /// Mikrofon
        /// </summary>
        SIP_MIKE,
        /// <summary>
        /// Axis network bridge
        /// </summary>
        BRIDGE,
        MAX
    }

    /// <summary>
    /// Panel state
    /// </summary>
    public enum ELLELIX_E_PANEL_STATE
    {
        IDLE,
        /// <summary>
        /// Server is not running
        /// </summary>
        SERVER_OFFLINE,
        CONNECTED,
        CONNECTING,
        /// <summary>
        /// User is not allowed to connect
        /// </summary>
        NOT_ALOWED,
        ALREADY_USED,
        USER_NOT_EXISTS,
        VIRTUAL_INPUT_NOT_EXISTS,
        MAX
    }

    /// <summary>
    /// SD card reserved playlist ID
    /// </summary>
    public enum ELLELIX_E_SD_PLAYLIST_ID
    {
        /// <summary>
        /// Playlist play when disconnected
        /// </summary>
        OFFLINE,
        /// <summary>
        /// USER_0 to USER_2 take the values 1 to 3, after OFFLINE at 0. MAX is 4 and counts all
        /// four playlists.
        /// </summary>
        USER_0,
        USER_1,
        USER_2,
        MAX
    }

    public enum ELLELIX_E_SES_FREE_RIDE_TYPE
    {
        /// <summary>
        /// Means no change 
        /// </summary>
        NONE,
        /// <summary>
        /// Panel preset hour session
        /// </summary>
        PANEL,
        /// <summary>
        /// Day plan session
        /// </summary>
        DAY_PLAN,
        MAX
    }

    /// <summary>
    /// GENERATED is 0, so a default value of this type reads as GENERATED.
    /// </summary>
    public enum ELLELIX_E_SES_GEN_DIR_STATE
    {
        /// <summary>
        /// directory with parameter directory_version was generated
        /// </summary>
        GENERATED,
        /// <summary>
        /// Filter generating is in progress
        /// </summary>
        GENERATING,
        WAIT_GENERATE,
        /// <summary>
        /// Generated folder is included to play file list
        /// </summary>
        INCLUDED,
        INCLUDING,
        WAIT_INCLUDE,
        DELETING,
        WAIT_DELETE,
        MAX
    }

    /// <summary>
    /// Generate types
    /// </summary>
    public enum ELLELIX_E_SES_GEN_TAG
    {
        /// <summary>
        /// in fact undefined
        /// </summary>
        ALL,
        /// <summary>
        /// MANUAL is 1, directly after ALL at 0.
        /// </summary>
        MANUAL,
        FILE,
        YEAR,
        COMMENT,
        TITLE,
        TRACK,
        DIR,
        ARTIST,
        ALBUM,
        GENRE,
        MAX
    }

    /// <summary>
    /// SYNTAX_ERROR is 0, so a default value of this type reads as a syntax error.
    /// </summary>
    public enum ELLELIX_E_SES_GEN_VIEW_STATE
    {
        /// <summary>
        /// Program found syntax error in expression
        /// </summary>
        SYNTAX_ERROR,
        WAIT_GENERATE,
        GENERATING,
        GENERATED,
        MAX
    }

    /// <summary>
    /// state of session play thread and media player
    /// </summary>
    public enum ELLELIX_E_SES_PLAY_STATE
    {
        /// <summary>
        /// Playback is stopped - file is closed
        /// </summary>
        STOPPED,
        /// <summary>
        /// Player is reading data (buffer is filling) from file
        /// </summary>
        READING,
        /// <summary>
        /// Playback is running - data are coming from player and firing to neighbours
        /// </summary>
        PLAYING,
        /// <summary>
        /// Playback is stopped but file is opened
        /// </summary>
        PAUSED,
        MAX
    }

    /// <summary>
    /// ERROR is 0, so a default or unassigned value of this type reads as ERROR.
    /// </summary>
    public enum ELLELIX_E_STATE
    {
        ERROR,
        OPENING,
        /// <summary>
        /// waiting for operation
        /// </summary>
        CONNECTING,
        CLOSING,
        IDLE,
        ACTIVE,
        MAX
    }

    /// <summary>
    /// Services of unified NSP licencing system source file: nsp_lic_api_types.h
    /// </summary>
    [Flags]
    public enum ELLELIX_LIC_E_SERVICE
    {
        /// <summary>
        /// WEBSCHED is the only service bit defined, so any other bit matches no named member.
        /// </summary>
        WEBSCHED = 1
    }

    /// <summary>
    /// error code source file: nsp_lic_api_types.h
    /// </summary>
    public enum ELLELIX_LIC_E_STATUS
    {
        /// <summary>
        /// ok - all is good to go (bad signature is available)
        /// </summary>
        OK,
        /// <summary>
        /// no licence is loaded
        /// </summary>
        NOT_LOADED,
        /// <summary>
        /// licence is not signed with some key
        /// </summary>
        NOT_SIGNED,
        /// <summary>
        /// licence is not signed with correct key
        /// </summary>
        BAD_SIGNATURE,
        /// <summary>
        /// such licence was already present in db
        /// </summary>
        ALREADY_PRESENT,
        /// <summary>
        /// now &lt; licence valid_from
        /// </summary>
        NOT_VALID_YET,
        /// <summary>
        /// now &gt; licence valid_until
        /// </summary>
        EXPIRED,
        INVALID_SERIAL,
        MAX
    }

    /// <summary>
    /// Generate directories content flags
    /// </summary>
    [Flags]
    public enum ELLELIX_SEST_E_GEN_DIRS_FLAGS
    {
        /// <summary>
        /// SUBDIRS and DELETE occupy separate bits from the content bits GENRE through ALBUM. All
        /// six bits set give 63.
        /// </summary>
        SUBDIRS = 1,
        DELETE = 2,
        GENRE = 4,
        ARTIST = 8,
        DIR = 16,
        ALBUM = 32
    }

    /// <summary>
    /// directory content generating source flags
    /// </summary>
    [Flags]
    public enum ELLELIX_SEST_E_GEN_TAGS_FLAGS
    {
        GENERATE_VIEW = 1
    }

    /// <summary>
    /// playlist flags
    /// </summary>
    [Flags]
    public enum ELLELIX_SES_B_PLAY_LIST_FLAGS
    {
        SDCARD = 1
    }

    public enum ELLELIX_SES_E_CMD
    {
        /// <summary>
        /// NONE is 0, so a default value of this type means no command.
        /// </summary>
        NONE,
        /// <summary>
        /// play
        /// </summary>
        PLAY,
        STOP,
        PAUSE,
        NEXT,
        PREV,
        /// <summary>
        /// set volume in component i.e. to softbridge
        /// </summary>
        SET_VOL,
        SET_BAL,
        /// <summary>
        /// set current (play) position without seek!
        /// </summary>
        SET_POS,
        ACTIVATE_SESSION,
        DEACTIVATE_SESSION,
        ACTIVATE_SESSION_SOURCE,
        DEACTIVATE_SESSION_SOURCE,
        /// <summary>
        /// Enable session source
        /// </summary>
        ENABLE_SOURCE,
        /// <summary>
        /// Disable session source
        /// </summary>
        DISABLE_SOURCE,
        MAX
    }

    /// <summary>
    /// Panel states
    /// </summary>
    public enum ELLELIX_SES_E_PANEL_MODE
    {
        /// <summary>
        /// Panel plays user playlist for current hour Flag: session_panel_user.panel_user_mode
        /// </summary>
        USER,
        /// <summary>
        /// Panel plays virtual input file or streams Flag: session_panel_user.panel_user_mode
        /// </summary>
        VIRTUAL_INPUT,
        /// <summary>
        /// Deprecated Panel plays preset by day plan playlist Flag: session_panel_user.panel_user_mode
        /// </summary>
        FREE_RIDE,
        MAX
    }

    /// <summary>
    /// ACTIVE here is 0x02, but ELLELIX_SES_E_SESSION_FLAGS.ACTIVE is 0x01 and
    /// ELLELIX_SES_E_SESSION_SOURCE_FLAGS.ACTIVE is 16. The three are not interchangeable. Casting
    /// this ACTIVE through int into the session flags yields MUTED, not ACTIVE.
    /// </summary>
    [Flags]
    public enum ELLELIX_SES_E_SESSION_DEST_FLAGS
    {
        /// <summary>
        /// Enable/Disable session ACTIVE state
        /// </summary>
        ACTIVE = 0x02
    }

    public enum ELLELIX_SES_E_SESSION_DEST_INFO_TYPE
    {
        /// <summary>
        /// LOCAL_HW is 1 and COMMON_DST is 4 here, but they are 2 and 3 in
        /// ELLELIX_SES_E_SESSION_DEST_TYPE. A numeric cast between the two enums mismatches these
        /// members.
        /// </summary>
        SPEAKER,
        LOCAL_HW,
        OUTPUT_PATH,
        PANEL_OUT,
        COMMON_DST,
        PROXY,
        MAX
    }

    public enum ELLELIX_SES_E_SESSION_DEST_TYPE
    {
        SPEAKER,
        GROUP,
        LOCAL_HW,
        COMMON_DST,
        MIKE,
        HTTP,
        MAX
    }

    /// <summary>
    /// ACTIVE and MUTED occupy separate bits, so a muted active session holds 3. Bit 0x02 means
    /// MUTED here, while the session destination flags use 0x02 for ACTIVE.
    /// </summary>
    [Flags]
    public enum ELLELIX_SES_E_SESSION_FLAGS
    {
        /// <summary>
        /// Sets current Session state ACTIVE
        /// </summary>
        ACTIVE = 0x01,
        MUTED = 0x02
    }

    [Flags]
    public enum ELLELIX_SES_E_SESSION_HW_SOURCE_FLAGS
    {
        PLAYBACK = 1,
        RECORD = 2
    }
    [Flags]
    public enum ELLELIX_SES_E_SESSION_SOURCE_FLAGS
    {
        /// <summary>
        /// deprecated!
        /// </summary>
        MUTED = 1,
        REPEAT = 2,
        AUTO_PAUSE = 4,
        SHUFFLE = 8,
        /// <summary>
        /// Source ACTIVE sits at bit 4, value 16, not at bit 0 as in the session flags. REPEAT and
        /// SHUFFLE together give 10, and with ACTIVE added they give 26.
        /// </summary>
        ACTIVE = 16
    }

    /// <summary>
    /// Session source types
    /// </summary>
    public enum ELLELIX_SES_E_SESSION_SOURCE_TYPE
    {
        /// <summary>
        /// NONE is 0, so a default value of this type reads as NONE.
        /// </summary>
        NONE,
        HW,
        PLAY_LIST,
        /// <summary>
        /// data are generated via virtual input playlist
        /// </summary>
        VIRTUAL_INPUT,
        /// <summary>
        /// user mixed session virtual input has licence but licence is not valid NOW
        /// </summary>
        USER,
        FREE_RIDE,
        PORT,
        RADIO,
        GEN_VIEW,
        COMMON_SRC,
        MIKE,
        SPEAKER,
        MAX
    }

    /// <summary>
    /// Axis device capabilities flags as bit field
    /// </summary>
    [Flags]
    public enum ELLELIX_SRV_B_SCANNER_AXIS_AUTH
    {
        /// <summary>
        /// A single value can hold several of these bits, for example ROOT together with CTRL_ROOT
        /// gives 5.
        /// </summary>
        ROOT = 1,
        /// <summary>
        /// device has login exists and is online
        /// </summary>
        USER = 2,
        /// <summary>
        /// device has root login and password is OK
        /// </summary>
        CTRL_ROOT = 4,
        /// <summary>
        /// device has login, password is OK and user has player rights
        /// </summary>
        CTRL_USER = 8
    }

    [Flags]
    public enum ELLELIX_SRV_B_SCANNER_AXIS_FLAGS
    {
        /// <summary>
        /// Each flag here equals 1 shifted left by the value of the same-named member of
        /// ELLELIX_SRV_E_SCANNER_AXIS_CTRL. F_RESET is command 1 and becomes 2, ROOT_PWD is command
        /// 2 and becomes 4, and LIST is command 10 and becomes 1024. Bit value 1 has no member
        /// because command 0 is UNKNOWN. Reordering either enum, or inserting a member into the
        /// command enum, breaks this correspondence.
        /// </summary>
        F_RESET = 2,
        ROOT_PWD = 4,
        ADD_LOGIN = 8,
        REMOVE = 16,
        UPLOAD = 32,
        STOP = 64,
        START = 128,
        STOP_3PTY = 256,
        START_3PTY = 512,
        LIST = 1024
    }

    [Flags]
    public enum ELLELIX_SRV_B_SDCARD_FLAGS
    {
        /// <summary>
        /// SD card is asociated to speaker
        /// </summary>
        ACTIVE = 1
    }

    [Flags]
    public enum ELLELIX_SRV_B_SDCARD_PLAY_LIST_FLAGS
    {
        FROM_BEGIN = 1,
        ONE_SHOT = 2,
        WHOLE_FILE = 4
    }

    /// <summary>
    /// bits per sample for audiostream
    /// </summary>
    public enum ELLELIX_SRV_E_BITS_PER_SAMPLE
    {
        /// <summary>
        /// The values equal the bit counts, so a cast to int gives the bits per sample directly.
        /// MAX is 17, one above the largest value, and is not a count. For example, BITS_16 with
        /// STEREO at FREQ_44100 gives 16 / 8 * 2 * 44100 = 176400 bytes per second.
        /// </summary>
        BITS_8 = 8,
        BITS_16 = 16,
        MAX = 17
    }

    /// <summary>
    /// audiostream bit rate, kb per second
    /// </summary>
    public enum ELLELIX_SRV_E_BIT_RATE
    {
        /// <summary>
        /// Each value equals the rate in kb per second, so RATE_128k casts to 128. MAX is 385, one
        /// above RATE_384k, and is not a count of the rates.
        /// </summary>
        RATE_8k = 8,
        RATE_16k = 16,
        RATE_24k = 24,
        RATE_32k = 32,
        RATE_40k = 40,
        RATE_48k = 48,
        RATE_56k = 56,
        RATE_64k = 64,
        RATE_80k = 80,
        RATE_96k = 96,
        RATE_112k = 112,
        RATE_128k = 128,
        RATE_144k = 144,
        RATE_160k = 160,
        RATE_192k = 192,
        RATE_224k = 224,
        RATE_256k = 256,
        RATE_320k = 320,
        RATE_384k = 384,
        MAX = 385
    }

    /// <summary>
    /// audio channels
    /// </summary>
    public enum ELLELIX_SRV_E_CHANNELS
    {
        /// <summary>
        /// The value is the channel count itself, MONO 1 and STEREO 2. MAX is 3, one above STEREO.
        /// </summary>
        MONO = 1,
        STEREO = 2,
        MAX = 3
    }

    public enum ELLELIX_SRV_E_COMMON_DST_STATE
    {
        IDLE,
        TRANSMITTING,
        MAX
    }

    [Flags]
    public enum ELLELIX_SRV_E_COMMON_SRC_FLAGS
    {
        /// <summary>
        /// Flag (source_flags) is used for multicast addres (deprecated, do not use) ! Flag (source_flags) is used for multicast addres
        /// </summary>
        MULTICAST = 1,
        SRC_ADDRES = 2
    }

    [Flags]
    public enum ELLELIX_SRV_E_DAY_PLANS_EXC_FLAGS
    {
        /// <summary>
        /// Is set when the day is excluded
        /// </summary>
        IS_NEGATIVE = 1
    }

    public enum ELLELIX_SRV_E_DAY_PLAN_COMMAND_TYPE
    {
        PLAYLIST,
        HTTP,
        MAX
    }

    public enum ELLELIX_SRV_E_DAY_PLAN_DAY_TYPE
    {
        EVERY_DAY,
        SOME_DAYS,
        DAY_IN_MONTH,
        MAX
    }

    [Flags]
    public enum ELLELIX_SRV_E_DAY_PLAN_FLAGS
    {
        /// <summary>
        /// Each day has one bit, starting with Monday. MONDAY through FRIDAY give 31, SATURDAY and
        /// SUNDAY give 96, and all seven days give 127. HOLIDAY at 128 lies outside the week bits.
        /// </summary>
        MONDAY = 1,
        TUESDAY = 2,
        WEDNESDAY = 4,
        THURSDAY = 8,
        FRIDAY = 16,
        SATURDAY = 32,
        SUNDAY = 64,
        HOLIDAY = 128
    }

    public enum ELLELIX_SRV_E_DAY_PLAN_INTERVAL_TYPE
    {
        INFINITY,
        DATE,
        COUNTER,
        MAX
    }

    public enum ELLELIX_SRV_E_DAY_PLAN_WEEK_TYPE
    {
        NONE,
        EVERY_WEEK,
        EVERY_SECOND_WEEK,
        EVERY_X_WEEK,
        MAX
    }

    public enum ELLELIX_SRV_E_DEVICE_TYPE
    {
        /// <summary>
        /// speaker type device
        /// </summary>
        SPEAKER,
        /// <summary>
        /// microphone type device
        /// </summary>
        MIKE,
        /// <summary>
        /// pouze pro reptest - simulator
        /// </summary>
        MAX
    }

    /// <summary>
    /// device input flags
    /// </summary>
    [Flags]
    public enum ELLELIX_SRV_E_DEV_INPUT_FLAGS
    {
        /// <summary>
        /// Both inputs connected give 3, and all six flags set give 63.
        /// </summary>
        LEFT_CONNECT = 1,
        RIGHT_CONNECT = 2,
        AGC_ON = 4,
        ACTIVE = 8,
        POWER = 16,
        MUTE = 32
    }

    public enum ELLELIX_SRV_E_EQUALIZER_TYPE
    {
        PRESET,
        CUSTOM,
        USER,
        MAX
    }

    [Flags]
    public enum ELLELIX_SRV_E_GLOBAL_FLAGS
    {
        /// <summary>
        /// Logging enable (converted to server configuration file!)
        /// </summary>
        LOG_ENABLED = 1,
        DEFAULT_TELNET = 2,
        /// <summary>
        /// if set sunday is 1st day of week, else monday is taken as first day (0)
        /// </summary>
        SUNDAY_FIRST = 4,
        SITE_API = 8,
        SITE_HTTPS = 16
    }

    [Flags]
    public enum ELLELIX_SRV_E_GROUP_FLAGS
    {
        MUTE = 1
    }

    /// <summary>
    /// device group type
    /// </summary>
    public enum ELLELIX_SRV_E_GROUP_TYPE
    {
        ZONE,
        /// <summary>
        /// pouze pro interni potreby NNB_nat_table
        /// </summary>
        DEST,
        MAX
    }

    /// <summary>
    /// key actions
    /// </summary>
    public enum ELLELIX_SRV_E_KEY_ACTION
    {
        NONE,
        /// <summary>
        /// Volume change actions.
        /// </summary>
        VOLUME_DOWN,
        VOLUME_UP,
        CHANNEL_DOWN,
        CHANNEL_UP,
        TOGGLE_MUTE,
        SD_PLAY,
        SEQUENCE,
        PLAYLIST,
        ZONE,
        START_CAPTURE,
        ENABLE_SESSION,
        DISABLE_SESSION,
        TOGGLE_SESSION,
        /// <summary>
        /// Http command (executing command)
        /// </summary>
        HTTP_CMD,
        MAX
    }

    public enum ELLELIX_SRV_E_KEY_EVENT
    {
        NONE,
        ON,
        ON_HOLD,
        OFF,
        MAX
    }

    [Flags]
    public enum ELLELIX_SRV_E_KEY_FLAGS
    {
        LOGIN_START = 1,
        DISABLE = 2
    }

    public enum ELLELIX_SRV_E_LOG
    {
        DEVICE_LOGIN,
        DEVICE_LOGOUT,
        DEVICE_CONNECT,
        DEVICE_DISCONNECT,
        /// <summary>
        /// Connect speaker from
        /// </summary>
        DEVICE_CONNECT_SRC,
        /// <summary>
        /// Disconnect speaker from (user/scheduler)
        /// </summary>
        DEVICE_DISCONNECT_SRC,
        /// <summary>
        /// Begin play file
        /// </summary>
        FILE_CONNECT,
        /// <summary>
        /// End of file play
        /// </summary>
        FILE_DISCONNECT,
        USER_CONNECT,
        USER_DISCONNECT,
        /// <summary>
        /// Virtual input connect
        /// </summary>
        VIRTUAL_CONNECT,
        /// <summary>
        /// Virtual input disconnect
        /// </summary>
        VIRTUAL_DISCONNECT,
        /// <summary>
        /// Radio source connect
        /// </summary>
        RADIO_CONNECT,
        /// <summary>
        /// Radio source disconnect
        /// </summary>
        RADIO_DISCONNECT,
        /// <summary>
        /// Hardware input connect (mike)
        /// </summary>
        HW_CONNECT,
        /// <summary>
        /// Hardware input disconnect (mike)
        /// </summary>
        HW_DISCONNECT,
        VOIP_CONNECT,
        VOIP_DISCONNECT,
        /// <summary>
        /// VoIP mike or from scheduler (source)
        /// </summary>
        RTP_CONNECT,
        /// <summary>
        /// VoIP mike or from scheduler (source)
        /// </summary>
        RTP_DISCONNECT,
        /// <summary>
        /// VoIP mike or from scheduler (destination)
        /// </summary>
        RTP_DST_CONNECT,
        /// <summary>
        /// VoIP mike or from scheduler (destination)
        /// </summary>
        RTP_DST_DISCONNECT,
        SESSION_MUTED,
        SESSION_UNMUTED,
        URL_SEND,
        MAX
    }

    public enum ELLELIX_SRV_E_MSGB_CHAN_TYPE
    {
        /// <summary>
        /// MSGB channel from speaker i.e. not from administrators application
        /// </summary>
        SPEAKER,
        /// <summary>
        /// I.e. not for device!
        /// </summary>
        ADMIN,
        TRACE,
        PROXY,
        MAX
    }

    public enum ELLELIX_SRV_E_NTP_MODE
    {
        MSGB,
        UDP,
        MAX
    }

    [Flags]
    public enum ELLELIX_SRV_E_OFFLINE_ACTION_FLAGS
    {
        PREFER_SERVER = 1,
        /// <summary>
        /// All checks are AND connected
        /// </summary>
        SCHEDULED = 2,
        SYNC_NOW = 4,
        TRACK_PLAYLIST = 8
    }

    public enum ELLELIX_SRV_E_OFFLINE_ACTION_TYPE
    {
        ON_BUTTON,
        ON_TIME,
        ON_LOST_CONN,
        ON_SD_PLAY,
        MAX
    }

    /// <summary>
    /// Offline play playlist command
    /// </summary>
    public enum ELLELIX_SRV_E_OFFLINE_CMD
    {
        NONE,
        /// <summary>
        /// Plays playlist flags (asource_ id) id from 1 to 3
        /// </summary>
        PLAY_LIST,
        PAUSE,
        MAX
    }

    public enum ELLELIX_SRV_E_OFFLINE_DURATION_TYPE
    {
        TIME,
        REPEAT_COUNT,
        ALWAYS,
        MAX
    }

    public enum ELLELIX_SRV_E_OFFLINE_FADE_TYPE
    {
        IMMEDIATE,
        FILE,
        PLAY_LIST,
        /// <summary>
        /// does not defined type - defined in aod action
        /// </summary>
        ACTION,
        MAX
    }

    public enum ELLELIX_SRV_E_PROXY_STATE
    {
        IDLE,
        /// <summary>
        /// processed - logged
        /// </summary>
        LOGGED,
        NOT_IN_DB,
        DUPLICATE_NAME,
        MAX
    }

    public enum ELLELIX_SRV_E_SAMPLES_PER_SEC
    {
        /// <summary>
        /// The values are in Hz. MAX has no initializer, so it becomes 48001, one above FREQ_48000,
        /// and is not a count of the rates.
        /// </summary>
        FREQ_8000 = 8000,
        FREQ_11025 = 11025,
        FREQ_12000 = 12000,
        FREQ_16000 = 16000,
        FREQ_22050 = 22050,
        FREQ_24000 = 24000,
        FREQ_32000 = 32000,
        FREQ_44100 = 44100,
        FREQ_48000 = 48000,
        /// <summary>
        /// MAX is implicit and equals 48001.
        /// </summary>
        MAX
    }

    /// <summary>
    /// controling command
    /// </summary>
    public enum ELLELIX_SRV_E_SCANNER_AXIS_CTRL
    {
        /// <summary>
        /// UNKNOWN holds 0, so a default or unassigned value of this type reads as UNKNOWN. The
        /// real commands run from 1 to 10 and line up with the bits of
        /// ELLELIX_SRV_B_SCANNER_AXIS_FLAGS.
        /// </summary>
        UNKNOWN,
        F_RESET,
        ROOT_PWD,
        ADD_LOGIN,
        REMOVE,
        UPLOAD,
        STOP,
        START,
        STOP_3PTY,
        START_3PTY,
        LIST,
        MAX
    }

    /// <summary>
    /// controling state
    /// </summary>
    public enum ELLELIX_SRV_E_SCANNER_AXIS_STATE
    {
        UNKNOWN,
        WAITING,
        UNREGISTERED,
        UNAUTHORIZED,
        FACTORY_RESET,
        BAD_VERSION,
        REMOVED,
        STOPPED,
        RUNNING,
        MAX
    }

    [Flags]
    public enum ELLELIX_SRV_E_SCANNER_FLAGS
    {
        /// <summary>
        /// All five flags together give 31.
        /// </summary>
        ACTIVE_MODE = 1,
        SEARCH_MODE = 2,
        DHCP_ON = 4,
        RESET_REQ = 8,
        BLINK_REQ = 16
    }

    /// <summary>
    /// state of SD card
    /// </summary>
    public enum ELLELIX_SRV_E_SD_CARD_STATE
    {
        EJECTED,
        ERROR,
        SCANNING,
        MOUNTED,
        FORMATTING,
        MAX
    }

    /// <summary>
    /// speaker connected SD card state synchronization with server
    /// </summary>
    public enum ELLELIX_SRV_E_SD_SYNC_STATE
    {
        /// <summary>
        /// SD card is disabled - there is no server record for SD card
        /// </summary>
        DISABLED,
        /// <summary>
        /// SD card synchronized with server
        /// </summary>
        SYNCHRONIZED,
        /// <summary>
        /// Synchronization was failed
        /// </summary>
        FAILED,
        IN_PROGRESS,
        FORMATING,
        MAX
    }

    [Flags]
    public enum ELLELIX_SRV_E_SEQUENCE_FILTER
    {
        /// <summary>
        /// Both filters set give 3.
        /// </summary>
        SCHEDULER = 1,
        BUTTON = 2
    }

    /// <summary>
    /// flags
    /// </summary>
    [Flags]
    public enum ELLELIX_SRV_E_SEQUENCE_FLAGS
    {
        /// <summary>
        /// repeat flag
        /// </summary>
        REPEATING = 1
    }

    [Flags]
    public enum ELLELIX_SRV_E_SPEAKER_FLAGS
    {
        BUTTON_VOLUME = 1,
        MUTE = 2,
        NO_MULTICAST = 4,
        RELAY_ON_TRANSMIT = 8,
        RESET_REQ = 16,
        DISABLE_IRSENS = 32,
        /// <summary>
        /// Telnet enabled
        /// </summary>
        ENABLE_TELNET = 64,
        SYNC_NOW = 128,
        FORMAT_REQ = 256,
        BLINK_REQ = 512,
        BRIDGED = 1024,
        ALWAYS_CAPTURE = 2048,
        NO_ZONE_INFO = 4096,
        AUDIO_SOURCE = 8192,
        /// <summary>
        /// The flags use bits 0 to 14, so all of them set give 32767, which still fits a signed
        /// 16-bit value. There is no named zero member, so an empty set formats as "0".
        /// </summary>
        SDCARD_SYNC_STRICT = 16384
    }

    /// <summary>
    /// physical_speaker_info record flags
    /// </summary>
    [Flags]
    public enum ELLELIX_SRV_E_SPEAKER_INFO_FLAGS
    {
        LICENCE = 1
    }

    public enum ELLELIX_SRV_E_SPEAKER_STATE
    {
        /// <summary>
        /// This speaker treatment is finished
        /// </summary>
        IDLE,
        /// <summary>
        /// Speaker logged to this server, but serial number is not found in speaker table
        /// </summary>
        NOT_IN_DB,
        /// <summary>
        /// Speaker logged to this server
        /// </summary>
        LOGGED,
        /// <summary>
        /// Data transmission from device to server
        /// </summary>
        TRANSMITTING,
        MAX
    }

    /// <summary>
    /// physical speaker supply type
    /// </summary>
    public enum ELLELIX_SRV_E_SPEAKER_SUPPLY
    {
        ADAPTER,
        POE,
        MAX
    }

    public enum ELLELIX_SRV_E_STAT_OBJECT_TYPE
    {
        SPEAKER,
        SPEAKER_IN,
        MIKE_IN,
        MIKE_OUT,
        PROXY,
        USER,
        VIRTUAL_INPUT,
        FREE_RIDE,
        MAX
    }

    [Flags]
    public enum ELLELIX_SRV_E_USER_FLAGS
    {
        /// <summary>
        /// All four permissions together give 15.
        /// </summary>
        FREE_RIDE_PERMITTED = 1,
        USER_INPUT_PERMITTED = 2,
        WEB_SCHED_PERMITTED = 4,
        WEB_SHOW_WEEKENDS = 8
    }

    public enum NSP_E_NET_INTERFACE_BIND_TYPE
    {
        /// <summary>
        /// 0x8000 is 32768. MAX is written out as 32769, one above NSP_GLOBAL, rather than counting
        /// the members.
        /// </summary>
        NSP_GLOBAL = 0x8000,
        MAX = 32769
    }
    [Flags]
    public enum NV_MEMORY_BF_LAYOUT_FLAGS
    {
        Valid = 0x01
    }

    [Flags]
    public enum NV_MEMORY_BF_OPERATION_MODE
    {
        /// <summary>
        /// All four bits together give 0x0F.
        /// </summary>
        WRITE_PAGE_BLANK_CHECK_OFF = 0x01,
        WRITE_PAGE_VERIFY_OFF = 0x02,
        ERASE_BLOCK_BLANK_CHECK_OFF = 0x04,
        ERASE_ALL_BLANK_CHECK_OFF = 0x08
    }

    public enum NV_MEMORY_E_MOUNT_STATE
    {
        IDLE,
        IN_MOUNT,
        IN_UNMOUNT,
        MAX
    }

    public enum NV_MEMORY_E_OPERATION_STATE
    {
        /// <summary>
        /// No operation is pending. Value one can be used as initialization flag.
        /// </summary>
        IDLE,
        PENDING,
        IN_OPERATION,
        /// <summary>
        /// Operation incomplete, but result OK
        /// </summary>
        FINISHED,
        WAIT_FINISH,
        ABORTING,
        MAX
    }

    public enum NV_MEMORY_E_OPERATION_TYPE
    {
        MOUNT,
        UNMOUNT,
        READ_PAGE,
        WRITE_PAGE,
        ERASE_BLOCK,
        ERASE_ALL,
        SPECIFIC,
        MAX
    }

    public enum NV_MEMORY_E_RESULT
    {
        /// <summary>
        /// End of operation - no error detected
        /// </summary>
        OK,
        /// <summary>
        /// No operation is pending.
        /// </summary>
        NO_OPERATION_PENDING,
        ABORTED,
        /// <summary>
        /// memory interface HW error
        /// </summary>
        HW_ERROR,
        MEMORY_NOT_MOUNTED,
        ANOTHER_OPERATION_PENDING,
        /// <summary>
        /// WAIT_FINISH is 6 here, but NV_MEMORY_E_OPERATION_STATE.WAIT_FINISH is 4. Same-named
        /// members of these enums match by name, not by number.
        /// </summary>
        WAIT_FINISH,
        /// <summary>
        /// memory type identifier is 'No memory presence'
        /// </summary>
        MEMORY_NO_PRESENT,
        /// <summary>
        /// memory type identifier is 'Unknown'
        /// </summary>
        UNKNOWN_MEMORY_TYPE,
        PAGE_NOT_BLANK,
        VERIFY_ERROR,
        ERASE_ERROR,
        /// <summary>
        /// Another user operation is in progress
        /// </summary>
        ANOTHER_USER_OPERATION_PENDING,
        MAX
    }

    public enum NV_MEMORY_E_USER_OP_ACTION
    {
        START,
        ABORT,
        MAX
    }

    public enum NV_MEMORY_E_USER_OP_STATE
    {
        IDLE,
        PENDING,
        START_OPERATION,
        IN_OPERATION,
        IN_ABORTING,
        ABORTED,
        MAX
    }

    /// <summary>
    /// Reason why UDR want's to show telephone list
    /// </summary>
    public enum PB_E_INVOKE
    {
        /// <summary>
        /// SELECT_TELNUMS is the only reason, so MAX is 1.
        /// </summary>
        SELECT_TELNUMS,
        MAX
    }

    /// <summary>
    /// Defines result of issued API call in PB module
    /// </summary>
    public enum PB_E_RESULT
    {
        OK,
        /// <summary>
        /// Occurs on SQL failures, or some implementation issues
        /// </summary>
        ERROR,
        NO_PHONE_BOOK,
        OBJECT_NOT_FOUND,
        OBJECT_ID_NOT_SPECIFIED,
        TEL_NUM_NOT_FOUND,
        USERS_PB_NOT_FOUND,
        MAX_NUMS_REACHED,
        DB_INSERT_FAILED,
        DB_UPDATE_FAILED,
        /// <summary>
        /// Failed to delete record
        /// </summary>
        DB_DELETE_FAILED,
        /// <summary>
        /// CONTINUE_FOLLOWS is 11, placed among the failure codes rather than next to OK.
        /// </summary>
        CONTINUE_FOLLOWS,
        /// <summary>
        /// Occurs mostly when object is not initialised
        /// </summary>
        INVALID_OBJECT,
        MAX
    }

    /// <summary>
    /// driver type of port
    /// </summary>
    public enum PS_E_DL_PORT_DEVICE
    {
        /// <summary>
        /// FALC is 0, so a default value of this type reads as FALC.
        /// </summary>
        FALC,
        /// <summary>
        /// virtual port, i.e. no external HW used
        /// </summary>
        VIP8,
        MAX
    }

    /// <summary>
    /// state of port
    /// </summary>
    public enum PS_E_DL_PORT_STATE
    {
        CLOSE,
        CLOSE_REQ,
        REOPEN_REQ,
        UNASSIGNED,
        OPEN_REQ,
        OPEN,
        STOP_REQ,
        RESTART_REQ,
        START_REQ,
        RUN,
        MAX
    }

    /// <summary>
    /// physical key type, 0 means free slot
    /// </summary>
    public enum PS_E_PHYS_KEY_TYPE
    {
        UNUSED,
        /// <summary>
        /// matches hw port ethernet ID
        /// </summary>
        PORT,
        /// <summary>
        /// master port for vip8
        /// </summary>
        LAN,
        SIM,
        RES,
        VPORT,
        MAX
    }

    /// <summary>
    /// Defines port properties
    /// </summary>
    [Flags]
    public enum PS_PORT_PROPERTIES_FLAGS
    {
        /// <summary>
        /// Always reload port config i.e. avoid clearing 'phy_port.cfg_md5 sum, on port superordered config request
        /// </summary>
        ALWAYS_CFG_REQ = 0x01
    }

    /// <summary>
    /// Port protocol stack IDs
    /// </summary>
    public enum PS_PORT_PROTOCOL_STACK_ID
    {
        DSS1,
        CORNET,
        AVL,
        ASL,
        GSM,
        SIP,
        AUX,
        BIO,
        SMTP,
        SMTPD,
        RAWDL,
        SOFT,
        SMPP,
        MAX
    }

    /// <summary>
    /// Disable mask
    /// </summary>
    [Flags]
    public enum PS_PORT_RESOURCE_DISABLE_MASK
    {
        /// <summary>
        /// The four bits together give 0x0F. A mask of 0 has none of them set.
        /// </summary>
        DTMF_TX = 0x01,
        DTMF_RX = 0x02,
        FSK_TX = 0x04,
        FSK_RX = 0x08
    }

    /// <summary>
    /// Fundamental port states
    /// </summary>
    public enum PS_PORT_STATE
    {
        /// <summary>
        /// All values are positional, from NOT_DETECTED 0 through READY 7, and the blank line does
        /// not restart the numbering, so ERR_NONE is 8. Inserting a member anywhere shifts the
        /// numeric value of every member after it, down to MAX.
        /// </summary>
        NOT_DETECTED,
        /// <summary>
        /// Detected not assigned
        /// </summary>
        UNASSIGNED,
        NO_LICENCE,
        /// <summary>
        /// Protocol stack identifier not found
        /// </summary>
        NO_STACK,
        NOT_LOGGED,
        LOGGED,
        CONFIG,
        READY,

        /// <summary>
        /// Port is not functioning - disabled
        /// </summary>
        ERR_NONE,
        /// <summary>
        /// Stack not supported - not present, or not implemented
        /// </summary>
        ERR_STACK_UNSUPPORTED,
        ERR_HW_UNSPECIFIED,
        ERR_CFG_MISSING,
        ERR_CFG_UNSPECIFIED,
        ERR_CFG_UNSUPPORTED,
        AL_ON_HOOK,
        AL_OFF_HOOK,
        AL_RINGING,
        ERR_AVL_SHORT_CIRCUIT,
        ERR_ASL_NO_CURRENT,
        GSM_NET_LOGOUT,
        GSM_NET_IN_LOGIN,
        GSM_NET_LOGIN,
        GSM_NET_IN_LOGOUT,
        /// <summary>
        /// state scan - iinit state
        /// </summary>
        GSM_NET_SCAN,
        GSM_CALL_PRESENT,
        ERR_GSM_LOW_SIGNAL,
        ERR_GSM_NO_SIM,
        /// <summary>
        /// Engine not present
        /// </summary>
        ERR_GSM_ENGINE_NO_PRESENT,
        ERR_GSM_ENGINE_MALFUNCTION,
        ERR_GSM_ENGINE_UNSUPPORTED,
        ERR_GSM_ENGINE_RESTART,
        ERR_GSM_ENGINE_BAUD_RATE,
        ERR_GSM_ENGINE_SIM_PUK,
        ERR_GSM_ENGINE_INVALID_IMEI,
        ERR_GSM_SIM_ERROR,
        ERR_GSM_PIN_REQUESTED,
        ERR_GSM_PUK_REQUESTED,
        ERR_GSM_PUK_COUNT_EXCEEDED,
        ERR_GSM_NET_IN_LOGIN_NOT_FOUND,
        ERR_GSM_NET_DENIED,
        ERR_GSM_CFG_ATCMD_ERROR,
        ERR_GSM_SET_LOCKS,
        ERR_GSM_LOCK_SIM,
        ERR_GSM_LOCK_NET,
        ERR_DL_NO_DCHAN_CTRL,
        ERR_DL_SLIP,
        ERR_DL_BER,
        ERR_DL_BUS_CONFLICT,
        DL_DEACTIVE,
        DL_ACTIVE,
        DSS1_L2_ACTIVE,
        DSS1_L3_ACTIVE,
        CORNET_HL_ACTIVE,
        SIP_SOCK_TCP_ERROR,
        SIP_SOCK_UDP_ERROR,
        SIP_CREDS_IN_ERROR,
        SIP_CREDS_OUT_ERROR,
        SIP_REALM_CONFLICT,
        SIP_STUNNING,
        SIP_STUN_TIMEOUT,
        SIP_STUN_EXPIRED,
        SIP_REGISTERING,
        SIP_REG_TIMEOUT,
        SIP_REG_NOT_AUTH,
        SIP_REG_REJECTED,
        SMTPD_GROUP_CONFLICT,
        SMTPD_SOCK_ERROR,
        /// <summary>
        /// Not good
        /// </summary>
        ERROR,
        DETECTED,
        MAX
    }

    public enum PS_PORT_STATE_ATTR
    {
        OFF,
        CONFIG,
        READY,
        ERROR,
        ACTIVE,
        MAX
    }

    /// <summary>
    /// telephone port typy
    /// </summary>
    public enum PS_PORT_TYPE_ID
    {
        /// <summary>
        /// Starting at -1 puts BRI_UNSPEC at 0 and SMTP at 10, which leaves MAX at 11. MAX
        /// therefore counts the known types without UNKNOWN, and a default value of this type is
        /// BRI_UNSPEC, not UNKNOWN.
        /// </summary>
        UNKNOWN = -1,
        BRI_UNSPEC,
        /// <summary>
        /// ISDN BRI
        /// </summary>
        S0,
        UPN,
        /// <summary>
        /// E1 (PRI)
        /// </summary>
        E1,
        /// <summary>
        /// analog telephone line
        /// </summary>
        AVL,
        ASL,
        GSM,
        AUX,
        BIO,
        SIP,
        SMTP,
        MAX
    }

    public enum RAWDL_E_PORT_STATE
    {
        NULL,
        WAIT_LOGIN,
        DEACTIVE,
        /// <summary>
        /// data seen on line
        /// </summary>
        ACTIVE,
        MAX
    }

    public enum RTP_E_EVENT
    {
        CNG_FAX_TONE,
        /// <summary>
        /// Sending periodic report messages
        /// </summary>
        LOCAL_RTCP_STAT,
        /// <summary>
        /// Receiving periodic report messages
        /// </summary>
        RCVD_RTCP_STAT,
        JB_STAT,
        MAX
    }

    public enum RTP_E_PAYLOAD_TYPE_MAP
    {
        MEDIA,
        TELEPHONY_EVENT,
        TONE,
        REDUNDANT,
        MAX
    }

    /// <summary>
    /// The names are upper case with underscores, so ToString does not give the header text. For
    /// example, CONTENT_BASE is not spelled like the Content-Base header.
    /// </summary>
    public enum RTSP_E_HEADER_FIELD
    {
        BANDWIDTH,
        BLOCKSIZE,
        CONFERENCE,
        CONTENT_BASE,
        CSEQ,
        PROXY_REQUIRE,
        PUBLIC,
        REQUIRE,
        RETRY_AFTER,
        RTP_INFO,
        SCALE,
        SESSION,
        SPEED,
        TRANSPORT,
        UNSUPPORTED,
        MAX
    }

    /// <summary>
    /// Every member except MAX is spelled exactly like an RTSP method token, so ToString yields the
    /// method name, for example "GET_PARAMETER". Renaming a member changes that text.
    /// </summary>
    public enum RTSP_E_METHOD
    {
        DESCRIBE,
        ANNOUNCE,
        GET_PARAMETER,
        OPTIONS,
        PAUSE,
        PLAY,
        RECORD,
        REDIRECT,
        SETUP,
        SET_PARAMETER,
        TEARDOWN,
        MAX
    }

    public enum RTSP_E_STATE
    {
        CLOSE,
        OPEN_REQ,
        TEARDOWN,
        TEARDOWN_REQ,
        SETUP_REQ,
        PAUSE,
        PAUSE_REQ,
        PLAY,
        PLAY_REQ,
        MAX
    }

    /// <summary>
    /// The values are positions from 0 to 13, not the three-digit RTSP status codes. A cast to int
    /// does not give a status code.
    /// </summary>
    public enum RTSP_E_STATUS
    {
        LOW_ON_STORAGE_SPACE,
        PARAMETER_NOT_UNDERSTOOD,
        CONFERENCE_NOT_FOUND,
        NOT_ENOUGH_BANDWIDTH,
        SESSION_NOT_FOUND,
        METHOD_NOT_VALID_IN_THIS_STATE,
        HEADER_FIELD_NOT_VALID_FOR_RESOURCE,
        INVALID_RANGE,
        PARAMETER_IS_READ_ONLY,
        AGGREGATE_OPERATION_NOT_ALLOWED,
        ONLY_AGGREGATE_OPERATION_ALLOWED,
        UNSUPPORTED_TRANSPORT,
        DESTINATION_UNREACHABLE,
        OPTION_NOT_SUPPORTED,
        MAX
    }
}

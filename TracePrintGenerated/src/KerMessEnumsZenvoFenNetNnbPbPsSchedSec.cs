/*
 * Gives symbolic names to small integer codes, with one enum for each family of codes, so a raw
 * number can be read as a name once its family is known. Every enum numbers its members from 0
 * upward in declaration order, with no gaps. Each enum ends with MAX, whose value equals the count
 * of members above it, so a value v names a real member exactly when 0 <= v < MAX. Many member
 * names recur in several enums with different numbers, so a number is only meaningful together
 * with its enum. No enum declares an underlying type, so all are int.
 */
namespace TracePrintGenerated {
    /// <summary>
    /// Fifty codes, 0 through 49, then MAX = 50. Any int can be cast to this type, but only 0 to 49
    /// gives a real code: (KER_MESS_ENUM_ZENVOFEN_AXIS)20 is UPDATE_SITE_IND. Casting 50 gives MAX,
    /// and ToString prints "MAX". Casting 51 compiles and runs, but it has no name, so ToString
    /// prints "51".
    /// </summary>
    public enum KER_MESS_ENUM_ZENVOFEN_AXIS {
        
        /// <summary>
        /// Because this member is 0, default(KER_MESS_ENUM_ZENVOFEN_AXIS) and any field of this
        /// type left unset read as TIMEOUT_IND rather than as an absent code. The same name is 18
        /// in KER_MESS_ENUM_PS_DL_PORT.
        /// </summary>
        TIMEOUT_IND = 0,
        
        ENABLE_SOURCE_REQ = 1,
        
        DISABLE_SOURCE_REQ = 2,
        
        /// <summary>
        /// SUBSCRIBE_REQ is 3 here but 12 in KER_MESS_ENUM_SEC, and the number 3 cast to
        /// KER_MESS_ENUM_SEC is INITIALIZE_CONTEXT_REQ. Code that maps a number to a name must
        /// therefore choose the enum first.
        /// </summary>
        SUBSCRIBE_REQ = 3,
        
        SUBSCRIBE_IND = 4,
        
        SET_SITE_DISCOVERY_REQ = 5,
        
        SET_SITE_CONFIG_REQ = 6,
        
        SET_DEVICE_APP_REQ = 7,
        
        /// <summary>
        /// The _RESP codes form one block from 8 to 18, and the _IND codes of the same stems start
        /// at 20. From UPDATE_SITE through UPDATE_DEV_DEST the _IND code is the _RESP code plus 12,
        /// for example REMOVE_DEV_RESP 11 and REMOVE_DEV_IND 23. That offset breaks at
        /// UPDATE_DEV_APP_RESP = 15, because 27 is LIST_APP_IND, so no fixed offset converts one
        /// block into the other.
        /// </summary>
        UPDATE_SITE_RESP = 8,
        
        REMOVE_SITE_RESP = 9,
        
        INSERT_DEV_RESP = 10,
        
        REMOVE_DEV_RESP = 11,
        
        UPDATE_DEV_RESP = 12,
        
        UPDATE_DEV_SOURCE_RESP = 13,
        
        UPDATE_DEV_DEST_RESP = 14,
        
        UPDATE_DEV_APP_RESP = 15,
        
        UPDATE_PROP_RESP = 16,
        
        UPDATE_PROP_SOURCE_RESP = 17,
        
        COMMAND_RESP = 18,
        
        GET_SITE_IND = 19,
        
        UPDATE_SITE_IND = 20,
        
        REMOVE_SITE_IND = 21,
        
        INSERT_DEV_IND = 22,
        
        REMOVE_DEV_IND = 23,
        
        UPDATE_DEV_IND = 24,
        
        UPDATE_DEV_SOURCE_IND = 25,
        
        UPDATE_DEV_DEST_IND = 26,
        
        LIST_APP_IND = 27,
        
        GET_APP_IND = 28,
        
        UPLOAD_APP_IND = 29,
        
        ENABLE_APP_IND = 30,
        
        DISABLE_APP_IND = 31,
        
        UPDATE_PROP_IND = 32,
        
        UPDATE_PROP_SOURCE_IND = 33,
        
        REMOVE_PROP_SOURCE_IND = 34,
        
        /// <summary>
        /// COMMAND_IND is 35 here and 81 in KER_MESS_ENUM_ZENVOFEN_CTRLI.
        /// </summary>
        COMMAND_IND = 35,
        
        /// <summary>
        /// The SUBSCRIBE_*_IND run covers 36 to 47. UPDATE_DEV_RESULT_REQ then takes 48, and
        /// SUBSCRIBE_BONJOUR_IND sits at 49, so a range test of 36 to 47 for these names would miss
        /// 49.
        /// </summary>
        SUBSCRIBE_GLOBALS_IND = 36,
        
        SUBSCRIBE_LIC_QTY_IND = 37,
        
        SUBSCRIBE_SITES_IND = 38,
        
        SUBSCRIBE_ZONES_IND = 39,
        
        SUBSCRIBE_DEVS_IND = 40,
        
        SUBSCRIBE_DEV_LICS_IND = 41,
        
        SUBSCRIBE_DEV_SOURCES_IND = 42,
        
        SUBSCRIBE_DEV_DESTS_IND = 43,
        
        SUBSCRIBE_DEV_APPS_IND = 44,
        
        SUBSCRIBE_PROPS_IND = 45,
        
        SUBSCRIBE_PROP_SOURCES_IND = 46,
        
        SUBSCRIBE_MAINTENANCE_IND = 47,
        
        UPDATE_DEV_RESULT_REQ = 48,
        
        SUBSCRIBE_BONJOUR_IND = 49,
        
        /// <summary>
        /// MAX counts the 50 members above and is not a code itself. Every value is written out
        /// explicitly, so a new member appended before MAX needs the value 50, and MAX must be
        /// raised to 51 by hand. A member inserted in the middle would mean renumbering every later
        /// member. C# accepts duplicate values without error, and ToString on a duplicated value
        /// may return either name.
        /// </summary>
        MAX = 50,
        }
    
    /// <summary>
    /// Has one member at 0 and MAX = 1, so 0 is the only value with a name; any other cast value
    /// prints as its number. KER_MESS_ENUM_ZENVOFEN_SERVER_DB, KER_MESS_ENUM_ZENVOFEN_WRAPPER_DB,
    /// KER_MESS_ENUM_PRIVATE, KER_MESS_ENUM_SCHED and KER_MESS_ENUM_SCHEDI have the same numeric
    /// shape.
    /// </summary>
    public enum KER_MESS_ENUM_ZENVOFEN_COMMON_DB {
        
        KER_MESS_ENUM_ZENVOFEN_COMMON_DB_EMPTY = 0,
        
        MAX = 1,
        }
    
    /// <summary>
    /// Forty-seven codes, 0 to 46, with MAX = 47. Several names here also appear in
    /// KER_MESS_ENUM_ZENVOFEN_CTRLI with other numbers, so a name alone does not tell which enum or
    /// which number it came from.
    /// </summary>
    public enum KER_MESS_ENUM_ZENVOFEN_CTRL {
        
        /// <summary>
        /// SPEAKER_LOGIN_IND is 0 here, so it is also the default of this type. In
        /// KER_MESS_ENUM_ZENVOFEN_CTRLI the same name is 88.
        /// </summary>
        SPEAKER_LOGIN_IND = 0,
        
        SPEAKER_LOGIN_RESP = 1,
        
        SPEAKER_RESET_REQ = 2,
        
        SPEAKER_CONFIG_REQ = 3,
        
        SPEAKER_CONFIG_IND = 4,
        
        SPEAKER_STATS_IND = 5,
        
        SPEAKER_CONNECT_RENDER_REQ = 6,
        
        SPEAKER_DISCONNECT_RENDER_REQ = 7,
        
        SPEAKER_CONNECT_CAPTURE_REQ = 8,
        
        SPEAKER_DISCONNECT_CAPTURE_REQ = 9,
        
        SPEAKER_CONNECT_HANDLE_REQ = 10,
        
        SPEAKER_PLAY_TEST_IND = 11,
        
        SPEAKER_KEY_CHANGED_IND = 12,
        
        /// <summary>
        /// SPEAKER_MEASURE_IND is 13 here and 138 in KER_MESS_ENUM_ZENVOFEN_CTRLI.
        /// </summary>
        SPEAKER_MEASURE_IND = 13,
        
        SPEAKER_HW_DESC_IND = 14,
        
        SPEAKER_STATS_INFO_IND = 15,
        
        CALL_SETUP_IND = 16,
        
        CALL_SETUP_RESP = 17,
        
        CALL_CHANNEL_IND = 18,
        
        CALL_RELEASE_REQ = 19,
        
        CALL_RELEASE_IND = 20,
        
        PROXY_LOGIN_REQ = 21,
        
        /// <summary>
        /// PROXY_CHANGED_IND is 22 here and 137 in KER_MESS_ENUM_ZENVOFEN_CTRLI.
        /// </summary>
        PROXY_CHANGED_IND = 22,
        
        PROXY_CONNECT_SESSION_REQ = 23,
        
        PROXY_DISCONNECT_SESSION_REQ = 24,
        
        PROXY_CONNECT_SPEAKER_REQ = 25,
        
        PROXY_DISCONNECT_SPEAKER_REQ = 26,
        
        PROXY_SESSION_DEST_STATES_IND = 27,
        
        PROXY_SPEAKER_PARAM_IND = 28,
        
        PROXY_HANDLE_IND = 29,
        
        PROXY_STAT_IND = 30,
        
        /// <summary>
        /// PERIPH_* codes run from 31 to 36, but PERIPH_SET_CAPTURE_LED_BAR is 46, placed after
        /// FACTORY_RESET_SPEAKERS_CONF. Grouping these codes by numeric range would therefore leave
        /// it out.
        /// </summary>
        PERIPH_SET_LED = 31,
        
        PERIPH_SET_STATE_LED = 32,
        
        PERIPH_KEY_STATE = 33,
        
        PERIPH_KEY_RELEASE = 34,
        
        PERIPH_ENABLE_CAPTURE_LED_BAR = 35,
        
        PERIPH_DISABLE_CAPTURE_LED_BAR = 36,
        
        SDCARD_SCAN_REQ = 37,
        
        SDCARD_STATE_IND = 38,
        
        SDCARD_PLAY_START_REQ = 39,
        
        SDCARD_PLAY_STOP_REQ = 40,
        
        SDCARD_SYNC_LIST_IND = 41,
        
        SDCARD_SYNC_LIST_RESP = 42,
        
        SDCARD_SYNC_FORMAT_IND = 43,
        
        FACTORY_RESET_SPEAKERS_REQ = 44,
        
        FACTORY_RESET_SPEAKERS_CONF = 45,
        
        PERIPH_SET_CAPTURE_LED_BAR = 46,
        
        /// <summary>
        /// MAX equals the 47 codes above. A new member needs 47, and MAX then becomes 48.
        /// </summary>
        MAX = 47,
        }
    
    /// <summary>
    /// The largest table here, with 176 codes, 0 to 175, and MAX = 176. Most GET_*_REQ codes are
    /// directly followed by the _CONF of the same stem, as with GET_SESSIONS_REQ 6 and
    /// GET_SESSIONS_CONF 7, or GET_KEYS_REQ 119 and GET_KEYS_CONF 120. That adjacency comes from
    /// position only. GET_COMMANDS_REQ = 80 has no _CONF, because 81 is COMMAND_IND, so adding 1 to
    /// a _REQ code does not reliably give its answer.
    /// </summary>
    public enum KER_MESS_ENUM_ZENVOFEN_CTRLI {
        
        /// <summary>
        /// At 0, INIT_IND is what default(KER_MESS_ENUM_ZENVOFEN_CTRLI) yields.
        /// </summary>
        INIT_IND = 0,
        
        HW_SOURCES_IND = 1,
        
        HW_SOURCES_RESP = 2,
        
        ENUMERATION_DONE_IND = 3,
        
        HW_SET_CONTROL_IND = 4,
        
        HW_SET_DEFAULT_IND = 5,
        
        GET_SESSIONS_REQ = 6,
        
        GET_SESSIONS_CONF = 7,
        
        SESSIONS_CHANGED_IND = 8,
        
        GET_SESSIONS_SOURCES_REQ = 9,
        
        GET_SESSIONS_SOURCES_CONF = 10,
        
        SESSIONS_SOURCES_CHANGED_IND = 11,
        
        SESSIONS_SOURCES_INFO_DELETED_IND = 12,
        
        SESSIONS_SOURCE_DEACTIVATE_REQ = 13,
        
        GET_SESSIONS_DESTS_REQ = 14,
        
        GET_SESSIONS_DESTS_CONF = 15,
        
        SESSIONS_DESTS_CHANGED_IND = 16,
        
        SESSION_STATES_IND = 17,
        
        SESSION_SOURCE_STATES_IND = 18,
        
        SESSION_SOURCE_PARAMS_IND = 19,
        
        SESSION_DEST_STATES_IND = 20,
        
        SESSION_PANEL_STATE_IND = 21,
        
        SESSION_PANEL_SESSION_ID_IND = 22,
        
        /// <summary>
        /// FREE_RIDE_CREATE_IND, FREE_RIDE_CREATE_RESP and FREE_RIDE_DESTROY_IND are consecutive,
        /// 23 to 25. FREE_RIDES_STATES_IND (40) and DAY_PLANS_FREE_RIDE_DESTROY_IND (149) lie far
        /// away, so names sharing a stem are not grouped by number.
        /// </summary>
        FREE_RIDE_CREATE_IND = 23,
        
        FREE_RIDE_CREATE_RESP = 24,
        
        FREE_RIDE_DESTROY_IND = 25,
        
        SESSION_ENABLE_IND = 26,
        
        SESSION_DISABLE_IND = 27,
        
        GET_PORTS_REQ = 28,
        
        GET_PORTS_CONF = 29,
        
        PORTS_CHANGED_IND = 30,
        
        PORTS_STATES_IND = 31,
        
        GET_RADIOS_REQ = 32,
        
        GET_RADIOS_CONF = 33,
        
        RADIOS_CHANGED_IND = 34,
        
        RADIOS_STATES_IND = 35,
        
        GET_USERS_REQ = 36,
        
        GET_USERS_CONF = 37,
        
        USERS_CHANGED_IND = 38,
        
        USERS_STATES_IND = 39,
        
        FREE_RIDES_STATES_IND = 40,
        
        GET_VIRTUAL_INPUTS_REQ = 41,
        
        GET_VIRTUAL_INPUTS_CONF = 42,
        
        VIRTUAL_INPUTS_CHANGED_IND = 43,
        
        VIRTUAL_INPUTS_STATES_IND = 44,
        
        GET_HW_REQ = 45,
        
        GET_HW_CONF = 46,
        
        HW_CHANGED_IND = 47,
        
        HW_CONTROL_CHANGED_IND = 48,
        
        GET_PLAY_LISTS_REQ = 49,
        
        GET_PLAY_LISTS_CONF = 50,
        
        PLAY_LISTS_CHANGED_IND = 51,
        
        PLAY_LIST_REQ = 52,
        
        PLAY_LIST_CONF = 53,
        
        RESET_SHUFFLE_ID_IND = 54,
        
        /// <summary>
        /// PLAY_LIST_FILE_INFO_REQ 55 is followed by PLAY_LIST_FILE_INFO_IND 56, not by a _CONF.
        /// Code that expects a _CONF after each _REQ would misread this pair.
        /// </summary>
        PLAY_LIST_FILE_INFO_REQ = 55,
        
        PLAY_LIST_FILE_INFO_IND = 56,
        
        PLAY_LIST_ERROR_TIMER_IND = 57,
        
        PLAY_LISTS_ADDED_ITEM_IND = 58,
        
        GEN_INIT_REQ = 59,
        
        GEN_DIRS_CHANGE_IND = 60,
        
        GEN_START_REQ = 61,
        
        GEN_NEXT_REQ = 62,
        
        GEN_END_IND = 63,
        
        GEN_FILE_IND = 64,
        
        GEN_TAG_INFO_REQ = 65,
        
        GEN_TAG_INFO_CONF = 66,
        
        GEN_DELETE_IND = 67,
        
        GEN_NOTIFY_REGISTER_REQ = 68,
        
        GEN_NOTIFY_IND = 69,
        
        GEN_TAGS_CHANGE_IND = 70,
        
        GEN_VIEWS_CHANGE_IND = 71,
        
        GEN_VIEW_NEXT_IND = 72,
        
        /// <summary>
        /// The *_GEN_* play-list codes mirror the earlier play-list codes at an offset of 24 for
        /// six members: GET_PLAY_LISTS_REQ 49 matches 73, and RESET_SHUFFLE_ID_IND 54 matches 78.
        /// The offset then breaks, because 55 to 57 have no _GEN counterpart and
        /// PLAY_LISTS_ADDED_ITEM_IND 58 matches 79.
        /// </summary>
        GET_PLAY_LISTS_GEN_REQ = 73,
        
        GET_PLAY_LISTS_GEN_CONF = 74,
        
        PLAY_LISTS_GEN_CHANGED_IND = 75,
        
        PLAY_LIST_GEN_REQ = 76,
        
        PLAY_LIST_GEN_CONF = 77,
        
        RESET_SHUFFLE_ID_GEN_IND = 78,
        
        PLAY_LISTS_ADDED_ITEM_GEN_IND = 79,
        
        /// <summary>
        /// GET_COMMANDS_REQ is the GET_* request that is not followed by a matching _CONF.
        /// </summary>
        GET_COMMANDS_REQ = 80,
        
        COMMAND_IND = 81,
        
        COMMAND_CHANGE_STATE_IND = 82,
        
        GET_SPEAKERS_REQ = 83,
        
        GET_SPEAKERS_CONF = 84,
        
        SPEAKERS_CHANGED_IND = 85,
        
        EQUALIZERS_CHANGED_IND = 86,
        
        GROUPS_CHANGED_IND = 87,
        
        /// <summary>
        /// SPEAKER_LOGIN_IND is 88 here but 0 in KER_MESS_ENUM_ZENVOFEN_CTRL.
        /// </summary>
        SPEAKER_LOGIN_IND = 88,
        
        SPEAKER_LOGOUT_IND = 89,
        
        SPEAKER_PARAM_IND = 90,
        
        SPEAKER_SESSION_START_REQ = 91,
        
        SPEAKER_SESSION_START_RESP = 92,
        
        GET_MIKES_REQ = 93,
        
        GET_MIKES_CONF = 94,
        
        MIKES_CHANGED_IND = 95,
        
        MIKE_LOGIN_IND = 96,
        
        MIKE_LOGOUT_IND = 97,
        
        MIKE_PARAM_IND = 98,
        
        MIKE_SESSION_START_REQ = 99,
        
        MIKE_SESSION_START_RESP = 100,
        
        MIKE_SESSION_STOP_REQ = 101,
        
        MIKE_SESSION_STOP_IND = 102,
        
        MIKE_SPEAKER_CHANGE_IND = 103,
        
        CAPTURE_OFFLINE_TIMER_IND = 104,
        
        PANEL_CONNECT_REQ = 105,
        
        PANEL_DISCONNECT_REQ = 106,
        
        PANEL_CONNECT_IND = 107,
        
        PANEL_SESSION_ID_IND = 108,
        
        PANEL_GLOBAL_CHANGED_IND = 109,
        
        PANEL_HANDLE_IND = 110,
        
        SEQUENCE_TIMER_IND = 111,
        
        SEQUENCE_START_REQ = 112,
        
        SCHEDULER_TRIGGER_IND = 113,
        
        GET_GLOBALS_REQ = 114,
        
        GET_GLOBALS_CONF = 115,
        
        GLOBALS_CHANGED_IND = 116,
        
        ITF_ADDR_CHANGED_IND = 117,
        
        ITF_BIND_CHANGED_IND = 118,
        
        GET_KEYS_REQ = 119,
        
        GET_KEYS_CONF = 120,
        
        KEYS_CHANGED_IND = 121,
        
        LIC_CHANGED_IND = 122,
        
        GET_COMMON_DSTS_REQ = 123,
        
        GET_COMMON_DSTS_CONF = 124,
        
        COMMON_DSTS_CHANGED_IND = 125,
        
        COMMON_DSTS_INFO_IND = 126,
        
        GET_COMMON_SRCS_REQ = 127,
        
        GET_COMMON_SRCS_CONF = 128,
        
        COMMON_SRCS_CHANGED_IND = 129,
        
        GET_ENDPOINTS_REQ = 130,
        
        GET_ENDPOINTS_CONF = 131,
        
        ENDPOINTS_CHANGED_IND = 132,
        
        LOG_REQ = 133,
        
        LOG_IND = 134,
        
        PROXY_ADD_REQ = 135,
        
        PROXY_REMOVE_REQ = 136,
        
        /// <summary>
        /// PROXY_CHANGED_IND is 137 here but 22 in KER_MESS_ENUM_ZENVOFEN_CTRL.
        /// </summary>
        PROXY_CHANGED_IND = 137,
        
        /// <summary>
        /// SPEAKER_MEASURE_IND is 138 here and 13 in KER_MESS_ENUM_ZENVOFEN_CTRL.
        /// </summary>
        SPEAKER_MEASURE_IND = 138,
        
        DEBUG_IND = 139,
        
        STATISTICS_REQ = 140,
        
        STATISTICS_CONF = 141,
        
        DAY_PLANS_GET_REQ = 142,
        
        DAY_PLANS_GET_CONF = 143,
        
        DAY_PLANS_GET_RECORD_REQ = 144,
        
        DAY_PLANS_GET_RECORD_CONF = 145,
        
        DAY_PLANS_MIDNIGHT_ALARM_IND = 146,
        
        DAY_PLANS_REC_ALARM_IND = 147,
        
        DAY_PLANS_EXECUTE_IND = 148,
        
        DAY_PLANS_FREE_RIDE_DESTROY_IND = 149,
        
        DAY_PLANS_DESTS_CHANGED_IND = 150,
        
        HTTP_DEST_GET_REQ = 151,
        
        HTTP_DEST_IND = 152,
        
        TCP_ALLOC_FREED_IND = 153,
        
        GET_SIP_MIC_CONS_REQ = 154,
        
        GET_SIP_MIC_CONS_CONF = 155,
        
        SIP_MIC_CONS_CHANGED_IND = 156,
        
        SIP_MIC_INFO_IND = 157,
        
        SIP_MIC_KEEP_ALIVE_TIMER_IND = 158,
        
        SDCARD_INIT_REQ = 159,
        
        SDCARD_INIT_CONF = 160,
        
        SDCARD_UPDATE_IND = 161,
        
        SDCARD_UPDATE_PLAY_LIST_IND = 162,
        
        SDCARD_UPDATE_PLAY_LIST_HASH_IND = 163,
        
        SDCARD_SYNC_LIST_REQ = 164,
        
        SDCARD_RESET_FORMAT_REQ = 165,
        
        SDCARD_MAINTAIN_INIFILE_IND = 166,
        
        SDCARD_DELETE_INIFILE_IND = 167,
        
        SDCARD_CREATE_INIFILE_IND = 168,
        
        SDCARD_CREATE_INIFILE_RESP = 169,
        
        SDCARD_COMPUTE_HASH_IND = 170,
        
        SDCARD_COMPUTE_HASH_RESP = 171,
        
        SDCARD_CREATE_PLAY_LIST_IND = 172,
        
        SDCARD_CREATE_PLAY_LIST_RESP = 173,
        
        /// <summary>
        /// AXIS_DEV_INSERT_IND (174) and AXIS_DEV_REMOVE_IND (175) are the last real codes, so a
        /// member appended after them takes 176 and pushes MAX to 177.
        /// </summary>
        AXIS_DEV_INSERT_IND = 174,
        
        AXIS_DEV_REMOVE_IND = 175,
        
        MAX = 176,
        }
    
    /// <summary>
    /// Fifty-six codes, 0 to 55, with MAX = 56, and the default value is
    /// STORAGE_MEDIA_INSERTED_IND. Unlike the _REQ/_CONF pairs elsewhere, many members here carry
    /// no suffix, such as FW_STORE_STARTED or KEYS_CFG.
    /// </summary>
    public enum KER_MESS_ENUM_ZENVOFEN_FW {
        
        STORAGE_MEDIA_INSERTED_IND = 0,
        
        STORAGE_MEDIA_REMOVED_IND = 1,
        
        SCANNER_LOGIN_IND = 2,
        
        SCANNER_SERVER_ACCEPT_IND = 3,
        
        SCANNER_SERVER_DENY_IND = 4,
        
        SCANNER_INIFILE_UPDATE_IND = 5,
        
        SCANNER_IDENTIFY_IND = 6,
        
        SCANNER_RESET_IND = 7,
        
        SCANNER_REMOTE_MNG_LOGOUT_REQ = 8,
        
        SCANNER_DOMAIN_CHANGE_REQ = 9,
        
        SCANNER_DESC_CHANGE_REQ = 10,
        
        AUDIO_CONFIG_CHANNELS_REQ = 11,
        
        AUDIO_CONECT_HANDLE_REQ = 12,
        
        AUDIO_START_RENDER_REQ = 13,
        
        AUDIO_STOP_RENDER_REQ = 14,
        
        /// <summary>
        /// AUDIO_STOP_RENDER_REQ, AUDIO_STOP_RENDER_CONF and AUDIO_STOP_RENDER_IND share a stem and
        /// sit at 14, 15 and 16. AUDIO_QUIT_RENDER_REQ and AUDIO_QUIT_RENDER_CONF follow at 18 and
        /// 19.
        /// </summary>
        AUDIO_STOP_RENDER_CONF = 15,
        
        AUDIO_STOP_RENDER_IND = 16,
        
        AUDIO_EMPTY_RENDER_IND = 17,
        
        AUDIO_QUIT_RENDER_REQ = 18,
        
        AUDIO_QUIT_RENDER_CONF = 19,
        
        AUDIO_START_CAPTURE_REQ = 20,
        
        AUDIO_STOP_CAPTURE_REQ = 21,
        
        AUDIO_SET_RENDER_MODE_REQ = 22,
        
        AUDIO_MEASURE_REQ = 23,
        
        AUDIO_MEASURE_IND = 24,
        
        AUDIO_TEST_RENDER_REQ = 25,
        
        AUDIO_JACK_HYSTERESIS_TIMEOUT_IND = 26,
        
        AUDIO_SET_MUTE_STATE_REQ = 27,
        
        REBOOT_REQ = 28,
        
        FW_STORE_STARTED = 29,
        
        FW_STORE_FINISHED = 30,
        
        DOWNGRADE_V01_05_STARTED = 31,
        
        SDCARD_INIFILE_READY = 32,
        
        SDCARD_INIFILE_STORED = 33,
        
        SDCARD_INIFILE_EXIT = 34,
        
        SDCARD_PLAY_TOUT = 35,
        
        SDCARD_PRESENCE_TOUT = 36,
        
        SDCARD_SYNC_BEGIN = 37,
        
        SDCARD_SYNC_END = 38,
        
        KEYS_CFG = 39,
        
        OFFLINE_CFG = 40,
        
        OFFLINE_START_TOUT = 41,
        
        REMOTE_LOGIN_IND = 42,
        
        REMOTE_LOGIN_RESP = 43,
        
        REMOTE_LOGOUT_IND = 44,
        
        REMOTE_LOGOUT_RESP = 45,
        
        PERIPH_BLINK_REQ = 46,
        
        PERIPH_LED_TOUT = 47,
        
        KEY_DEGLITCH_TOUT = 48,
        
        PERIPH_RELAY_STATE = 49,
        
        KEY_BLINK_REQ = 50,
        
        HW_KEY_TIMEOUT = 51,
        
        HW_LED_TIMEOUT = 52,
        
        ALL_STORAGES_ADDED = 53,
        
        PARAMS_CHANGE_IND = 54,
        
        SDCARD_CHECK_REQ = 55,
        
        /// <summary>
        /// MAX equals the 56 codes above.
        /// </summary>
        MAX = 56,
        }
    
    /// <summary>
    /// Eight codes, 0 to 7, with MAX = 8. Each member repeats the ZENVOFEN_LIC_ prefix, which
    /// KER_MESS_ENUM_ZENVOFEN_CTRL does not do. ZENVOFEN_LIC_FILE_LOAD_REQ and
    /// ZENVOFEN_LIC_FILE_LOAD_CONF are adjacent at 5 and 6.
    /// </summary>
    public enum KER_MESS_ENUM_ZENVOFEN_LIC {
        
        ZENVOFEN_LIC_READY_IND = 0,
        
        ZENVOFEN_LIC_FILE_CHANGE_IND = 1,
        
        ZENVOFEN_LIC_FEATURES_REQUESTED_QTY_CHANGE_IND = 2,
        
        ZENVOFEN_LIC_VALIDITY_CHANGE_IND = 3,
        
        ZENVOFEN_LIC_MY_HANDLE_IND = 4,
        
        ZENVOFEN_LIC_FILE_LOAD_REQ = 5,
        
        ZENVOFEN_LIC_FILE_LOAD_CONF = 6,
        
        ZENVOFEN_LIC_LICENSE_EXPIRATION_UPDATE_IND = 7,
        
        MAX = 8,
        }
    
    /// <summary>
    /// Twenty-three codes, 0 to 22, with MAX = 23. ENABLE_ENUMERATOR_REQ is 0 here, while the
    /// similar ENABLE_ENUMERATOR in KER_MESS_ENUM_NET_SCANNER is 2, so the two must not be compared
    /// by number.
    /// </summary>
    public enum KER_MESS_ENUM_ZENVOFEN_SCANNER {
        
        ENABLE_ENUMERATOR_REQ = 0,
        
        DISABLE_ENUMERATOR_REQ = 1,
        
        CONFIG_ENUMERATOR_REQ = 2,
        
        ENABLE_BONJOUR_ENUMERATOR_REQ = 3,
        
        DISABLE_BONJOUR_ENUMERATOR_REQ = 4,
        
        PRODUCT_PART_APPEAR_IND = 5,
        
        PRODUCT_PART_DISAPPEAR_IND = 6,
        
        DB_REQISTER_REQ = 7,
        
        DB_SPEAKER_UPDATE_IND = 8,
        
        DB_SERVER_UPDATE_IND = 9,
        
        DB_ITF_ADDR_CHANGED_IND = 10,
        
        DB_ITF_BIND_CHANGED_IND = 11,
        
        DB_PRODUCT_PART_UPDATE_REQ = 12,
        
        DB_PRODUCT_PART_UPDATE_END_REQ = 13,
        
        DB_PRODUCT_PART_UPDATE_IND = 14,
        
        /// <summary>
        /// DB_PRODUCT_PART_ACCEPT_REQ and DB_PRODUCT_PART_ACCEPT_CONF are adjacent at 15 and 16.
        /// DB_AXIS_CONTROL_IND and DB_AXIS_CONTROL_RESP pair the same way at 21 and 22.
        /// </summary>
        DB_PRODUCT_PART_ACCEPT_REQ = 15,
        
        DB_PRODUCT_PART_ACCEPT_CONF = 16,
        
        DB_BONJOUR_REGISTER_REQ = 17,
        
        DB_BONJOUR_UPDATE_IND = 18,
        
        DB_BONJOUR_UPDATE_REQ = 19,
        
        DB_BONJOUR_UPDATE_END_REQ = 20,
        
        DB_AXIS_CONTROL_IND = 21,
        
        DB_AXIS_CONTROL_RESP = 22,
        
        MAX = 23,
        }
    
    /// <summary>
    /// A single member at 0 with MAX = 1, the same shape as KER_MESS_ENUM_ZENVOFEN_COMMON_DB.
    /// </summary>
    public enum KER_MESS_ENUM_ZENVOFEN_SERVER_DB {
        
        KER_MESS_ENUM_ZENVOFEN_SERVER_DB_EMPTY = 0,
        
        MAX = 1,
        }
    
    /// <summary>
    /// A single member at 0 with MAX = 1. The numbers match KER_MESS_ENUM_ZENVOFEN_SERVER_DB, and
    /// only the type tells them apart.
    /// </summary>
    public enum KER_MESS_ENUM_ZENVOFEN_WRAPPER_DB {
        
        KER_MESS_ENUM_ZENVOFEN_WRAPPER_DB_EMPTY = 0,
        
        MAX = 1,
        }
    
    /// <summary>
    /// Nine codes, 0 to 8, with MAX = 9. CLIENT_ITERATE_REQ and CLIENT_ITERATE_CONF are adjacent at
    /// 0 and 1. DB_SUBSCRIBE_REQ is 6 here but 15 in KER_MESS_ENUM_SEC.
    /// </summary>
    public enum KER_MESS_ENUM_NET_NTP {
        
        CLIENT_ITERATE_REQ = 0,
        
        CLIENT_ITERATE_CONF = 1,
        
        CLIENT_TIMEOUT_IND = 2,
        
        SERVER_UPDATE_REQ = 3,
        
        CLIENT_UPDATE_REQ = 4,
        
        CLIENT_RESYNC_REQ = 5,
        
        DB_SUBSCRIBE_REQ = 6,
        
        DB_CLIENT_STATUS_REQ = 7,
        
        DB_CLIENT_SUBSCRIBE_IND = 8,
        
        MAX = 9,
        }
    
    /// <summary>
    /// Four codes, 0 to 3, with MAX = 4. The two ENABLE/DISABLE members use no suffix and are
    /// numbered 2 and 3, after the two timer codes.
    /// </summary>
    public enum KER_MESS_ENUM_NET_SCANNER {
        
        TIMER_REQUEST_IND = 0,
        
        TIMER_DISPERSION_IND = 1,
        
        ENABLE_ENUMERATOR = 2,
        
        DISABLE_ENUMERATOR = 3,
        
        MAX = 4,
        }
    
    /// <summary>
    /// Three codes, 0 to 2, with MAX = 3, so 0, 1 and 2 are the only values that name members.
    /// </summary>
    public enum KER_MESS_ENUM_NET_STUN {
        
        NO_RESPONSE_IND = 0,
        
        REFRESH_IND = 1,
        
        EXPIRY_IND = 2,
        
        MAX = 3,
        }
    
    /// <summary>
    /// Three codes, 0 to 2, with MAX = 3. Each member repeats the NET_TCP_ALLOC_ prefix.
    /// </summary>
    public enum KER_MESS_ENUM_NET_TCP_ALLOC {
        
        NET_TCP_ALLOC_SUBSCRIBE_REQ = 0,
        
        NET_TCP_ALLOC_UNSUBSCRIBE_REQ = 1,
        
        NET_TCP_ALLOC_DATA_IND = 2,
        
        MAX = 3,
        }
    
    /// <summary>
    /// Eight codes, 0 to 7, with MAX = 8. OPEN_REQ and OPEN_CONF are adjacent at 0 and 1. DATA_REQ,
    /// DATA_IND and DATA_RESP occupy 3, 4 and 5, with DATA_EMPTY_IND next at 6.
    /// </summary>
    public enum KER_MESS_ENUM_NET_TFTP {
        
        OPEN_REQ = 0,
        
        OPEN_CONF = 1,
        
        CLOSE_REQ = 2,
        
        DATA_REQ = 3,
        
        DATA_IND = 4,
        
        DATA_RESP = 5,
        
        DATA_EMPTY_IND = 6,
        
        ITF_CHANGED_IND = 7,
        
        MAX = 8,
        }
    
    /// <summary>
    /// Five codes, 0 to 4, with MAX = 5. The default value is NNB_RESET_REQ.
    /// </summary>
    public enum KER_MESS_ENUM_NNB {
        
        NNB_RESET_REQ = 0,
        
        NNB_DATA_REQ = 1,
        
        NNB_DATA_IND = 2,
        
        NNB_MARK_IND = 3,
        
        NNB_ERROR_IND = 4,
        
        MAX = 5,
        }
    
    /// <summary>
    /// Two codes, with MAX = 2. The numbers are the same as in KER_MESS_ENUM_NNB_NET, where CONNECT
    /// is 0 and DISCONNECT is 1, so only the enum type separates them.
    /// </summary>
    public enum KER_MESS_ENUM_NNB_HTTP {
        
        NNB_HTTP_CONNECT_IND = 0,
        
        NNB_HTTP_DISCONNECT_IND = 1,
        
        MAX = 2,
        }
    
    /// <summary>
    /// Two codes, with MAX = 2, mirroring KER_MESS_ENUM_NNB_HTTP number for number.
    /// </summary>
    public enum KER_MESS_ENUM_NNB_NET {
        
        NNB_NET_CONNECT_IND = 0,
        
        NNB_NET_DISCONNECT_IND = 1,
        
        MAX = 2,
        }
    
    /// <summary>
    /// Seven codes, 0 to 6, with MAX = 7. NNSL_DAY_INFO_REQ and NNSL_DAY_INFO_CONF are adjacent at
    /// 2 and 3.
    /// </summary>
    public enum KER_MESS_ENUM_NNSL {
        
        NNSL_INIT_IND = 0,
        
        NNSL_DAY_INFO_REGISTER_IND = 1,
        
        NNSL_DAY_INFO_REQ = 2,
        
        NNSL_DAY_INFO_CONF = 3,
        
        NNSL_LOG_EVENT_IND = 4,
        
        NNSL_LOG_KEYVAL_IND = 5,
        
        NNSL_TIMER_IND = 6,
        
        MAX = 7,
        }
    
    /// <summary>
    /// Thirty-one codes, 0 to 30, with MAX = 31. From 0 to 13 each _REQ is even and its _CONF is
    /// the next odd number. The three single codes at 14, 15 and 16 shift this, so from 17 to 30
    /// each _REQ is odd and its _CONF even. A parity test would misclassify one half or the other,
    /// for example PB_UPDATE_TEL_NUM_BY_NAME_REQ = 17.
    /// </summary>
    public enum KER_MESS_ENUM_PB {
        
        PB_SELECT_TEL_NUMS_REQ = 0,
        
        PB_SELECT_TEL_NUMS_CONF = 1,
        
        PB_ADD_TEL_NUM_REQ = 2,
        
        PB_ADD_TEL_NUM_CONF = 3,
        
        PB_MODIFY_TEL_NUM_REQ = 4,
        
        PB_MODIFY_TEL_NUM_CONF = 5,
        
        PB_DELETE_TEL_NUM_REQ = 6,
        
        PB_DELETE_TEL_NUM_CONF = 7,
        
        PB_GET_TEL_NUMS_BY_NAME_PREFIX_REQ = 8,
        
        PB_GET_TEL_NUMS_BY_NAME_PREFIX_CONF = 9,
        
        PB_GET_NAMES_BY_TEL_NUM_PREFIX_REQ = 10,
        
        PB_GET_NAMES_BY_TEL_NUM_PREFIX_CONF = 11,
        
        PB_GET_NAME_BY_TEL_NUM_REQ = 12,
        
        PB_GET_NAME_BY_TEL_NUM_CONF = 13,
        
        PB_STN_TABLE_CHANGE_IND = 14,
        
        PB_DB_READY_IND = 15,
        
        PB_SELECT_RETURNED_IND = 16,
        
        PB_UPDATE_TEL_NUM_BY_NAME_REQ = 17,
        
        PB_UPDATE_TEL_NUM_BY_NAME_CONF = 18,
        
        PB_SELECT_COMMON_TELS_REQ = 19,
        
        PB_SELECT_COMMON_TELS_CONF = 20,
        
        PB_SET_COMMON_TEL_REQ = 21,
        
        PB_SET_COMMON_TEL_CONF = 22,
        
        PB_DELETE_COMMON_TEL_REQ = 23,
        
        PB_DELETE_COMMON_TEL_CONF = 24,
        
        PB_SELECT_COMMON_TEL_NUMS_REQ = 25,
        
        PB_SELECT_COMMON_TEL_NUMS_CONF = 26,
        
        PB_SET_COMMON_TEL_NUM_REQ = 27,
        
        PB_SET_COMMON_TEL_NUM_CONF = 28,
        
        PB_DELETE_COMMON_TEL_NUM_REQ = 29,
        
        PB_DELETE_COMMON_TEL_NUM_CONF = 30,
        
        MAX = 31,
        }
    
    /// <summary>
    /// Five codes, 0 to 4, with MAX = 5. All members repeat the PBHLP_ prefix.
    /// </summary>
    public enum KER_MESS_ENUM_PBHLP {
        
        PBHLP_STN_RETURN_REQ = 0,
        
        PBHLP_TIMER_EXPIRED_IND = 1,
        
        PBHLP_SELECT_RETURN_REQ = 2,
        
        PBHLP_ASSIST_ALL_RETURN_REQ = 3,
        
        PBHLP_ASSIST_KEYS_RETURN_REQ = 4,
        
        MAX = 5,
        }
    
    /// <summary>
    /// A single member at 0 with MAX = 1, the same shape as the other one-member enums.
    /// </summary>
    public enum KER_MESS_ENUM_PRIVATE {
        
        KER_MESS_ENUM_PRIVATE_EMPTY = 0,
        
        MAX = 1,
        }
    
    /// <summary>
    /// Twenty-eight codes, 0 to 27, with MAX = 28. _REQ and _CONF pairs fill 0 to 9 with even
    /// requests. The unpaired SIGNAL_REQ at 10 shifts ACTIVATE_REQ/CONF to 11 and 12 and
    /// DEACTIVATE_REQ/CONF to 13 and 14.
    /// </summary>
    public enum KER_MESS_ENUM_PS_DL_PORT {
        
        SYNC_ON_REQ = 0,
        
        SYNC_ON_CONF = 1,
        
        SYNC_OFF_REQ = 2,
        
        SYNC_OFF_CONF = 3,
        
        POWER_ON_REQ = 4,
        
        POWER_ON_CONF = 5,
        
        POWER_OFF_REQ = 6,
        
        POWER_OFF_CONF = 7,
        
        LED_CONTROL_REQ = 8,
        
        LED_CONTROL_CONF = 9,
        
        SIGNAL_REQ = 10,
        
        ACTIVATE_REQ = 11,
        
        ACTIVATE_CONF = 12,
        
        DEACTIVATE_REQ = 13,
        
        DEACTIVATE_CONF = 14,
        
        ACTIVATE_IND = 15,
        
        DEACTIVATE_IND = 16,
        
        SIGNAL_IND = 17,
        
        /// <summary>
        /// TIMEOUT_IND is 18 here and 0 in KER_MESS_ENUM_ZENVOFEN_AXIS.
        /// </summary>
        TIMEOUT_IND = 18,
        
        CONFIG_IND = 19,
        
        RESTART_IND = 20,
        
        STATISTICS_IND = 21,
        
        DB_CREATE_IND = 22,
        
        DB_DELETE_IND = 23,
        
        DB_PROPERTIES_IND = 24,
        
        HL_DEACTIVE_TOUT = 25,
        
        SLIP_IND = 26,
        
        BER_IND = 27,
        
        MAX = 28,
        }
    
    /// <summary>
    /// Twenty-one codes, 0 to 20, with MAX = 21. The adjacent _REQ/_CONF pairs start at 10:
    /// STACK_CONFIG 10/11, STACK_START 12/13, STACK_STOP 14/15, DB_GET_INFO 16/17 and
    /// DB_GET_INFO_NUMBER 18/19. DB_SUBSCRIBE_COLL_IND is the last code, at 20.
    /// </summary>
    public enum KER_MESS_ENUM_PS_PORT {
        
        DB_SUBSCRIBE_EVENT = 0,
        
        DB_GET_VADDR_REQ = 1,
        
        DB_VADDR_ASSIGN_IND = 2,
        
        DB_SET_STATE_REQ = 3,
        
        DB_LIC_COUNT_CHANGED = 4,
        
        DB_SUBSCRIBE_EVENT_PHYS_KEY = 5,
        
        DB_STACK_CONFIG_IND = 6,
        
        STACK_LOGIN_IND = 7,
        
        STACK_LOGOUT_IND = 8,
        
        STACK_ERROR_IND = 9,
        
        STACK_CONFIG_REQ = 10,
        
        STACK_CONFIG_CONF = 11,
        
        STACK_START_REQ = 12,
        
        STACK_START_CONF = 13,
        
        STACK_STOP_REQ = 14,
        
        STACK_STOP_CONF = 15,
        
        DB_GET_INFO_REQ = 16,
        
        DB_GET_INFO_CONF = 17,
        
        DB_GET_INFO_NUMBER_REQ = 18,
        
        DB_GET_INFO_NUMBER_CONF = 19,
        
        DB_SUBSCRIBE_COLL_IND = 20,
        
        MAX = 21,
        }
    
    /// <summary>
    /// One code at 0 with MAX = 1, so SCHED_TASK_START_IND is also the default value of this type.
    /// </summary>
    public enum KER_MESS_ENUM_SCHED {
        
        SCHED_TASK_START_IND = 0,
        
        MAX = 1,
        }
    
    /// <summary>
    /// One code at 0 with MAX = 1. This matches KER_MESS_ENUM_SCHED by number, so 0 means
    /// SCHEDI_ALARM_FIRED only when read as this type.
    /// </summary>
    public enum KER_MESS_ENUM_SCHEDI {
        
        SCHEDI_ALARM_FIRED = 0,
        
        MAX = 1,
        }
    
    /// <summary>
    /// Fifty-three codes, 0 to 52, with MAX = 53. RELEASE_CREDENTIALS_REQ at 2 and the run from 11
    /// to 14 have no _CONF, which breaks the pairing. From GET_LOGIN_REQ 27 to REVOKE_ACCESS_CONF
    /// 50, each _REQ is odd and is followed by its _CONF.
    /// </summary>
    public enum KER_MESS_ENUM_SEC {
        
        ACQUIRE_CREDENTIALS_REQ = 0,
        
        ACQUIRE_CREDENTIALS_CONF = 1,
        
        RELEASE_CREDENTIALS_REQ = 2,
        
        INITIALIZE_CONTEXT_REQ = 3,
        
        INITIALIZE_CONTEXT_CONF = 4,
        
        MAKE_SIGNATURE_REQ = 5,
        
        MAKE_SIGNATURE_CONF = 6,
        
        ACCEPT_CONTEXT_REQ = 7,
        
        ACCEPT_CONTEXT_CONF = 8,
        
        COMPLETE_AUTH_TOKEN_REQ = 9,
        
        COMPLETE_AUTH_TOKEN_CONF = 10,
        
        DELETE_CONTEXT_REQ = 11,
        
        /// <summary>
        /// SUBSCRIBE_REQ is 12 here and 3 in KER_MESS_ENUM_ZENVOFEN_AXIS.
        /// </summary>
        SUBSCRIBE_REQ = 12,
        
        UNSUBSCRIBE_REQ = 13,
        
        NOTIFY_IND = 14,
        
        /// <summary>
        /// DB_SUBSCRIBE_REQ is 15 here and 6 in KER_MESS_ENUM_NET_NTP. Its DB_SUBSCRIBE_CONF
        /// follows at 16.
        /// </summary>
        DB_SUBSCRIBE_REQ = 15,
        
        DB_SUBSCRIBE_CONF = 16,
        
        DB_SUBSCRIBER_DESTROYED = 17,
        
        DB_NOTIFY_IND = 18,
        
        LOGIN_CHANGED_IND = 19,
        
        PASSW_CHANGED_IND = 20,
        
        QUERY_CONTEXT_ATTR_REQ = 21,
        
        QUERY_CONTEXT_ATTR_CONF = 22,
        
        VERIFY_REQ = 23,
        
        VERIFY_CONF = 24,
        
        ISSUE_PASSWORD_TOKEN_REQ = 25,
        
        ISSUE_PASSWORD_TOKEN_CONF = 26,
        
        GET_LOGIN_REQ = 27,
        
        GET_LOGIN_CONF = 28,
        
        GET_LOGINS_REQ = 29,
        
        GET_LOGINS_CONF = 30,
        
        ADD_LOGIN_REQ = 31,
        
        ADD_LOGIN_CONF = 32,
        
        DROP_LOGIN_REQ = 33,
        
        DROP_LOGIN_CONF = 34,
        
        EDIT_LOGIN_REQ = 35,
        
        EDIT_LOGIN_CONF = 36,
        
        SET_LOGIN_FLAGS_REQ = 37,
        
        SET_LOGIN_FLAGS_CONF = 38,
        
        SET_LOGIN_PASSWORD_REQ = 39,
        
        SET_LOGIN_PASSWORD_CONF = 40,
        
        SET_LOGIN_PUBLIC_KEY_REQ = 41,
        
        SET_LOGIN_PUBLIC_KEY_CONF = 42,
        
        GET_ACCESS_REQ = 43,
        
        GET_ACCESS_CONF = 44,
        
        GET_ACCESS_LIST_REQ = 45,
        
        GET_ACCESS_LIST_CONF = 46,
        
        GRANT_ACCESS_REQ = 47,
        
        GRANT_ACCESS_CONF = 48,
        
        REVOKE_ACCESS_REQ = 49,
        
        REVOKE_ACCESS_CONF = 50,
        
        /// <summary>
        /// ACCEPT_PERIOD_TOUT (51) and DB_RAW_ACCESS_ENABLED (52) follow the last pair without a
        /// suffix, so 51 and 52 are the highest real codes.
        /// </summary>
        ACCEPT_PERIOD_TOUT = 51,
        
        DB_RAW_ACCESS_ENABLED = 52,
        
        /// <summary>
        /// MAX equals the 53 codes above. A new member appended before it needs 53, and MAX then
        /// becomes 54.
        /// </summary>
        MAX = 53,
        }
}

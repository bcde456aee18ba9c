/*
 * Numbers trace ids as int values, mostly by position. Explicit values such as 12, 47, 83 and 273
 * pin the start of a group, and later members count up from there. Inserting a member inside an
 * implicit run shifts every member after it up to the next explicit value. Too many insertions
 * make two members share a number, because C# does not reject duplicate enum values.
 */
namespace TracePrintGenerated
{
    public enum KerDefinesTraceIds : int
    {
        // Kernel services [0,11]
        TIME,
        LOST,
        BINARY,
        STRING,
        DEBUG,
        ASSERT,
        LOG,
        STATE,
        MESSAGE,
        THREAD_MNG,
        /// <summary>
        /// HANDLE_MNG is 10, and the next explicit value is 12, so 11 belongs to no member.
        /// </summary>
        HANDLE_MNG,

        // Kernel system [12,17]
        KER_HEAP_TOP=12,
        KER_HEAP_STAMP,
        KER_HEAP_STAMP_LIMIT,
        CORE_APP_VERSION,
        CORE_TRACENAME,
        CORE_TYPE_SIZES,

        // Msgbroker
        MSGB_MNG_MESS=18,
        MSGB_CORE_MAP_ID_MNG,
        MSGB_CORE_CHAN_STATE,
        MSGB_CORE_CHAN_TXT_DATA,
        MSGB_CORE_OBJECT,
        /// <summary>
        /// MSGB_CORE_OBJECT is 22, so 23, 24 and 25 belong to no member before this 26.
        /// </summary>
        MSGB_CDRI3_FILE_CTRL=26,
        MSGB_CDRI3_FILE_DATA,

        KER_TIME_CORRECT=28,

        SYSTEM_DB_SCHED_RESET_MESS=29,
        SYSTEM_DB_TIME_MESS,
        SYSTEM_DB_TRACE_MESS,

        CDRI3_RM_MSG=32,
        CDRI3_RM_SYSTEM,
        CDRI3_RM_RESOURCE,

        MSGBRC_MESS=35,
        MSGBRC_CDRI_PHYSIC,
        MSGBRC_CDRI_PACKET,
        MSGBRC_CDRI_UNSYNC,
        MSGBRC_CDRI_SLP,
        MSGBRC_CDRI_MLP,
        MSGBRC_CDRI_WRAPPER,
        MSGBRC_CDRI_MSGB,
        MSGBRC_CDRI_MSGB_PIPE,
        MSGBRC_CDRI_MSGB_HL,

        // Msgbroker CTRL [47,50]
        MSGBDB_MESS=47,

        MSGBCTRL_MESS=48,
        MSGBCTRL_CDRI3_CTRL=49,
        MSGBCTRL_CDRI3_DATA=50,

        // NET [51,62]
        NET_MSG=51,
       
        DNS_MESS=52,

        NET_BONJOUR_TRANS=53,

        NET_SCANNER_MSG=54,
        NET_SCANNER_SOCKET=55,

        NET_STUN_MSG=56,
        NET_STUN_SOCKET=57,

        NET_NTP_MSG=58,
        NET_NTP_TRANS=59,
        NET_NTP_CLIENT_ITERATION=60,
        NET_NTP_SERVER_ITERATION=61,
        NET_PCAP_FORWARDER=62,

        // RTSP [63-66]
        RTSP_TRANSPORT=65,
        RTSP_PACKET=66,
        /// <summary>
        /// Counting resumes after 66, so SNMP_MESS is 67 and NET_TCP_ALLOC_MESS below is 69.
        /// </summary>
        SNMP_MESS,        
        SNMP_TRANSPORT,

        // TCP allocation
        NET_TCP_ALLOC_MESS,

        // TFTP
        NET_TFTP_MSG,
        NET_TELNET_TRANS,
        NET_TFTP_SOCK,
        NET_TFTP_FILE,
        NET_TFTP_CON,

        // File system
        FS_MESS,
        FS_STORAGE_STATE,
        FS_STORAGE_MAP_STATE,
        FS_QUOTA,
        FS_FILE,
        /// <summary>
        /// FS_FILE is 79, so 80 to 82 are unused. Adding one member anywhere between SNMP_MESS and
        /// FS_FILE moves FS_FILE to 80 and still fits below this pinned 83.
        /// </summary>
        FS_MEDIUM_MSG=83,
        FS_FAT_CLUSTER,
        FS_FAT_DIR_ENTRY,

        // Media 
        MEDIA_NET_SOURCE_TRANS,
        MEDIA_NET_SOURCE_SURVEY_TRANS,
        MEDIA_MNG_MSG,

        // Web server
        WEB_USER_MESS,

        // Collector
        COLL_MESS,
        COLL_NM_MESS,
        COLL_NM_RELAY,
        COLL_NM_NOTIFY_STATE,
        COLL_PBX_MESS,
        CTI_MESS,
        SCHED_MESS,
        SCHED_MESSI,

        // Database
        DB_ITF_MESS,
        DB_MESS,
        DB_STORAGE_MESS,

        DB_MESS_UM,
        DB_MESS_SCHED,

        DB_CMD,
        DB_CMDST,
        DB_ERROR,
        DB_SYNCLOCK,
        /// <summary>
        /// DB_SYNCLOCK is 106, so 107 and 108 are unused, and SW_MESS below becomes 111.
        /// </summary>
        DB_BAK_STATE=109,
        DB_BAK_TRANS,
        
        // Switch
        SW_MESS,
        SW_MESS_CONTROL,
        SW_MESS_PROVIDER,

        // Controller
        CP_ERROR,
        CP_MESS,
        CPM_MESS,
        CP_CTI_MESS,

        // Sstation
        SS_MESS,
        SSD_MESS,
        CB_MESS,

        SS_HTTPSMS_CALLBACK_MSG,
        SS_HTTPSMS_CALLBACK_DATA,

        // Sipstation
        SP_MESS=126,
        SP_DB_MESS,

        // Callcenter
        CC_ERROR,
        CC_MESS,
        CCR_MESS,
        CCD_MESS,
        CCI_MESS,
        CC_TCON,
        CC_QUEUE_ITEM,
        CC_QUEUE_USER,
        CC_ACD_ITEM,
        CC_ACD_USER,
        CC_MESS_STACK,
        CC_RU_USER,

        // Microstation
        MS_MESS,
        MSD_MESS,
        MS_CON,

        // Advanced Office
        AOC_MESS,

        // Phonebook Helper
        PB_MESS,
        PBHLP_MESS,
        ASSIST_MESS,
        SSI_MESS,
  
        // SmartStation
        SS_CON,
        SS_VPS,
        SS_INFO,
        SS_PLAYER,
        SS_DTMF,
        SS_UR,
        SS_CHANNEL,

        // CallBack
        CB_CON,

        // CallForward
        SS_CF_CON,
        SS_CF_VPS,

        // CallTransfer
        SS_CTC_CON,

        // Media transformers
        SS_RECORDER_TRANS,
        SS_PLAYER_TRANS,
        SS_DTMF_TRANS,
        SS_MODEM_TRANS,

        // Phsyslayer Common
        PS_COMMON_CDRI_CTRL,
        PS_COMMON_CDRI_DATA,
        PS_COMMON_MSG,

        // Phsyslayer Special Ports
        PS_PORT,

        //Phsyslayer GSM
        GSM_MESS,

        // Phsyslayer AvlOne
        AVL_MESS,
        AVL_PORT,
        AVL_CON,

        // Phsyslayer AslOne
        ASL_MESS,
        ASL_PORT,
        ASL_CON,

        // Phsyslayer Bio
        BIO_MESS,
        BIO_CDRI_CTRL,
        BIO_CDRI_DATA,

        // SMTP client
        SMTPC_STATE,
        SMTPC_SOCKET,
        RAWDL_PORT,
        GSM_PORT,
        GSM_CON,


        // SIP
        SIP_MESS,
        SIP_PORT,
        SIP_SOCKET,
        SIP_CON,
        SIP_TRAN,
        SIP_REGISTRAR,
        SIP_PACKET,
        SIP_MSGLOCK,
        SIP_HOOK,
        SIP_STUN,
        SIP_SUBSCR,
        SIP_DLG,
        SIP_REALM,

        // SMTP client
        SMTPC_MESS=198,
        SMTPC_PORT,
        SMTPC_CON,

        // DSS1 PHY Layer
        PS_DL_PORT_MSG=201,
        PS_DL_PORT_DCHAN_CTRL,
        PS_DL_PORT_DCHAN_DATA,
        PS_DL_PORT_STATE,
        PS_DL_PORT_L1_STATE,

        // DSS1 SL Layer
        DSS1IE_PORT_MNG_MESS=209,
        DSS1IE_L1_MESS,
        DSS1IE_MNG_MESS,
        DSS1IE_L2_MESS,
        DSS1IE_L2_INT_MESS,
        DSS1IE_L3_INT_MESS,
        /// <summary>
        /// DSS1IE_L3_INT_MESS is 214, so 215 and 216 are unused.
        /// </summary>
        DSS1IEL3_PORT=217,
        DSS1IEL3_CON_CP,
        DSS1IEL3_CEI,
        DSS1IEL3_CON_Q931,

        // Lang2
        LANG_MESS,

        // Security
        SEC_MESS,
        SEC_CTX,

        // Wrapper
        WRAPPER_CDRI_TRANS,

        // NNB
        NNB_NET_SERVER_MSG=225,
        NNB_NET_CLIENT_MSG,
        NNB_NET_MESS,

        // NNB Ads
        NNB_HTTP_SERVER_MSG,
        NNB_HTTP_CLIENT_MSG,
        NNB_HTTP_MESS,

        // NNSL
        NNSL_MESS=231,
        NNSL_SOCKET_MESS,
        NNSL_LOG,
        NNSL_PACKET,

        // ELLELIX CTI
        CTI_ELLELIX_MESS=235,
        COLL_CTI_ELLELIX_MESS,
        COLL_CTI_ELLELIX_CDRI_STORAGE_MESS,
        COLL_CTI_ELLELIX_CDRI_FILE_MESS,

        ZENVOFEN_MESS=239,
        ZENVOFEN_SCANNER_MSG,

        // Common
        ZENVOFEN_SERVER_CAPTURE,
        ZENVOFEN_SERVER_PLAYLIST,
        ZENVOFEN_SERVER_SIP,
        ZENVOFEN_SERVER_RADIO,
        ZENVOFEN_SERVER_RTPIN,
        ZENVOFEN_SERVER_MIKE,
        ZENVOFEN_SERVER_CONSOLE,
        ZENVOFEN_SERVER_SESSION,
        ZENVOFEN_SERVER_SESSIONOUT,
        ZENVOFEN_SERVER_RENDER,
        ZENVOFEN_SERVER_RTPOUT,

        // Console
        ZENVOFEN_CONSOLE_CAPTURE,
        ZENVOFEN_CONSOLE_PLAYLIST,
        ZENVOFEN_CONSOLE_SIP,
        ZENVOFEN_CONSOLE_SESSION,
        ZENVOFEN_CONSOLE_SESSIONOUT,
        ZENVOFEN_CONSOLE_RENDER,

        // ZenvoFenProxy
        ZENVOFEN_PROXY_SESSION,
        ZENVOFEN_PROXY_SESSIONOUT,

        // Controller
        ZENVOFEN_SERVER_MESS=273,
        ZENVOFEN_STORAGE_RMSG,
        ZENVOFEN_GEN_STATE,
        ZENVOFEN_CAPT_STATE,

        ZENVOFEN_CTRL_LOG_SOCKET_MESS,

        ZENVOFEN_SIP_MIC_SRV,
        ZENVOFEN_SIP_MIC_CLN,
        ZENVOFEN_SIP_MIC_DATA,

        ZENVOFEN_AXIS_MSG,
        ZENVOFEN_AXIS_DEVICE,
        ZENVOFEN_AXIS_DEVICE_HTTP,

        // Ellelix FW
        ZENVOFEN_FW_MNG_CTRL,
        ZENVOFEN_FW_MNG_DATA,
        ZENVOFEN_LIC_MESS,

        ZENVOFEN_FW_MSGB_CONN,
        ZENVOFEN_FW_MSG,

        ZENVOFEN_FW_AUDIO_RENDER,
        ZENVOFEN_FW_AUDIO_RENDER_STATE,
        ZENVOFEN_FW_AUDIO_CAPTURE,

        /// <summary>
        /// ZENVOFEN_FW_AUDIO_CAPTURE is 291, so 292 to 294 are unused.
        /// </summary>
        ZENVOFEN_FW_SDCARD_CDRI=295,
        ZENVOFEN_FW_SDCARD_EVENT,

        /// <summary>
        /// MAX is 296 + 1 = 297, one past the highest id, not the number of members.
        /// </summary>
        MAX
    }
}

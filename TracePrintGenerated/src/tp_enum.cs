namespace TracePrintGenerated {

	/****************************************************************************/
	/* Trace Print Enum Generated 04.10.17                                      */
	/*                                                                          */
	/* Base for files:                                                          */
	/* eSched, eSdp, eSip, eSmtpc, eSnmp                                        */
	/****************************************************************************/

	/*
	 * file - eSched
	 */

	public enum SCHED_E_DAY:int {
		/// <summary>
		/// Members without an explicit value are numbered by position from 0. Inserting or
		/// reordering a member here, or in any enum below, renumbers every later member and changes
		/// which name a stored or traced number maps to.
		/// </summary>
		SUNDAY, // 0-Sunday
		MONDAY, // 1-Monday
		TUESDAY, // 2-Tuesday
		WEDNESDAY, // 3-Wednesday
		THURSDAY, // 4-Thursday
		FRIDAY, // 5-Friday
		SATURDAY, // 6-Saturday
		/// <summary>
		/// MAX is the member count (7), not a day. By the same pattern, each MAX below equals the
		/// number of members before it, so valid values run from 0 to MAX - 1.
		/// </summary>
		MAX, // 7
	};

	// SCHED_DAY enumeration used to build the basic mask values for the bit fields
	[System.Flags]
	public enum SCHED_E_DAYS:int {
		/// <summary>
		/// Each mask is 1 shifted left by the matching SCHED_E_DAY value: SUNDAY 0 gives 1 and
		/// SATURDAY 6 gives 64. All seven days together are 127. There is no member named for zero,
		/// so an empty mask prints as "0".
		/// </summary>
		SUNDAY_MASK          = 1,
		MONDAY_MASK          = 2,
		TUESDAY_MASK         = 4,
		WEDNESDAY_MASK       = 8,
		THURSDAY_MASK        = 16,
		FRIDAY_MASK          = 32,
		SATURDAY_MASK        = 64,
	};

	[System.Flags]
	public enum SCHED_E_FLAG: int {
		MONTHLY_BY_ORDINAL  = 1, // monthly schedule, day mask referenced by calendar sense
	};  // end of enum SCHED_FLAG
	    
	public enum SCHED_E_HOW:int {
	    NONE,    // 0 - Never
	    DAILY,    // 1 - Daily
	    WEEKLY,    // 2 - Weekly
	    MONTHLY,    // 3 - Monthly
	    ONCE,    // 4 - Once
	    MAX, // 5
	};  // end of enum SCHED_HOW
	    
	//enum for calendar months
	public enum SCHED_E_MONTH:int {
	    JANUARY,        // 0  - month of Jan
	    FEBRUARY,        // 1    Feb
	    MARCH,        // 2    Mar
	    APRIL,        // 3    Apr
	    MAY,        // 4    May
	    JUNE,        // 5    Jun
	    JULY,        // 6    Jul
	    AUGUST,        // 7    Aug
	    SEPTEMBER,        // 8    Sep
	    OCTOBER,        // 9    Oct
	    NOVEMBER,        // 10   Nov
	    DECEMBER,        // 11   Dec
	    MAX, // 12
	};
	    
	[System.Flags]
	public enum SCHED_E_MONTHS:int {
	    /// <summary>
	    /// Each bit is 1 shifted left by the SCHED_E_MONTH value: JANUARY 0 gives 1 and DECEMBER 11
	    /// gives 2048. All twelve months together are 4095.
	    /// </summary>
	    JANUARY_OFFSET  = 1,        //   1    Jan
	    FEBRUARY_OFFSET = 2,        //   2    Feb
	    MARCH_OFFSET    = 4,        //   4    Mar
	    APRIL_OFFSET    = 8,        //   8    Apr
	    MAY_OFFSET      = 16,        //   16   May
	    JUNE_OFFSET     = 32,        //   32   Jun
	    JULY_OFFSET     = 64,        //   64   Jul
	    AUGUST_OFFSET   = 128,        //   128  Aug
	    SEPTEMBER_OFFSET= 256,        //   256  Sep
	    OCTOBER_OFFSET  = 512,        //   512  Oct
	    NOVEMBER_OFFSET = 1024,        //   1024 Nov
	    DECEMBER_OFFSET = 2048,        //   2048 Dec
	};
	    
	public enum SCHED_E_ORDINAL:int {
	    NR_1ST,    // 0 - 1st
	    NR_2ND,    // 1 - 2nd
	    NR_3RD,    // 2 - 3rd instance
	    NR_4TH,    // 3 - 4th instance
	    /// <summary>
	    /// LAST has its own value, 4, rather than sharing NR_4TH's 3.
	    /// </summary>
	    LAST,    // 4 - last
	    MAX, // 5
	}; // end enum

	public enum SCHED_E_STATE:int {
	    IDLE,       //0 schedule idle 
	    PREPARE,   //1 schedule task preparing
	    OPEN,      //2 running a schedule task
	    COPY,      //3 copy of schedule task running
	    MAX // 4
	};


	/*
	 * file - eSdp
	 */

	[System.Flags]
	public enum SDP_E_CODEC_INFO:int {
		/// <summary>
		/// The two bits are independent, so both may be set at once (value 3).
		/// </summary>
		IS_OFFER            = 1,
		G723_1H             = 2,
	};

	public enum SDP_E_MEDIA_ATTR:int {
		RTPMAP = 0,
		FMTP = 1,
		PTIME = 2,
		SENDRECV = 3,
		INACTIVE = 4,
		RECVONLY = 5,
		SENDONLY = 6,
		HOLDREQ = 7,
		RETRREQ = 8,
		HOLDED = 9,
		T38_FAX_VERSION = 10,
		T38_MAX_BIT_RATE = 11,
		T38_FAX_FILL_BIT_REMOVAL = 12,
		T38_FAX_TRANSCODING_MMR = 13,
		T38_FAX_TRANSCODING_JBIG = 14,
		T38_FAX_RATE_MANAGEMENT = 15,
		T38_FAX_MAX_BUFFER = 16,
		T38_FAX_MAX_DATAGRAM = 17,
		T38_FAX_UDP_EC = 18,
		MAX = 19
	};

	public enum SDP_E_MEDIA_TRANSPORT:int {
		RTPAVP = 0,
		TCP = 1,
		UDP = 2,
		UDPTL = 3,
		MAX = 4
	};

	public enum SDP_E_MEDIA_TYPE:int {
		AUDIO = 0,	
		VIDEO = 1,	
		APPLICATION = 2,	
		DATA = 3,	
		CONTROL = 4,	
		IMAGE = 5,
		MAX = 6
	};

	public enum SDP_E_RESULT:int {
		/// <summary>
		/// Only OK is 0; the failure results run from 1 to 14 and MAX is 15.
		/// </summary>
		OK = 0,
		BAD_FORMAT = 1,
		BAD_EOL = 2,
		OUT_OF_ORDER = 3,
		INCOMPLETE = 4,
		UNSUPPORTED_NET_TYPE = 5,
		UNSUPPORTED_ADDR_TYPE = 6,
		BAD_ADDR = 7,
		UNSUPPORTED_MEDIA_TYPE = 8,
		UNSUPPORTED_MEDIA_TRANSPORT = 9,
		BAD_MEDIA_PORT = 10,
		BAD_PAYLOAD_TYPE = 11,
		BAD_CLOCK_RATE = 12,
		BAD_PTIME = 13,
		BAD_MEDIA_ATTRIBUTE = 14,
		MAX = 15
	};

	public enum SDP_E_SESSION_ATTR:int {
		/// <summary>
		/// These four directions keep the order they have in SDP_E_MEDIA_ATTR, where each sits 3
		/// higher. SENDRECV 0 here is 3 there, and SENDONLY 3 here is 6 there.
		/// </summary>
		SENDRECV = 0,
		INACTIVE = 1,
		RECVONLY = 2,
		SENDONLY = 3,
		MAX = 4
	};

	public enum SDP_E_T38_ERR_CORRECTION:int {
		NO = 0,
		FEC = 1,
		REDUNDANCY = 2,
		MAX = 3
	};

	public enum SDP_E_T38_RATE_MNGMNT:int {
		INVALID = 0,
		LOCAL_TCF = 1,
		TRANSFERRED_TCF = 2,
		MAX = 3
	};


	/*
	 * file - eSip
	 */

	[System.Flags]
	public enum SIP_B_ALIAS_FLAGS:int {
		PEER_GW               = 1,
	};


	[System.Flags]
	public enum SIP_B_GW_FLAGS:int {
		/// <summary>
		/// The seven flags fill bits 1 to 64 with no gap; all of them together are 127.
		/// </summary>
		REGISTER              = 1,
		DEDICATED_REGISTRAR   = 2,
		OUTBOUND              = 4,
		DNS_SRV               = 8,
		IP_FILTER             = 16,
		KAP_OPT               = 32,
		KAP_NAT               = 64,
	};


	[System.Flags]
	public enum SIP_B_PROXY_FLAGS:int {
		REG_UNIQUE_TERMINAL   = 1,
		OUT_CALL_REG_AWAITING = 2,
	};


	[System.Flags]
	public enum SIP_B_UA_FLAGS:int {
		AUTH_REQUIRED         = 1,
		USE_SHORT_HEADERS     = 2,
		GIVE_OFFER            = 4,
		SMART_URI_ENCODING    = 8,
		/// <summary>
		/// Bits 16 and 512 have no name in this enum. Under [System.Flags], a value whose bits are
		/// all named prints as a list, e.g. 2 | 4 = 6 prints "USE_SHORT_HEADERS, GIVE_OFFER". A
		/// value holding any unnamed bit prints only as its number.
		/// </summary>
		REQUIRE_REL100        = 32,
		ROUTE_BY_TO           = 64,
		REWR_FROM_DOMAIN      = 128,
		REWR_TO_DOMAIN        = 256,
		DISC_TONE             = 1024,
		TX_PASSERTED_IDENTITY = 2048,
		BLF_BY_STATION        = 4096,
		REGISTER_FROM_ADDR    = 8192,
		TX_PPREFERRED_IDENTITY = 16384,
		REWR_PAI_USER         = 32768,
		REWR_PAI_DOMAIN       = 65536,
		WEBSOCKET_SIP         = 131072,
		IGNORE_HISTINFO       = 262144,
		PRESERVE_NAME         = 524288,
	};


	public enum SIP_E_AUTH_MECHANISM:int {
		DIGEST,         // 0 Digest authentication
		MAX // 1
	};


	public enum SIP_E_BROADSOFT_CMD:int {
		EVENT,          // 0 handled as sip-event
		MAX,            // 1
	};


	public enum SIP_E_BROADSOFT_EVENT:int {
		FLASH,          // 0 support of hook flash
		MAX,            // 1
	};


	public enum SIP_E_CON_CALL_STATE:int {
		/// <summary>
		/// NULL is pinned to 0, so a zero-initialised call state reads as NULL. MAX, 21, counts all
		/// members from NULL to SMS_IND.
		/// </summary>
		NULL = 0,           // Null state
		OUT_WAIT_DESTINATION, // Early out states
		OUT_WAIT_CHANNEL, // Early out states
		OUT_INVITING,       // Early out states
		OUT_CLEARING,       // Early out states
		OUT_CONNECT,      // Early out states
		IN_SETUP,         // Early in states
		IN_WAIT_CHANNEL,    // Early in states
		IN_OVERLAP,    // Early in states
		REDIRECT,           // Early in states
		ACTIVE,           // Call is in connnect or active state
		ACTIVE_CLEARING,    // Transition between clearing states
		SWITCH_TO_FAX,      // Transition to switch to ActiveCleraing
		DISCONNECT_TONE,    // Non alerting disconnect tone
		CLEARING_WAIT_ACK,  // Go to CLEARING when dialog in SETUP state
		CLEARING_OFF_HOOK,  // Clearing off-hook station
		CLEARING,           // Possibly temporary off-hook state for station
		SMS_WAIT_DESTINATION, // Early in states
		SMS_REQ,              // Waiting for TCS final resp
		SMS_TERMINAL,         // Established call to terminal
		SMS_IND,              // Established call from terminal
		MAX // 21
	};


	public enum SIP_E_DLG_STATE:int {
		/// <summary>
		/// NULL is 0, so a zero-initialised dialog state reads as NULL; FREE is 7, not 0.
		/// </summary>
		NULL = 0,    // Null state
		TERMINAL, // Both UAC and UAS owned by local SIP stack
		SETUP,    // Dialog is being initialized
		ACTIVE,   // Active and usable dialog
		CLEARING, // Subscription termination is pending
		CLEARING_WAIT,  // Subscription termination state, waiting for final
		CLEARING_TERMINAL,  // Clearing wait in terminal state, e.g. before reboot
		FREE,  // Unused state
		MAX // 8
	};

	public enum SIP_E_DLG_STATE_TYPE:int {
		DLG, // return Dialog state
		UAC, // return UAC state
		UAS, // return UAS state
		MAX // 3
	};


	public enum SIP_E_DLG_TYPE:int {
		UNKNOWN, // 0
		AV, // Audio/Video call
		FAX, // Fax call
		MAX // 3
	};

	public enum SIP_E_DTMF_RX_MODE:int {
		ALL,       // Both Out of Band and inband
		INFO,      // Out of band only (RTP event and SIP INFO)
		MAX // Should shall not be used.
	};

	public enum SIP_E_EVENT:int {
		MESSAGE_SUMMARY,
		DIALOG,
		CHECK_SYNC,
		REBOOT_NOW,
		MAX // 4
	};

	public enum SIP_E_FSM_EVENT:int {
		CANCELLED,
		REJECTED,
		REPLACED,
		LOCAL_BYE,
		REMOTE_BYE,
		ERROR,
		TIMEOUT,
		MAX
	};

	public enum SIP_E_FSM_STATE:int {
		TRYING,
		PROCEEDING,
		EARLY,
		CONFIRMED,
		TERMINATED,
		MAX
	};

	public enum SIP_E_HEADER:int {
		/// <summary>
		/// MAX, 42, counts every header from FROM to RETRY_AFTER, so a table indexed by this enum
		/// needs 42 entries.
		/// </summary>
		FROM,                 // From header with TAG-number automatics
		TO,                // To header
		CALL_ID,                 // Call id to identify parallel INVITES etc.
		CONTACT,                 // Contact header
		CSEQ,                // Call sequence header
		REFER_TO,                // Destination call party
		REPLACES,                // Previous Call
		EXPIRES,                 // Lifetime of request
		REASON,                // Termination reason
		USERAGENT,                // Product name
		SERVER,                // Server name
		MAX_FORWARDS,                // Dialed number matching
		ALLOW,                 // Allowed msg
		ALLOW_EVENTS,                // Allowed events (subscribe/notify)
		ASSERTED_IDENTITY,                // Authenticated asserted id (can't obey)
		PREFERRED_IDENTITY,                // Claim of URI with valid privacy header
		PRIVACY,                 // Ask for avoiding network USER_A
		DIVERSION,                // Provide last forwarding party
		REFERRED_BY,                        // indentifies the source of what a referral was issued
		HISTORY_INFO,                 // Provide verbose diversion info
		AUTHORIZATION,                // Client Authentication
		CALL_INFO,
		EVENT,
		IN_REPLY_TO,
		MIN_EXPIRES,
		PROXY_AUTHENTICATE,
		PROXY_AUTHORIZATION,
		RECORD_ROUTE,
		REPLY_TO,
		REQUIRE,
		ROUTE,
		RSEQ,
		SUBJECT,
		SUPPORTED,
		SUBSCRIPTION_STATE,
		UNSUPPORTED,
		WARNING,
		WWW_AUTHENTICATE,
		CONTENT_TYPE,
		CONTENT_LENGTH,
		X_CDR_ID,
		RETRY_AFTER,
		MAX // 42
	};


	public enum SIP_E_HOOK_STATE:int {
		FREE,    // Hook is not in use
		INIT,    // Hook state after instantiation, not all parameters may be set yet
		ACTIVE,               // Established to SIP/RTP channel
		MAX // 3
	};

	public enum SIP_E_INFO_DTMF_TYPE:int {
		APPLICATION_DTMF,       // application/dtmf
		APPLICATION_DTMF_RELAY, // application/dtmf-relay
		MAX // 2
	};

	public enum SIP_E_INFO_FLASH_TYPE:int {
		APPLICATION_DTMF_RELAY, // Hook action, application/dtmf-relay
		APPLICATION_BROADSOFT,  // Hook action
		MAX // 2
	};

	public enum SIP_E_KAP_OPTION_TYPE:int {
		OPTION,      // 0 Send OPTION
		OPTION_PING, // 1 Send OPTION Ping
		MAX // 2
	};

	public enum SIP_E_MESSAGE_TYPE:int {
		REQUEST, // Message is a request towards peer
		RESPONSE, // Message is a response, with 1-6 code
		FAKE_RESPONSE, // Message is a request from us that we handle localy
		MAX
	};

	public enum SIP_E_METHOD:int {
		ACK = 0,
		BYE,
		CANCEL,
		INVITE,
		OPTIONS,
		REGISTER,
		SUBSCRIBE,
		NOTIFY,
		REFER,
		MESSAGE,
		INFO,
		KEEP_ALIVE,
		MAX
	};

	public enum SIP_E_MIME_TYPE:int {
		APPLICATION_SDP,     
		APPLICATION_SIMPLE_MESSAGE_SUMMARY,
		APPLICATION_DIALOG_INFO_XML,     
		TEXT_PLAIN,
		APPLICATION_DTMF,
		APPLICATION_DTMF_RELAY,
		APPLICATION_BROADSOFT,
		MAX // 7
	};

	public enum SIP_E_MULTILINE:int {
		ACCEPT,
		IGNORE,
		REJECT,
		MAX // 3
	};

	public enum SIP_E_OPTION_TAG:int {
		REPLACES,
		MAX // 1
	};

	public enum SIP_E_PACKET_DIR:int {
		SEND, RECV, MAX
	};

	public enum SIP_E_PARSER_RESULT:int {
		/// <summary>
		/// Only OK is 0, so a zero test alone separates OK from every other result; MAX works out
		/// to 40.
		/// </summary>
		OK = 0,
		INTERNAL_ERROR,
		CONGESTION,
		TRAN_EXCEEDED,
		NOT_IMPLEMENTED,
		BUFFER_OVERRUN,
		NO_CONTENT_LEN,
		DGRAM_SIZE,
		NOT_COMPLETED,
		UNEXPECTED_CHAR,
		EMPTY_VALUE,
		INVALID_VALUE,
		INVALID_URI,
		OUT_OF_RANGE,
		HUGE_CONTENT,
		WRONG_HEADER,
		WRONG_STATUS_CODE,
		VERSION,
		MULTILINE_VALUE,
		STATUS_CODE,
		BAD_VIA,
		NO_VIA,
		TOO_MUCH_VIAS,
		INCOMPLETE,
		UNSUP_ADDR_TYPE,
		DIFFERENT_ADDR_TYPE,
		INVALID_CRED,
		INVALID_AUTH_MECHANISM,
		INVALID_CRED_PARAM,
		UA_NOT_FOUND,
		BRANCH_NOT_FOUND,
		BAD_REQUEST,
		METHOD_NOT_ALLOWED,
		FILTERED,
		UNEXPECTED_DELIMITER,
		MISSING_ATTR_NAME,
		MISSING_EQ,
		MISSING_ATTR_VALUE,
		UNCLOSED_ATTR_VALUE,
		SDP_ERROR,
		MAX
	};


	public enum SIP_E_PB_SOURCE_TYPE:int {
		DISABLED,                 //<! Disabled PhoneBook on this level
		GROUP,                    //<! Create only if there is no pb on UAS level
		USER,                     //<! Create/re-create always
		STATION,
		OWN,
		MAX,
	};


	public enum SIP_E_PORT_GW_STATE:int {
		UNMONITORED,  //!< Used if id_port is a Registrar; may not be used
		NOTRESPONDING,//!< An OPTION has been sent without answer 
		BUSY,         //!< An OPTION answered with busy
		MAIN,    //!< An OPTION answered, priority 1 (valid for backup only)
		UNKNOWN,      //!< Not yet resolved (OPTIONS not sent)
		READY,        //!< An OPTION has been answered, used for IPDC (backup)
		MAX // 6
	};
	  

	public enum SIP_E_PORT_KEEPALIVE_STATE:int {
		OK,
		WAITING,
		MAX
	};


	public enum SIP_E_PORT_READY_STATE:int {
		OFF,         // Port is down
		STUN,    // Port wait for STUN
		REGISTER,    // Port is registering
		OK, // 3      // Port is registered
		MAX
	};


	public enum SIP_E_PORT_STATE:int {
		INIT=0,   //!< Init process, port not yet ready
		READY,    //!< Port ready
		ERROR,    //!< Port not ready, an error has occured
		MAX
	};

	public enum SIP_E_PRIORITY:int {
		NON_URGENT = 0,
		NORMAL,
		URGENT,
		EMERGENCY,
		MAX
	};

	public enum SIP_E_PRIVACY:int {
		NONE = 0,
		ID,
		MAX
	};


	public enum SIP_E_REASON_PROTOCOL:int {
		SIP = 0,
		Q850,
		MAX
	};


	public enum SIP_E_REF_TYPE:int {
		TRAN=0,
		STUN,
		GW,
		MAX
	};


	public enum SIP_E_RESEND_MODE:int {
		NONE=0,    // When no retransmissions are active
		INVITE,    // Last message is a int OR a final error
		NON_INVITE,    // Last message is a OPTIONS, REGISTER, SUBSCRIBE, MESSAGE, since shall not be retried
		PROVISIONAL,    // Last message is a provisional response, only to 4xxfinal, not to 3xx, which will mean NONE
		FINAL,    // Final response retrans, after sending our ACK in response to int
		EXPIRY,    // Expiry resend the request, 0 for success result and 1 for error, NON_INVITE only, see http://tools.ietf.org/html/draft-ietf-sip-sip-views-expiry-00 
		MAX // 6
	};


	public enum SIP_E_RESPONSE_ERROR:int {
		/// <summary>
		/// Values are list positions, not SIP status codes: NOT_FOUND is 4, not 404. Three members
		/// share 481, so the status code alone does not pick one member.
		/// </summary>
		BAD_REQUEST = 0,          //!< 400 Bad Request
		UNAUTHORIZED,          //!< 401 Unauthorized
		PAYMENT_REQUIRED,          //!< 402 Payment Required
		FORBIDDEN,          //!< 403 Forbidden
		NOT_FOUND,          //!< 404 Not Found
		METHOD_NOT_ALLOWED,          //!< 405 Method Not Allowed
		NOT_ACCEPTABLE,          //!< 406 Not Acceptable
		PROXY_AUTH_REQUIRED,          //!< 407 Proxy Authentication Required
		REQUEST_TIMEOUT,          //!< 408 Request Timeout
		GONE,          //!< 410 Gone
		REQUEST_ENTITY_TOO_LONG,          //!< 413 Request Entity Too Long
		REQUEST_URI_TOO_LONG,          //!< 414 Request-URI Too Long
		UNSUPPORTED_MEDIA_TYPE,          //!< 415 Unsupported Media Type
		UNSUPPORTED_URI_SCHEME,          //!< 416 Unsupported URI Scheme
		BAD_EXTENSION,          //!< 420 Bad Extension
		EXTENSION_REQUIRED,          //!< 421 Extension Required
		INTERVAL_TOO_BRIEF,        //!< 423 Interval Too Brief
		TEMPORARILY_UNAVAILABLE,        //!< 480 Temporarily Unavailable
		CALL_DOES_NOT_EXIST,        //!< 481 Call/Transaction Does Not Exist
		TRANSACTION_DOES_NOT_EXIST,        //!< 481 Call/Transaction Does Not Exist
		SUBSCRIPTION_DOES_NOT_EXIST,        //!< 481 Subscription does not exist
		LOOP_DETECT,        //!< 482 Loop Detected
		TOO_MANY_HOPS,        //!< 483 Too Many Hops
		ADDRESS_INCOMPLETE,        //!< 484 Address Incomplete
		AMBIGUOUS,        //!< 485 Ambiguous
		BUSY_HERE,        //!< 486 Busy Here
		REQUEST_TERMINATED,        //!< 487 Request Terminated
		NOT_ACCEPTABLE_HERE,        //!< 488 Not Acceptable Here
		BAD_EVENT,        //!< 489 Bad Event
		REQUEST_PENDING,        //!< 491 Request Pending
		SERVER_INTERNAL_ERROR,        //!< 500 Server Internal Error
		NOT_IMPLEMENTED,        //!< 501 Not Implemented
		BAD_GATEWAY,        //!< 502 Bad Gateway
		SERVICE_UNAVAILABLE,        //!< 503 Service Unavailable
		SERVER_TIMEOUT,        //!< 504 Server Time-Out
		GATEWAY_TIMEOUT,        //!< Gateway Timeout
		VERSION_NOT_SUPPORTED,        //!< 505 Version Not Supported
		MESSAGE_TOO_LARGE,        //!< 513 Message Too Large
		BUSY_EVERYWHERE,        //!< 600 Busy Everywhere
		DECLINE, //!< 603 Decline
		DOES_NOT_EXIST_ANYWHERE, //!< 604 Does Not Exist Anywhere
		NOT_ACCEPTABLE6, //!< 606 Not Acceptable 

		MAX  // 42
	};  // end enum SIP_RESPONSE

	public enum SIP_E_RESPONSE_MASK:int {
		/// <summary>
		/// The value plus 1 is the leading digit of the status code. For example, 486 is class 4,
		/// which is X4FF with value 3.
		/// </summary>
		X1FF,       //!< 1xx INFO Message
		X2FF,       //!< 2xx SUCCESS Message
		X3FF,       //!< 3xx REDIRECTION Message
		X4FF,       //!< 4xx ERROR Message
		X5FF,       //!< 5xx SERVER Message
		X6FF,       //!< 6xx GLOBAL Message
		MAX // 6
	};  // end enum SIP_RESPONSE

	public enum SIP_E_RESPONSE_PROVISIONAL:int {
		/// <summary>
		/// Values are positions, not status codes: RINGING is 1 while its code is 180.
		/// </summary>
		TRYING,          //!< 100 Trying
		RINGING,          //!< 180 Ringing
		SESSION_PROGRESS,          //!< 183 Session Progress
		MAX // 3
	};  // end enum SIP_RESPONSE

	public enum SIP_E_RESPONSE_SUCCESS:int {
		/// <summary>
		/// OK is 0 here, not 200; the position is what gets stored.
		/// </summary>
		OK,                  //!< 200 OK
		CALL_COMPLETED_ELSEWHERE, //641 Call Completed Elseware
		MAX // 2
	};  // end enum SIP_RESPONSE

	public enum SIP_E_STUN_STATE:int {
		OFF,    // Stun is OFF
		IDLE,    // Stun is IDLE, HOLD
		RESOLVE,    // Stun is RESOLVING, attempting to resolve the server domain
		RESPONSE,    // Stun is waiting for response from server
		MAX // 4
	};

	public enum SIP_E_SUBSCRIPTION_STATE:int {
		ACTIVE,
		PENDING,
		TERMINATED,
		MAX // 3
	};

	public enum SIP_E_SUBSCRIPTION_STATE_PARAM:int {
		REASON,         // 0 - activereport,normal,fetch,etc see RFC 3265 section 6.2.3
		EXPIRES,        // 1 - number of seconds until the subscription expires
		RETRY_AFTER,    // 2 - seconds before the subscriber can retry - only for terminated status
		MAX // 3
	};

	public enum SIP_E_SUBSCR_STATE:int {
		FREE = 0,
		LOOKUP,
		HOOK,
		ACTIVE,
		CLEANING,
		MAX
	};

	public enum SIP_E_SUBSCR_STATE_REASON:int {
		ACTIVE = 0,
		MAX
	};

	public enum SIP_E_TERM_DHCP_HANDLING:int {
		NONE = 0,     // Don't handle update of settings from DHCP
		FIXED,        // Accept update of settings from DHCP and then print them
		DYNAMIC,      // Handle update of settings from DHCP, log change in TP, print in Gui
		MAX
	};

	public enum SIP_E_TERM_FW_VERSION:int {
		LESS_70, // Termination software version is < 7.0.X
		MORE_71, // Termination software version is > 7.1.X  No OPTION to GW for checking is needed
		MAX // 2
	};

	public enum SIP_E_TRANSPORT:int {
		/// <summary>
		/// UDP is 1 and TCP is 2 here, but 0 and 1 in SIP_E_UA_TRANSPORT. A plain cast between the
		/// two enums therefore lands on a different transport.
		/// </summary>
		UDPTCP, // Legacy
		UDP,
		TCP,
		NAPTR,
		MAX
	};

	public enum SIP_E_TRAN_STATE:int {
		NULL = 0,    // Transport without any destination
		RESOLVE,    // Resolve destination from domain
		GWTARGET,    // Gateway target need setup
		GWTRANSPORT,    // Gateway transport need setup
		READY,    // Ready for traffic
		CLEARING,    // Transport is clearing down (can be combined with other states)
		MAX
	};

	public enum SIP_E_UAC_STATE:int {
		IDLE = 0,
		/// <summary>
		/// IDLE is 0 and MAX, 11, counts through REDIRECT; reordering changes every traced UAC
		/// state number.
		/// </summary>
		INVITE,    // ACK will be sent
		INVITE_ASK_OFFER,    // ACK sent with SDP offer, await SDP answer
		INVITE_GOT_OFFER,    // ACK sent without SDP offer, waiting for UAS (our) SDP answer
		INVITE_SELECTION,    // Direction and codec are specified (ACK and SDP are sent)
		INVITE_HOLDREQ,    // Direction is sendonly, no ACK sent
		INVITE_RETRREQ,    // Direction is recvonly, no ACK sent
		CANCEL,    // Cancel active - distinguishing between CANCEL type
		CANCEL_WAIT_INVITE,    // Cancel is pending, waiting for INVITE response to send CANCEL
		BYE,    // Check this state to distinguish remote BYE
		REDIRECT,    // INVITE reject, ACK received, waiting to send BYE
		MAX // 11
	};

	public enum SIP_E_UAS_STATE:int {
		/// <summary>
		/// IDLE is 0 and MAX, 10, counts through FLASH.
		/// </summary>
		IDLE = 0,
		INVITE,    // Other party INVITES with offer
		INVITE_HOLDRETR,    // Remote HOLD/RETRIEVE request response needed
		INVITE_ASK_OFFER,    // Client SDP offer needed
		INVITE_SELECTION,    // Client SDP offer/stream/codec  selection needed
		ACK,    // INVITE accepted, ACK with our SDP answer is expected (the SDP ANSWER we may have sent in INVITE response)
		ACK_SELECTION,    // ACK received from the other party, maybe with SDP ANSWER our SDP offer, direction and codec needed
		ACK_CLEARING,    // ACK received, but no more selection possible
		REFER,    // REFER complete, response needed
		FLASH,    // INFO message with 'flash' or application/dtmf-relay 'flash'
		MAX // 10
	};

	public enum SIP_E_UA_TRANSPORT:int {
		/// <summary>
		/// UDP is 0 here but 1 in SIP_E_TRANSPORT, so the two enums cannot be cast into each other.
		/// </summary>
		UDP,
		TCP,
		MAX
	};

	public enum SIP_E_UA_TYPE:int {
		PROXY,     // Proxy registration and call control (SIP proxy)
		GATEWAY,     // gateway specific call control (PSTN gateway)
		MAX
	}; // 2

	public enum SIP_E_URI_CALLERID:int {
		PAI, // Global/local from P-Asserted-Identity header (default)
		FROM, // Global/local from From header
		MAX
	};

	public enum SIP_E_URI_SCHEME:int {
		INVALID,
		SIP,
		SIPS,
		TEL,
		MAX // 4
	};

	public enum SIP_E_URI_USER_TYPE:int {
		UNSPEC,
		PHONE,
		MAX
	};

	public enum SIP_E_VIA_METHOD:int {
		OWN_IP = 0,     // Use IP address that Ergo gets from IP layer
		OWN_FQDN,     // Use FQDN that Ergo resolves <own-adress>:param
		FIXED_PUBLIC,     // Use the preconfigured <own-adress>:port
		STUN,     // Used in a so far undefined way
		MAX
	};

	[System.Flags]
	public enum SIP_M_PORT_DNS:int {
		/// <summary>
		/// The NAPTR and SRV bits sit in the low byte. ADDR_UDP_BASE (256) and ADDR_TCP_BASE
		/// (65536) are the lowest bits of the second and third bytes, well clear of them.
		/// </summary>
		NAPTR                 = 1,
		SRV_UDP               = 2,
		SRV_TCP               = 4,
		// ADDR_UDP/ADDR_TCP are only used from/to sipTransaction:
		ADDR_UDP_BASE         = 256,
		ADDR_TCP_BASE         = 65536,
	};

	/*
	 * file - eSmtpc
	 */

	public enum SMTPC_E_CON_STATE:int {
		NULL,            //!< 0 Null state
		MSG_REQ,         //!< Request to send
		MSG_IND,         //!< Indication of received message
		MAX // 3
	};


	public enum SMTPC_E_TRAN_STATE:int {
		/// <summary>
		/// States are listed in the order the SMTP exchange runs, from CONNECTING 0 to QUIT 12,
		/// with MAX 13.
		/// </summary>
		CONNECTING,      //!< 0 Wait for permition to proceed
		CONNECTED,       //!<   Connected, wait for permitions to proceed
		EHLO,            //!<   Send HELO/EHLO msg
		AUTH,            //!<   Send AUTH LOGIN
		USERNAME,        //!<   Send user name (optional)
		PASSWORD,        //!<   Send user password (optional)
		MAIL,            //!<   Send MAIL FROM and RCPT TO
		RCPT,            //!<   Send RCPT TO
		DATA,            //!<   Send DATA
		BODY,            //!<   Send BODY
		END,             //!<   Send END of DATA
		RSET,            //!<   Send RSET before sending QUIT
		QUIT,            //!<   Send QUIT
		MAX // 13
	};


	/*
	 * file - eSnmp
	 */

	[System.Flags]
	public enum SNMP_B_OBJECT_ENTRY_FLAG:int {
		IMPLIED          = 1,    // to be implied = yes or no
	};


	/*
	 * application types == ordinal minus  first node specific type (0x700)
	 */
	public enum SNMP_E_APP_TYPE:int {
		/// <summary>
		/// As the note above says, the node-specific type code is 0x700 plus this value. For
		/// example, TIMETICKS 3 becomes 0x703 (1795).
		/// </summary>
		IP_ADDRESS       = 0,
		COUNTER          = 1,
		UNSIGNED32       = 2,
		TIMETICKS        = 3,
		OPAQUE           = 4,
		NSAP             = 5,
		COUNTER64        = 6,
		UINTEGER         = 7,
		FLOAT            = 8,
		DOUBLE           = 9,
		INTEGER64        = 10,
		UNSIGNED64       = 11,
		MAX // 12
	};

	/*
	 * snmp options
	 *
	 * for SNMPv3 / USM
	 */
	public enum SNMP_E_AUTHENTICATION:int {
		/// <summary>
		/// NONE is 0, so a zero-initialised setting means no authentication.
		/// </summary>
		NONE    = 0,
		MD5     = 1,
		SHA     = 2,
		MAX // 3
	};

	public enum SNMP_E_ENGINE_ID_FORMAT:int {
		UNUSED,
		IPV4,    // Unsused in 2.5
		IPV6,    // Unsused in 2.5
		MAC,      // Unsused in 2.5
		TEXT,
		OCTETS,   // Unsused in 2.5
		MAX
	};

	public enum SNMP_E_ENGINE_STATE:int {
		UNDISCOVERED=0, // context engine id has not been discovered
		DISCOVERING,    // discovery message has been sent, awaiting report
		UNSYNCHRONIZED, // discovered, however no synchronized time information
		SYNCHRONIZING,  // sync with sent request, waiting for response
		SYNCHRONIZED,   // all set and ready to roll !
		MAX // 5
	};

	public enum SNMP_E_ERROR_STATUS:int {
		/// <summary>
		/// Numbered as the SNMP error-status field, 0 to 18, so a status read from a PDU maps
		/// straight to a member.
		/// </summary>
		OK                     = 0,
		TOO_BIG                = 1,
		NO_SUCH_NAME           = 2,
		BAD_VALUE              = 3,
		READ_ONLY              = 4,
		GEN_ERR                = 5,
		NO_ACCESS              = 6,
		WRONG_TYPE             = 7,
		WRONG_LENGTH           = 8,
		WRONG_ENCODING         = 9,
		WRONG_VALUE            = 10,
		NO_CREATION            = 11,
		INCONSISTENT_VALUE     = 12,
		RESOURCE_UNAVAILABLE   = 13,
		COMMIT_FAILED          = 14,
		UNDO_FAILED            = 15,
		AUTHORIZATION_ERROR    = 16,
		NO_WRITEABLE           = 17,
		INCONSISTENT_NAME      = 18,
		MAX // 19
	};

	public enum SNMP_E_NOTIFY_TYPE:int {
		TRAP,
		INFORM_REQ,
		MAX // 2
	};

	public enum SNMP_E_OBJECT_ACCESS:int {
		NOT_ACCESSIBLE,
		ACCESSIBLE_FOR_NOTIFY,
		READ_ONLY,
		READ_WRITE,
		READ_CREATE,
		MAX // 5
	};

	public enum SNMP_E_OBJECT_ENTRY_TYPE:int {
		VOID,       // unused
		INT,
		UINT,
		REAL,
		DATETIME,
		TIMESTAMP,
		ARRAY,      // unused
		IPADDR,
		CHAR,
		PCHAR,
		IMAGE,
		MAX
	};

	public enum SNMP_E_OBJECT_MIB_TYPE:int {
		OBJECT,
		VARIABLE,
		TABLE,
		GROUP,
		NOTIFICATION,
		NOTIFICATION_GROUP,
		MAX
	};

	public enum SNMP_E_OBJECT_STATUS:int {
		CURRENT,
		DEPRECATED,
		OBSOLETE,
		MAX
	};

	public enum SNMP_E_OBJECT_SYNTAX_TYPE:int {
		BASIC,
		RANGE,
		SIZE,
		ENUM,
		BITS,
		VARIABLE,
		TABLE,
		NOTIFY,
		GROUP,
		MAX
	};

	public enum SNMP_E_PDU_MESS:int {
		/// <summary>
		/// Numbers follow the SNMP PDU type tags. OBSOLETE1 keeps slot 4 so that GET_BULK_REQUEST
		/// stays at 5; dropping it would shift every later value.
		/// </summary>
		GET_REQUEST      = 0 ,
		GET_NEXT_REQUEST = 1 ,
		RESPONSE         = 2 ,
		SET_REQUEST      = 3 ,
		OBSOLETE1        = 4 ,
		GET_BULK_REQUEST = 5 ,
		INFORM_REQUEST   = 6 ,
		TRAP             = 7 ,
		REPORT           = 8 ,
		MAX // 9
	};

	public enum SNMP_E_PDU_STATE:int {
		/// <summary>
		/// MAX, 12, counts NULL through DESTROY.
		/// </summary>
		NULL,           // Nothing
		AUTHORIZE,      // do stuff er...
		GET,            // get request being await
		SET,            // set request
		RESPONSE,       // response pending
		NOTIFY,         // trap send pending
		DISCOVERY,      // request discovery (report)
		TIMESYNC,       // request time sync
		AWAIT_TIMESYNC, // sent
		AWAIT_DISCOVERY,// sent
		DELETE,         // self destruct to remove when async processing complete
		DESTROY,        // destroy the guy - ptr should be null'd
		MAX // 12
	};

	public enum SNMP_E_PRIVACY:int {
		/// <summary>
		/// NONE is 0, so a zero-initialised setting means no privacy.
		/// </summary>
		NONE = 0,
		DES  = 1,
		AES  = 2,
		MAX // 3
	};

	/*
	 * SNMP security level enumerations
	 *
	 * See SNMPv3 RFC-2271
	 */
	public enum SNMP_E_SECURITY_LEVEL:int {
		reserved     = 0, // wrong!  should be noauth = 1 this is here to try;
		/// <summary>
		/// Levels run from 1, the lowest, to 3, the highest, as in SNMPv3; 0 lies outside the three
		/// levels.
		/// </summary>
		noAuthNoPriv = 1, // noauth/nopriv (user must be configured for noauth!)
		authNoPriv   = 2, // auth=yes only - used to trap up mislabelled noauth
		authPriv     = 3, // auth plus privacy checking
		MAX
	};

	public enum SNMP_E_SECURITY_MODEL:int {
		/// <summary>
		/// Values 0 to 3 follow the SNMP security model numbers, with USM at 3.
		/// </summary>
		ANY,
		SNMPv1,
		SNMPv2c,
		USM,
		MAX
	};

	public enum SNMP_E_VAR_BIND:int {
		/// <summary>
		/// Values 0 to 2 follow the SNMP varbind exception tags noSuchObject, noSuchInstance and
		/// endOfMibView.
		/// </summary>
		NO_SUCH_OBJECT   = 0 ,
		NO_SUCH_INSTANCE = 1 ,
		END_OF_MIB_VIEW  = 2 ,
		MAX // 3
	};

	public enum SNMP_E_VERSION:int {
		/// <summary>
		/// VERSION_1 is 0, VERSION_2c is 1 and VERSION_3 is 3, equal to the version numbers carried
		/// in an SNMP message.
		/// </summary>
		VERSION_1,       // SNMP_VERSION_1
		VERSION_2c,       // SNMP_VERSION_2c
		VERSION_2u,       // SNMP_VERSION_2u
		VERSION_3,       // SNMP_VERSION_3
		MAX
	};


	/*
	 * file - spiPcmStream7121
	 */

	public enum SPI_OPERATION_RESULT:int {
		OK,
		OVERRUN,
		ABORTED,
		ANOTHER_PENDING,
		TOO_LONG,
		MAX,
	}; // end enum


	/*
	 * file - sp
	 */

	// Call list names type setting
	public enum SP_E_CALL_LIST_TYPE:int {
		/// <summary>
		/// DEFAULT is -1, outside 0 to MAX - 1, so a range check against MAX alone lets it through
		/// and negatives need their own test. A zero-initialised field holds NAME_TIME, not
		/// DEFAULT. The same holds for SP_E_DF, SP_E_DM, SP_E_INCOMING_TYPE and SP_E_INFO_TYPE.
		/// </summary>
		DEFAULT = -1,
		NAME_TIME = 0 , // 0 - name and time
		NUMBER_TIME = 1 , // 1 - number and time
		NAME_LIST = 2 , // 2 - name list
		NUMBER_LIST = 3 , // 3 - number list
		MAX // 4
	};

	// Date format setting
	public enum SP_E_DF:int {
		DEFAULT = -1,
		DDMMYY = 0 , // 0
		MMDDYY = 1 , // 1
		MAX // 2
	};

	// Dialog menu type
	public enum SP_E_DM:int {
		/// <summary>
		/// DEFAULT is -1 as in SP_E_CALL_LIST_TYPE; the first real choice is 0 and MAX is 16.
		/// </summary>
		DEFAULT = -1,
		ELEPHANT = 0 , // 0
		TROUBLE = 1 , // 1
		BIG_TROUBLE = 2 , // 2
		LIGHTHOUSE = 3 , // 3
		ON_THE_FLY = 4 , // 4
		BLUE_SKY = 5 , // 5
		BIG_LIGHTHOUSE = 6 , // 6
		BLOMPT = 7 , // 7
		MOONWAVE = 8 , // 8
		BERLIN_PHONE = 9 , // 9
		NIGHTINGALE = 10 , // 10
		MELODY = 11 , // 11
		DECENT = 12 , // 12
		GIRAPH = 13 , // 13
		BUZZER = 14 , // 14
		MOSQUIDO = 15 , //15
		MAX // 16
	};


	// Extender options
	public enum SP_E_EXTENDER_TYPE:int {
		/// <summary>
		/// NONE is 0, so a zero-initialised field means no extender.
		/// </summary>
		NONE = 0 , // 0 - no extender
		SIEMENS_16 = 1 , // 1 
		SIEMENS_90 = 2 , // 2
		SIEMENS_18 = 3 , // 3
		STARPOINT_38 = 4 , // 4
		HIP_8_KEYS = 5 , // 5
		HIP_16_KEYS = 6 , // 6
		HIP_INFOPANEL = 7 , // 7
		YEALINK_EXP40 = 8 , // 8
		HTEK_UC46 = 9 , // 9
		MAX // 10
	};

	[System.Flags]
	public enum SP_E_FLAGS:int {
		/// <summary>
		/// Independent bits; both together are 3.
		/// </summary>
		STATE_TRANSFER         = 1 ,
		PB_EDIT                = 2 ,
	};


	// Function options setting for mobile
	public enum SP_E_FUNCTION:int {
		/// <summary>
		/// Unlike the other SP enums, DEFAULT here is 0, so a zero-initialised field already holds
		/// DEFAULT.
		/// </summary>
		DEFAULT = 0,
		ESC = 1 , // 1
		FLASH = 2 , // 2
		STATE = 3 , // 3
		INTERCOM = 4 , // 4
		PHONE_LIST = 5 , // 5
		MUTE = 6 , // 6
		REDIAL = 7 , // 7
		HANDSFREE = 8 , // 8
		MISSED_CALLS = 9 , // 9
		DIALED_CALLS = 10 , // 10
		RECIEVED_CALLS = 11 , // 11
		NO_FUNCTION = 12 , // 12
		NEW_MESSAGES = 13 , // 13
		PROFILES = 14 , // 14
		ACTIVATE_PROFILE = 15 , // 15
		CALL_SLOT = 16 , // 16
		CLIR = 17 , // 17
		DND = 18 , //18
		MONITOR = 19 , // 19
		AUTO_ANSWER = 20, // 20
		PUSH_TO_TALK = 21, // 21
		MAX // 22
	};


	// own incoming call enum
	public enum SP_E_INCOMING_TYPE:int {
		DEFAULT = -1,
		CLIP = 0 , // 0 - Name or number
		CLIP_CPN = 1 , // 1 - Name only
		CLIP_CPN_LIST = 2 , // 2 - Name with number or without
		MAX // 3
	};

	// own info type enum
	public enum SP_E_INFO_TYPE:int {
		DEFAULT = -1,
		NAME = 0 , // 0 - Display name
		NUMBER = 1 , // 1 - Phone number
		PROFILE = 2 , // 2 - Profile
		NAME_PROFILE = 3 , // 3 - Display name and Profule
		NUMBER_PROFILE = 4 , // 4 - Phone number and Profile
		NAME_NUMBER = 5 , // 5 - Display name and Phone number
		MAX // 6 
	};

} // TracePrintGenerated

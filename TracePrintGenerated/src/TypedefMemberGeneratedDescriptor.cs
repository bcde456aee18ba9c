/*
 * System supplies ValueType for the Desc array; System.Runtime.InteropServices supplies
 * StructLayout and MarshalAs.
 */
using System;
using System.Runtime.InteropServices;

namespace TracePrintGenerated {
/// <summary>
/// Describes one typedef: the type id it introduces, the type it aliases, its array and pointer
/// shape, optional trace formatting strings and a trace address. Sequential layout makes the
/// declared field order the unmanaged order, so reordering fields changes any marshaled form even
/// though the constructor assigns by name.
/// </summary>
[StructLayout (LayoutKind.Sequential)]
public struct TypedefMemberGeneratedDescriptor {
	/// <summary>
	/// In every entry of Desc this is the enum member whose name is passed as Name, e.g. CP_CR with
	/// "CP_CR", or KER_T_SIZE_ with "KER_T_SIZE_".
	/// </summary>
	public KerDefinesGeneratedTypes TypedefTypeId; // Type id of the typedef
	public string Name; // Name of the typedef
	/// <summary>
	/// The referenced type can itself be a typedef listed in Desc, so finding the underlying type
	/// may take several hops: CP_TID (Desc[1]) refers to CP_CR, and CP_CR (Desc[0]) refers to
	/// KER_T_U32. In every such entry here, the referenced typedef sits at a lower index than the
	/// entry that uses it.
	/// </summary>
	public KerDefinesGeneratedTypes MemberTypeId; // Type id the typedef refers to
	/// <summary>
	/// Declared before PointerDepth but passed after it to the constructor, so in an argument list
	/// "0, 64" means pointer depth 0 and 64 elements. An entry with -1 can still describe an array
	/// when its member type is an array typedef, as NET_A_MAC_ADDR does through ETH_T_MAC_ADDR.
	/// </summary>
	public int ArraySize; // Size of array, -1 indicates no fixed size array
	/// <summary>
	/// Every entry in Desc passes 0 here, so no listed typedef adds a pointer level of its own.
	/// </summary>
	public int PointerDepth; // Depth of pointer, 0 indicates no pointer
	/// <summary>
	/// All four trace strings are null in every Desc entry, so any code reading these fields from
	/// the table has to accept null.
	/// </summary>
	public string TraceFormat; // Trace format for a typedef member
	public string TraceArgs; // Trace arguments for a typedef member
	public string TraceTopAttrFormat; // Trace format with attributes for a typedef member
	public string TraceTopAttrArgs; // Trace arguments with attributes for a typedef member
	/// <summary>
	/// Passed between TraceArgs and TraceTopAttrFormat in the constructor, unlike the field order,
	/// and set to -1 in every entry of Desc.
	/// </summary>
	public int TraceLine; // Trace line in the header
	/// <summary>
	/// Most entries use KerDefinesTraceAddresses.MAX; only six carry another value: CdriType,
	/// SwChannel, Q931_Sapi, Q931_Tei, Q931_Ces and Q931_Cr.
	/// </summary>
	public KerDefinesTraceAddresses TraceAddress; // Trace address
	/// <summary>
	/// False in every entry of Desc. The field itself has no MarshalAs attribute, so if the struct
	/// is marshaled it gets the default bool marshaling for fields; the U1 attribute on the
	/// constructor parameter does not change that.
	/// </summary>
	public bool OffsetPointer; // Indicates whether the trace address is an offset pointer
	/// <summary>
	/// Holds all 90 descriptors, filled by the static constructor at indices 0 to 89 with no gaps;
	/// the position is only insertion order, and nothing here maps a type id to an index, so lookup
	/// by id means scanning. Elements are stored as System.ValueType, so each struct is boxed: a
	/// reader unboxes with a cast such as (TypedefMemberGeneratedDescriptor)Desc[1] and gets a
	/// copy, and changing that copy leaves the table unchanged. The length is fixed; writing index
	/// 90 throws IndexOutOfRangeException, and an unfilled slot stays null, which an unboxing cast
	/// rejects with NullReferenceException.
	/// </summary>
	public static System.ValueType[] Desc = new ValueType[90];
	/// <summary>
	/// Runs once, before Desc is first read and before any instance is created through the type.
	/// The array initializer on Desc has already run, so each assignment below writes into the
	/// 90-slot array. An exception thrown here leaves the type unusable for the rest of the
	/// process, with each later access raising TypeInitializationException.
	/// </summary>
	static TypedefMemberGeneratedDescriptor () {
		// Arguments follow the constructor, not the field order: type id, name, member type,
		// pointer depth 0, array size -1, trace format null, trace args null, trace line -1,
		// attribute format null, attribute args null, address MAX, offset flag false. So CP_CR is
		// a plain alias of KER_T_U32 with no array, pointer or trace data.
		Desc [0] = new TypedefMemberGeneratedDescriptor (KerDefinesGeneratedTypes.CP_CR, "CP_CR", KerDefinesGeneratedTypes.KER_T_U32, 0, -1, null, null, -1, null, null, KerDefinesTraceAddresses.MAX, false);
		// CP_TID aliases CP_CR rather than a base type, so resolving it goes through Desc[0] to
		// reach KER_T_U32.
		Desc [1] = new TypedefMemberGeneratedDescriptor (KerDefinesGeneratedTypes.CP_TID, "CP_TID", KerDefinesGeneratedTypes.CP_CR, 0, -1, null, null, -1, null, null, KerDefinesTraceAddresses.MAX, false);
		Desc [2] = new TypedefMemberGeneratedDescriptor (KerDefinesGeneratedTypes.CP_DSTHND, "CP_DSTHND", KerDefinesGeneratedTypes.KER_T_U32, 0, -1, null, null, -1, null, null, KerDefinesTraceAddresses.MAX, false);
		Desc [3] = new TypedefMemberGeneratedDescriptor (KerDefinesGeneratedTypes.PS_T_VIRT_ADDR, "PS_T_VIRT_ADDR", KerDefinesGeneratedTypes.KER_T_U32, 0, -1, null, null, -1, null, null, KerDefinesTraceAddresses.MAX, false);
		Desc [4] = new TypedefMemberGeneratedDescriptor (KerDefinesGeneratedTypes.PS_T_PHYS_ADDR, "PS_T_PHYS_ADDR", KerDefinesGeneratedTypes.KER_T_U32, 0, -1, null, null, -1, null, null, KerDefinesTraceAddresses.MAX, false);
		Desc [5] = new TypedefMemberGeneratedDescriptor (KerDefinesGeneratedTypes.HW_T_ID, "HW_T_ID", KerDefinesGeneratedTypes.KER_T_U32, 0, -1, null, null, -1, null, null, KerDefinesTraceAddresses.MAX, false);
		Desc [6] = new TypedefMemberGeneratedDescriptor (KerDefinesGeneratedTypes.HW_T_ERROR, "HW_T_ERROR", KerDefinesGeneratedTypes.KER_T_U32, 0, -1, null, null, -1, null, null, KerDefinesTraceAddresses.MAX, false);
		Desc [7] = new TypedefMemberGeneratedDescriptor (KerDefinesGeneratedTypes.SW_T_TDM_CHANNEL_ID, "SW_T_TDM_CHANNEL_ID", KerDefinesGeneratedTypes.KER_T_U16, 0, -1, null, null, -1, null, null, KerDefinesTraceAddresses.MAX, false);
		Desc [8] = new TypedefMemberGeneratedDescriptor (KerDefinesGeneratedTypes.FS_T_SIZE, "FS_T_SIZE", KerDefinesGeneratedTypes.KER_T_S64, 0, -1, null, null, -1, null, null, KerDefinesTraceAddresses.MAX, false);
		Desc [9] = new TypedefMemberGeneratedDescriptor (KerDefinesGeneratedTypes.CDRI_T_TID, "CDRI_T_TID", KerDefinesGeneratedTypes.KER_T_U32, 0, -1, null, null, -1, null, null, KerDefinesTraceAddresses.MAX, false);
		Desc [10] = new TypedefMemberGeneratedDescriptor (KerDefinesGeneratedTypes.KER_T_THREAD_TYPE_ID, "KER_T_THREAD_TYPE_ID", KerDefinesGeneratedTypes.KER_T_INT, 0, -1, null, null, -1, null, null, KerDefinesTraceAddresses.MAX, false);
		Desc [11] = new TypedefMemberGeneratedDescriptor (KerDefinesGeneratedTypes.KER_T_MSGB_TRACE_CON_REF, "KER_T_MSGB_TRACE_CON_REF", KerDefinesGeneratedTypes.KER_T_U32, 0, -1, null, null, -1, null, null, KerDefinesTraceAddresses.MAX, false);
		Desc [12] = new TypedefMemberGeneratedDescriptor (KerDefinesGeneratedTypes.KER_T_TIME_STAMP, "KER_T_TIME_STAMP", KerDefinesGeneratedTypes.KER_T_U64, 0, -1, null, null, -1, null, null, KerDefinesTraceAddresses.MAX, false);
		Desc [13] = new TypedefMemberGeneratedDescriptor (KerDefinesGeneratedTypes.KER_T_LANG_ID, "KER_T_LANG_ID", KerDefinesGeneratedTypes.KER_T_U16, 0, -1, null, null, -1, null, null, KerDefinesTraceAddresses.MAX, false);
		Desc [14] = new TypedefMemberGeneratedDescriptor (KerDefinesGeneratedTypes.KER_T_TRACE_CORE_ID, "KER_T_TRACE_CORE_ID", KerDefinesGeneratedTypes.KER_T_U16, 0, -1, null, null, -1, null, null, KerDefinesTraceAddresses.MAX, false);
		Desc [15] = new TypedefMemberGeneratedDescriptor (KerDefinesGeneratedTypes.KER_T_TRACE_ID, "KER_T_TRACE_ID", KerDefinesGeneratedTypes.KER_T_U16, 0, -1, null, null, -1, null, null, KerDefinesTraceAddresses.MAX, false);
		Desc [16] = new TypedefMemberGeneratedDescriptor (KerDefinesGeneratedTypes.KER_T_ADDRESS_ID, "KER_T_ADDRESS_ID", KerDefinesGeneratedTypes.KER_T_U16, 0, -1, null, null, -1, null, null, KerDefinesTraceAddresses.MAX, false);
		Desc [17] = new TypedefMemberGeneratedDescriptor (KerDefinesGeneratedTypes.KER_T_TRACE_TIME, "KER_T_TRACE_TIME", KerDefinesGeneratedTypes.KER_T_U32, 0, -1, null, null, -1, null, null, KerDefinesTraceAddresses.MAX, false);
		Desc [18] = new TypedefMemberGeneratedDescriptor (KerDefinesGeneratedTypes.KER_E_TZID, "KER_E_TZID", KerDefinesGeneratedTypes.KER_T_U32, 0, -1, null, null, -1, null, null, KerDefinesTraceAddresses.MAX, false);
		Desc [19] = new TypedefMemberGeneratedDescriptor (KerDefinesGeneratedTypes.KER_T_TZDB, "KER_T_TZDB", KerDefinesGeneratedTypes.KER_T_U32, 0, -1, null, null, -1, null, null, KerDefinesTraceAddresses.MAX, false);
		// Here the fifth argument is 64, so KER_A_HANDLE_NAME is a fixed array of 64 KER_T_CHAR
		// elements with pointer depth 0.
		Desc [20] = new TypedefMemberGeneratedDescriptor (KerDefinesGeneratedTypes.KER_A_HANDLE_NAME, "KER_A_HANDLE_NAME", KerDefinesGeneratedTypes.KER_T_CHAR, 0, 64, null, null, -1, null, null, KerDefinesTraceAddresses.MAX, false);
		Desc [21] = new TypedefMemberGeneratedDescriptor (KerDefinesGeneratedTypes.KER_T_IE_ID, "KER_T_IE_ID", KerDefinesGeneratedTypes.KER_T_S32, 0, -1, null, null, -1, null, null, KerDefinesTraceAddresses.MAX, false);
		Desc [22] = new TypedefMemberGeneratedDescriptor (KerDefinesGeneratedTypes.KER_T_IE_LEN, "KER_T_IE_LEN", KerDefinesGeneratedTypes.KER_T_U32, 0, -1, null, null, -1, null, null, KerDefinesTraceAddresses.MAX, false);
		Desc [23] = new TypedefMemberGeneratedDescriptor (KerDefinesGeneratedTypes.KER_T_UUID_NODE, "KER_T_UUID_NODE", KerDefinesGeneratedTypes.KER_T_U8, 0, 6, null, null, -1, null, null, KerDefinesTraceAddresses.MAX, false);
		Desc [24] = new TypedefMemberGeneratedDescriptor (KerDefinesGeneratedTypes.KER_T_PACKED_UUID, "KER_T_PACKED_UUID", KerDefinesGeneratedTypes.KER_T_U8, 0, 16, null, null, -1, null, null, KerDefinesTraceAddresses.MAX, false);
		// An array of 5 elements whose element type KER_T_TRACE_ID is defined at Desc[15] as
		// KER_T_U16, so each element resolves to KER_T_U16 after one hop.
		Desc [25] = new TypedefMemberGeneratedDescriptor (KerDefinesGeneratedTypes.CDRI_A_TRACE_OBJECT_ARRAY, "CDRI_A_TRACE_OBJECT_ARRAY", KerDefinesGeneratedTypes.KER_T_TRACE_ID, 0, 5, null, null, -1, null, null, KerDefinesTraceAddresses.MAX, false);
		// First entry with a specific trace address, CdriType, instead of MAX; its member type
		// CDRI_E_TYPE does not appear as a TypedefTypeId in Desc.
		Desc [26] = new TypedefMemberGeneratedDescriptor (KerDefinesGeneratedTypes.CDRI_T_TYPE, "CDRI_T_TYPE", KerDefinesGeneratedTypes.CDRI_E_TYPE, 0, -1, null, null, -1, null, null, KerDefinesTraceAddresses.CdriType, false);
		Desc [27] = new TypedefMemberGeneratedDescriptor (KerDefinesGeneratedTypes.CDRI3_S_MEDIA_RTP_AUDIO_PROPS, "CDRI3_S_MEDIA_RTP_AUDIO_PROPS", KerDefinesGeneratedTypes.MEDIA_S_RTP_AUDIO_PROPS, 0, -1, null, null, -1, null, null, KerDefinesTraceAddresses.MAX, false);
		Desc [28] = new TypedefMemberGeneratedDescriptor (KerDefinesGeneratedTypes.CDRI3_T_MEDIA_PBX_XCON_CONFERENCE_ID, "CDRI3_T_MEDIA_PBX_XCON_CONFERENCE_ID", KerDefinesGeneratedTypes.KER_T_INT, 0, -1, null, null, -1, null, null, KerDefinesTraceAddresses.MAX, false);
		Desc [29] = new TypedefMemberGeneratedDescriptor (KerDefinesGeneratedTypes.MSGBDB_T_CHAN_REF, "MSGBDB_T_CHAN_REF", KerDefinesGeneratedTypes.KER_T_INT, 0, -1, null, null, -1, null, null, KerDefinesTraceAddresses.MAX, false);
		Desc [30] = new TypedefMemberGeneratedDescriptor (KerDefinesGeneratedTypes.MSGBDB_T_CON_REF, "MSGBDB_T_CON_REF", KerDefinesGeneratedTypes.KER_T_U32, 0, -1, null, null, -1, null, null, KerDefinesTraceAddresses.MAX, false);
		Desc [31] = new TypedefMemberGeneratedDescriptor (KerDefinesGeneratedTypes.MSGBCTRL_T_REF, "MSGBCTRL_T_REF", KerDefinesGeneratedTypes.KER_T_U32, 0, -1, null, null, -1, null, null, KerDefinesTraceAddresses.MAX, false);
		Desc [32] = new TypedefMemberGeneratedDescriptor (KerDefinesGeneratedTypes.NET_T_IP_TOS, "NET_T_IP_TOS", KerDefinesGeneratedTypes.KER_T_INT, 0, -1, null, null, -1, null, null, KerDefinesTraceAddresses.MAX, false);
		// 256 KER_T_CHAR elements, the largest array size in the table.
		Desc [33] = new TypedefMemberGeneratedDescriptor (KerDefinesGeneratedTypes.NET_A_DNS_DOMAIN_NAME, "NET_A_DNS_DOMAIN_NAME", KerDefinesGeneratedTypes.KER_T_CHAR, 0, 256, null, null, -1, null, null, KerDefinesTraceAddresses.MAX, false);
		Desc [34] = new TypedefMemberGeneratedDescriptor (KerDefinesGeneratedTypes.FS_A_FAT_SHORT_ENTRY_NAME, "FS_A_FAT_SHORT_ENTRY_NAME", KerDefinesGeneratedTypes.KER_T_CHAR, 0, 12, null, null, -1, null, null, KerDefinesTraceAddresses.MAX, false);
		Desc [35] = new TypedefMemberGeneratedDescriptor (KerDefinesGeneratedTypes.MEDIA_T_TIME, "MEDIA_T_TIME", KerDefinesGeneratedTypes.KER_T_S64, 0, -1, null, null, -1, null, null, KerDefinesTraceAddresses.MAX, false);
		Desc [36] = new TypedefMemberGeneratedDescriptor (KerDefinesGeneratedTypes.MEDIA_T_PERCENT, "MEDIA_T_PERCENT", KerDefinesGeneratedTypes.KER_T_LONG, 0, -1, null, null, -1, null, null, KerDefinesTraceAddresses.MAX, false);
		Desc [37] = new TypedefMemberGeneratedDescriptor (KerDefinesGeneratedTypes.RTP_A_PAYLOAD_TYPE_MAP, "RTP_A_PAYLOAD_TYPE_MAP", KerDefinesGeneratedTypes.KER_T_INT, 0, 4, null, null, -1, null, null, KerDefinesTraceAddresses.MAX, false);
		Desc [38] = new TypedefMemberGeneratedDescriptor (KerDefinesGeneratedTypes.COLL_T_FEATURE_ID, "COLL_T_FEATURE_ID", KerDefinesGeneratedTypes.KER_T_UINT, 0, -1, null, null, -1, null, null, KerDefinesTraceAddresses.MAX, false);
		Desc [39] = new TypedefMemberGeneratedDescriptor (KerDefinesGeneratedTypes.COLL_T_TID, "COLL_T_TID", KerDefinesGeneratedTypes.KER_T_U32, 0, -1, null, null, -1, null, null, KerDefinesTraceAddresses.MAX, false);
		Desc [40] = new TypedefMemberGeneratedDescriptor (KerDefinesGeneratedTypes.CTI_IE_S_FORWARDING_TYPE, "CTI_IE_S_FORWARDING_TYPE", KerDefinesGeneratedTypes.IE_S_FORWARDING_TYPE, 0, -1, null, null, -1, null, null, KerDefinesTraceAddresses.MAX, false);
		Desc [41] = new TypedefMemberGeneratedDescriptor (KerDefinesGeneratedTypes.CTI_IE_S_DEST, "CTI_IE_S_DEST", KerDefinesGeneratedTypes.CC_S_DEST, 0, -1, null, null, -1, null, null, KerDefinesTraceAddresses.MAX, false);
		Desc [42] = new TypedefMemberGeneratedDescriptor (KerDefinesGeneratedTypes.CTI_IE_S_FNR_TOUT, "CTI_IE_S_FNR_TOUT", KerDefinesGeneratedTypes.IE_S_FNR_TOUT, 0, -1, null, null, -1, null, null, KerDefinesTraceAddresses.MAX, false);
		Desc [43] = new TypedefMemberGeneratedDescriptor (KerDefinesGeneratedTypes.ETH_T_MAC_ADDR, "ETH_T_MAC_ADDR", KerDefinesGeneratedTypes.KER_T_U8, 0, 6, null, null, -1, null, null, KerDefinesTraceAddresses.MAX, false);
		Desc [44] = new TypedefMemberGeneratedDescriptor (KerDefinesGeneratedTypes.MD5_A_HASH, "MD5_A_HASH", KerDefinesGeneratedTypes.KER_T_U8, 0, 16, null, null, -1, null, null, KerDefinesTraceAddresses.MAX, false);
		Desc [45] = new TypedefMemberGeneratedDescriptor (KerDefinesGeneratedTypes.MD5_A_HASH_STRING, "MD5_A_HASH_STRING", KerDefinesGeneratedTypes.KER_T_U8, 0, 33, null, null, -1, null, null, KerDefinesTraceAddresses.MAX, false);
		Desc [46] = new TypedefMemberGeneratedDescriptor (KerDefinesGeneratedTypes.SHA1_A_HASH, "SHA1_A_HASH", KerDefinesGeneratedTypes.KER_T_U8, 0, 20, null, null, -1, null, null, KerDefinesTraceAddresses.MAX, false);
		Desc [47] = new TypedefMemberGeneratedDescriptor (KerDefinesGeneratedTypes.T_MD5_HASH, "T_MD5_HASH", KerDefinesGeneratedTypes.KER_T_U8, 0, 16, null, null, -1, null, null, KerDefinesTraceAddresses.MAX, false);
		Desc [48] = new TypedefMemberGeneratedDescriptor (KerDefinesGeneratedTypes.T_SHA1_HASH, "T_SHA1_HASH", KerDefinesGeneratedTypes.KER_T_U8, 0, 20, null, null, -1, null, null, KerDefinesTraceAddresses.MAX, false);
		Desc [49] = new TypedefMemberGeneratedDescriptor (KerDefinesGeneratedTypes.KER_T_SIZE_, "KER_T_SIZE_", KerDefinesGeneratedTypes.KER_T_UINT, 0, -1, null, null, -1, null, null, KerDefinesTraceAddresses.MAX, false);
		Desc [50] = new TypedefMemberGeneratedDescriptor (KerDefinesGeneratedTypes.DB_T_TABLE_ID, "DB_T_TABLE_ID", KerDefinesGeneratedTypes.KER_T_U32, 0, -1, null, null, -1, null, null, KerDefinesTraceAddresses.MAX, false);
		Desc [51] = new TypedefMemberGeneratedDescriptor (KerDefinesGeneratedTypes.DB_T_TIME_COND_ID, "DB_T_TIME_COND_ID", KerDefinesGeneratedTypes.KER_T_U32, 0, -1, null, null, -1, null, null, KerDefinesTraceAddresses.MAX, false);
		Desc [52] = new TypedefMemberGeneratedDescriptor (KerDefinesGeneratedTypes.DB_T_TID, "DB_T_TID", KerDefinesGeneratedTypes.KER_T_U32, 0, -1, null, null, -1, null, null, KerDefinesTraceAddresses.MAX, false);
		Desc [53] = new TypedefMemberGeneratedDescriptor (KerDefinesGeneratedTypes.DB_H_CURSOR, "DB_H_CURSOR", KerDefinesGeneratedTypes.KER_T_U32, 0, -1, null, null, -1, null, null, KerDefinesTraceAddresses.MAX, false);
		Desc [54] = new TypedefMemberGeneratedDescriptor (KerDefinesGeneratedTypes.DB_T_RECORD_REVISION, "DB_T_RECORD_REVISION", KerDefinesGeneratedTypes.KER_T_U32, 0, -1, null, null, -1, null, null, KerDefinesTraceAddresses.MAX, false);
		Desc [55] = new TypedefMemberGeneratedDescriptor (KerDefinesGeneratedTypes.DB_T_PAGE_NR, "DB_T_PAGE_NR", KerDefinesGeneratedTypes.KER_T_U32, 0, -1, null, null, -1, null, null, KerDefinesTraceAddresses.MAX, false);
		// DB_T_PAGE_SIZE refers to KER_T_SIZE_, defined at Desc[49] as KER_T_UINT, so it takes two
		// hops to reach a type that is not itself in the table.
		Desc [56] = new TypedefMemberGeneratedDescriptor (KerDefinesGeneratedTypes.DB_T_PAGE_SIZE, "DB_T_PAGE_SIZE", KerDefinesGeneratedTypes.KER_T_SIZE_, 0, -1, null, null, -1, null, null, KerDefinesTraceAddresses.MAX, false);
		Desc [57] = new TypedefMemberGeneratedDescriptor (KerDefinesGeneratedTypes.DB_T_LOG_NR, "DB_T_LOG_NR", KerDefinesGeneratedTypes.KER_T_U32, 0, -1, null, null, -1, null, null, KerDefinesTraceAddresses.MAX, false);
		Desc [58] = new TypedefMemberGeneratedDescriptor (KerDefinesGeneratedTypes.DB_T_SECTOR_NR, "DB_T_SECTOR_NR", KerDefinesGeneratedTypes.KER_T_U32, 0, -1, null, null, -1, null, null, KerDefinesTraceAddresses.MAX, false);
		Desc [59] = new TypedefMemberGeneratedDescriptor (KerDefinesGeneratedTypes.GSM_S_PORT_CONFIG, "GSM_S_PORT_CONFIG", KerDefinesGeneratedTypes.GSM_S_PORT_CONFIG_R08, 0, -1, null, null, -1, null, null, KerDefinesTraceAddresses.MAX, false);
		// NET_A_MAC_ADDR has array size -1 of its own but refers to ETH_T_MAC_ADDR at Desc[43], an
		// array of 6 KER_T_U8, so its element count has to be taken from the referenced entry.
		Desc [60] = new TypedefMemberGeneratedDescriptor (KerDefinesGeneratedTypes.NET_A_MAC_ADDR, "NET_A_MAC_ADDR", KerDefinesGeneratedTypes.ETH_T_MAC_ADDR, 0, -1, null, null, -1, null, null, KerDefinesTraceAddresses.MAX, false);
		Desc [61] = new TypedefMemberGeneratedDescriptor (KerDefinesGeneratedTypes.NET_T_TCPUDP_PORT, "NET_T_TCPUDP_PORT", KerDefinesGeneratedTypes.KER_T_U16, 0, -1, null, null, -1, null, null, KerDefinesTraceAddresses.MAX, false);
		Desc [62] = new TypedefMemberGeneratedDescriptor (KerDefinesGeneratedTypes.NET_A_IP_ADDR, "NET_A_IP_ADDR", KerDefinesGeneratedTypes.KER_T_U8, 0, 16, null, null, -1, null, null, KerDefinesTraceAddresses.MAX, false);
		// SW_T_CHANNEL_ID refers to another typedef (HW_T_ID at Desc[5], itself KER_T_U32) and
		// also carries the SwChannel trace address; that address is stored on this entry only,
		// while HW_T_ID keeps MAX.
		Desc [63] = new TypedefMemberGeneratedDescriptor (KerDefinesGeneratedTypes.SW_T_CHANNEL_ID, "SW_T_CHANNEL_ID", KerDefinesGeneratedTypes.HW_T_ID, 0, -1, null, null, -1, null, null, KerDefinesTraceAddresses.SwChannel, false);
		Desc [64] = new TypedefMemberGeneratedDescriptor (KerDefinesGeneratedTypes.SW_T_RESOURCE_ID, "SW_T_RESOURCE_ID", KerDefinesGeneratedTypes.KER_T_U32, 0, -1, null, null, -1, null, null, KerDefinesTraceAddresses.MAX, false);
		// SW_T_RESOURCE_ADDR refers to PS_T_PHYS_ADDR at Desc[4], which aliases KER_T_U32.
		Desc [65] = new TypedefMemberGeneratedDescriptor (KerDefinesGeneratedTypes.SW_T_RESOURCE_ADDR, "SW_T_RESOURCE_ADDR", KerDefinesGeneratedTypes.PS_T_PHYS_ADDR, 0, -1, null, null, -1, null, null, KerDefinesTraceAddresses.MAX, false);
		Desc [66] = new TypedefMemberGeneratedDescriptor (KerDefinesGeneratedTypes.SW_T_PROGRESS_TONE_PATTERN, "SW_T_PROGRESS_TONE_PATTERN", KerDefinesGeneratedTypes.KER_T_U32, 0, -1, null, null, -1, null, null, KerDefinesTraceAddresses.MAX, false);
		// This entry and the next both alias KER_T_INT; entries may share a member type as long as
		// each has its own TypedefTypeId.
		Desc [67] = new TypedefMemberGeneratedDescriptor (KerDefinesGeneratedTypes.T_SS_SCTRL_OBJECT_NOTIFY_KEY, "T_SS_SCTRL_OBJECT_NOTIFY_KEY", KerDefinesGeneratedTypes.KER_T_INT, 0, -1, null, null, -1, null, null, KerDefinesTraceAddresses.MAX, false);
		Desc [68] = new TypedefMemberGeneratedDescriptor (KerDefinesGeneratedTypes.AOC_T_CREDIT_NOTIFY_KEY, "AOC_T_CREDIT_NOTIFY_KEY", KerDefinesGeneratedTypes.KER_T_INT, 0, -1, null, null, -1, null, null, KerDefinesTraceAddresses.MAX, false);
		Desc [69] = new TypedefMemberGeneratedDescriptor (KerDefinesGeneratedTypes.IE_T_PS_PORT_STACK_ID, "IE_T_PS_PORT_STACK_ID", KerDefinesGeneratedTypes.PS_PORT_PROTOCOL_STACK_ID, 0, -1, null, null, -1, null, null, KerDefinesTraceAddresses.MAX, false);
		Desc [70] = new TypedefMemberGeneratedDescriptor (KerDefinesGeneratedTypes.IE_T_PS_PORT_TYPE_ID, "IE_T_PS_PORT_TYPE_ID", KerDefinesGeneratedTypes.PS_PORT_TYPE_ID, 0, -1, null, null, -1, null, null, KerDefinesTraceAddresses.MAX, false);
		Desc [71] = new TypedefMemberGeneratedDescriptor (KerDefinesGeneratedTypes.GSM_T_CALL_ID, "GSM_T_CALL_ID", KerDefinesGeneratedTypes.KER_T_S32, 0, -1, null, null, -1, null, null, KerDefinesTraceAddresses.MAX, false);
		Desc [72] = new TypedefMemberGeneratedDescriptor (KerDefinesGeneratedTypes.SIP_A_TRACE_STRING, "SIP_A_TRACE_STRING", KerDefinesGeneratedTypes.KER_T_CHAR, 0, 80, null, null, -1, null, null, KerDefinesTraceAddresses.MAX, false);
		Desc [73] = new TypedefMemberGeneratedDescriptor (KerDefinesGeneratedTypes.SIP_T_TID, "SIP_T_TID", KerDefinesGeneratedTypes.KER_T_INT, 0, -1, null, null, -1, null, null, KerDefinesTraceAddresses.MAX, false);
		Desc [74] = new TypedefMemberGeneratedDescriptor (KerDefinesGeneratedTypes.PS_T_DL_PORT_SYNC_SOURCE, "PS_T_DL_PORT_SYNC_SOURCE", KerDefinesGeneratedTypes.KER_T_U8, 0, -1, null, null, -1, null, null, KerDefinesTraceAddresses.MAX, false);
		// Entries 75 to 78 each carry their own Q931 trace address; 75 to 77 alias KER_T_S8 and 78
		// aliases KER_T_U16.
		Desc [75] = new TypedefMemberGeneratedDescriptor (KerDefinesGeneratedTypes.DSS1IE_T_SAPI, "DSS1IE_T_SAPI", KerDefinesGeneratedTypes.KER_T_S8, 0, -1, null, null, -1, null, null, KerDefinesTraceAddresses.Q931_Sapi, false);
		Desc [76] = new TypedefMemberGeneratedDescriptor (KerDefinesGeneratedTypes.DSS1IE_T_TEI, "DSS1IE_T_TEI", KerDefinesGeneratedTypes.KER_T_S8, 0, -1, null, null, -1, null, null, KerDefinesTraceAddresses.Q931_Tei, false);
		Desc [77] = new TypedefMemberGeneratedDescriptor (KerDefinesGeneratedTypes.DSS1IE_T_CES, "DSS1IE_T_CES", KerDefinesGeneratedTypes.KER_T_S8, 0, -1, null, null, -1, null, null, KerDefinesTraceAddresses.Q931_Ces, false);
		Desc [78] = new TypedefMemberGeneratedDescriptor (KerDefinesGeneratedTypes.DSS1IE_T_Q931_CR, "DSS1IE_T_Q931_CR", KerDefinesGeneratedTypes.KER_T_U16, 0, -1, null, null, -1, null, null, KerDefinesTraceAddresses.Q931_Cr, false);
		// This entry and the next five refer to DSS1IE structure types, none of which appears as a
		// TypedefTypeId in Desc, so resolution through the table stops at the member type itself.
		Desc [79] = new TypedefMemberGeneratedDescriptor (KerDefinesGeneratedTypes.IE_T_DSS1IE_L2_ADR, "IE_T_DSS1IE_L2_ADR", KerDefinesGeneratedTypes.DSS1IE_S_L2_ADR, 0, -1, null, null, -1, null, null, KerDefinesTraceAddresses.MAX, false);
		Desc [80] = new TypedefMemberGeneratedDescriptor (KerDefinesGeneratedTypes.IE_T_DSS1IE_Q931_CR, "IE_T_DSS1IE_Q931_CR", KerDefinesGeneratedTypes.DSS1IE_S_Q931_CR, 0, -1, null, null, -1, null, null, KerDefinesTraceAddresses.MAX, false);
		Desc [81] = new TypedefMemberGeneratedDescriptor (KerDefinesGeneratedTypes.IE_T_DSS1IE_L2_PORT_CONFIG, "IE_T_DSS1IE_L2_PORT_CONFIG", KerDefinesGeneratedTypes.DSS1IE_S_L2_PORT_CONFIG, 0, -1, null, null, -1, null, null, KerDefinesTraceAddresses.MAX, false);
		Desc [82] = new TypedefMemberGeneratedDescriptor (KerDefinesGeneratedTypes.IE_T_DSS1IE_MNG_PORT_CONFIG, "IE_T_DSS1IE_MNG_PORT_CONFIG", KerDefinesGeneratedTypes.DSS1IE_S_MNG_PORT_CONFIG, 0, -1, null, null, -1, null, null, KerDefinesTraceAddresses.MAX, false);
		Desc [83] = new TypedefMemberGeneratedDescriptor (KerDefinesGeneratedTypes.IE_T_DSS1IE_L2_SAP_CONFIG, "IE_T_DSS1IE_L2_SAP_CONFIG", KerDefinesGeneratedTypes.DSS1IE_S_L2_SAP_CONFIG, 0, -1, null, null, -1, null, null, KerDefinesTraceAddresses.MAX, false);
		Desc [84] = new TypedefMemberGeneratedDescriptor (KerDefinesGeneratedTypes.IE_T_DSS1IE_TERMINAL_CONFIG, "IE_T_DSS1IE_TERMINAL_CONFIG", KerDefinesGeneratedTypes.DSS1IE_S_TERMINAL_CONFIG, 0, -1, null, null, -1, null, null, KerDefinesTraceAddresses.MAX, false);
		Desc [85] = new TypedefMemberGeneratedDescriptor (KerDefinesGeneratedTypes.SEC_T_ACCESS, "SEC_T_ACCESS", KerDefinesGeneratedTypes.KER_T_U32, 0, -1, null, null, -1, null, null, KerDefinesTraceAddresses.MAX, false);
		Desc [86] = new TypedefMemberGeneratedDescriptor (KerDefinesGeneratedTypes.NNB_E_AOC_STATE, "NNB_E_AOC_STATE", KerDefinesGeneratedTypes.KER_T_U8, 0, -1, null, null, -1, null, null, KerDefinesTraceAddresses.MAX, false);
		Desc [87] = new TypedefMemberGeneratedDescriptor (KerDefinesGeneratedTypes.KER_T_HANDLE_WIN, "KER_T_HANDLE_WIN", KerDefinesGeneratedTypes.KER_T_U32, 0, -1, null, null, -1, null, null, KerDefinesTraceAddresses.MAX, false);
		Desc [88] = new TypedefMemberGeneratedDescriptor (KerDefinesGeneratedTypes.KER_T_HANDLE_LINAPP, "KER_T_HANDLE_LINAPP", KerDefinesGeneratedTypes.KER_T_U32, 0, -1, null, null, -1, null, null, KerDefinesTraceAddresses.MAX, false);
		// Last slot of the 90-element array; adding an entry after it needs the length in the Desc
		// initializer raised to match.
		Desc [89] = new TypedefMemberGeneratedDescriptor (KerDefinesGeneratedTypes.KER_T_HANDLE_ST, "KER_T_HANDLE_ST", KerDefinesGeneratedTypes.KER_P_VOID, 0, -1, null, null, -1, null, null, KerDefinesTraceAddresses.MAX, false);
		}
	/// <summary>
	/// Takes PointerDepth before ArraySize and TraceLine before the attribute trace strings, so the
	/// parameter order differs from the field order and callers must follow this signature. It
	/// assigns every field, so a new field needs an assignment here and a new argument in all 90
	/// calls in the static constructor.
	/// </summary>
	public TypedefMemberGeneratedDescriptor (KerDefinesGeneratedTypes a_TypedefTypeId, string a_Name, KerDefinesGeneratedTypes a_MemberTypeId, int a_PointerDepth, int a_ArraySize, string a_TraceFormat, string a_TraceArgs, int a_TraceLine, string a_TraceTopAttrFormat, string a_TraceTopAttrArgs, KerDefinesTraceAddresses a_TraceAddress, [MarshalAs (UnmanagedType.U1)] bool a_OffsetPointer) {
	// Each parameter is copied to the field of the same name with no checks, so a value such as an
	// array size of 0 or below -1 is stored as given.
	this.TypedefTypeId = a_TypedefTypeId;
		this.Name = a_Name;
		this.MemberTypeId = a_MemberTypeId;
		// Assigning by name keeps the swapped parameter order from mixing up ArraySize and
		// PointerDepth: the fifth argument lands here, the fourth in PointerDepth.
		this.ArraySize = a_ArraySize;
		this.PointerDepth = a_PointerDepth;
		this.TraceFormat = a_TraceFormat;
		this.TraceArgs = a_TraceArgs;
		// Receives the eighth argument, which is -1 in every table entry.
		this.TraceLine = a_TraceLine;
		this.TraceTopAttrFormat = a_TraceTopAttrFormat;
		this.TraceTopAttrArgs = a_TraceTopAttrArgs;
		this.TraceAddress = a_TraceAddress;
		this.OffsetPointer = a_OffsetPointer; }
	}
}

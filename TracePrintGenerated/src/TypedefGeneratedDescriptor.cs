/*
 * Holds a fixed table that describes how each generated typedef is shaped for trace printing. Each
 * entry records which typedef it describes, whether values print as one item or as a sequence,
 * whether the typedef wraps a constructed type, and, for some array typedefs, a fixed element
 * count. The table is built once in the static initializer of Desc, which calls the four-argument
 * constructor for every row. Each resulting struct is boxed into a ValueType array, so readers
 * must unbox an element back to TypedefGeneratedDescriptor before reading its fields.
 */
namespace TracePrintGenerated
{
  using System;
  using System.Runtime.InteropServices;

/// <summary>
/// Sequential layout keeps the four fields in declaration order whenever the struct is marshaled to
/// unmanaged memory. Reordering, inserting or removing fields therefore changes the native layout
/// that any unmanaged reader of this struct sees. Managed code that reads the fields by name is not
/// affected by their order.
/// </summary>
[StructLayout( LayoutKind.Sequential )]
  public struct TypedefGeneratedDescriptor
  {
    /// <summary>
    /// Identifies the generated typedef that this row describes. Every row in Desc names a
    /// different enum member, so this field is what ties a row to its type. Nothing here derives a
    /// row's position in Desc from this value, so the array index and the enum value need not
    /// agree.
    /// </summary>
    public KerDefinesGeneratedTypes TypedefTypeId;
    /// <summary>
    /// Chooses between printing a value as a single item (TpTypeNotArray) and as a sequence
    /// (TpTypeIsArray). In Desc, every TpTypeNotArray row pairs with ContainsConstructedType false
    /// and ArraySize -1. For those rows the other two fields add nothing beyond this mode.
    /// </summary>
    public CommonUtils.DefsGen.TracePrintTypeFormatMode TraceFormatMode;
    /// <summary>
    /// Marks typedefs that wrap a constructed type. In Desc it is true only on TpTypeIsArray rows,
    /// and each such row has ArraySize -1; for example, CTI_IE_S_DEST is TpTypeIsArray, true, -1.
    /// Such rows carry no element count in this table. The field has no MarshalAs of its own, so
    /// marshaling the struct uses the default bool field form, a four-byte value.
    /// </summary>
    public bool ContainsConstructedType;
    /// <summary>
    /// Holds the element count for fixed-size arrays, with -1 meaning that no count is recorded.
    /// Worked examples: KER_A_HANDLE_NAME is TpTypeIsArray, false, 64, so a value spans 64
    /// elements. MD5_A_HASH has 16, MD5_A_HASH_STRING has 33 and SHA1_A_HASH has 20. Not every
    /// TpTypeIsArray row with false carries a count, since NET_A_MAC_ADDR is TpTypeIsArray, false,
    /// -1. Code that uses this field as a length must therefore check for -1 on array rows too,
    /// because allocating an array of length -1 throws.
    /// </summary>
    public Int32 ArraySize;

    /// <summary>
    /// Shared lookup table, filled by the static field initializer before the type's static members
    /// are first used. Because the element type is ValueType, each descriptor is boxed. Reading a
    /// row needs a cast such as (TypedefGeneratedDescriptor)Desc[i], which unboxes a copy, so
    /// changing fields on that copy leaves the table untouched. Casting an element to any other
    /// struct type throws InvalidCastException. The readonly modifier fixes only the array
    /// reference, so individual slots can still be replaced at run time. Adding a typedef means
    /// adding a row here with the same four values the constructor takes.
    /// </summary>
    public static readonly ValueType[] Desc = {
      new TypedefGeneratedDescriptor(
                  KerDefinesGeneratedTypes.CP_CR,
                  CommonUtils.DefsGen.TracePrintTypeFormatMode.TpTypeNotArray,
                  false,
                  -1),

      new TypedefGeneratedDescriptor(
                  KerDefinesGeneratedTypes.CP_TID,
                  CommonUtils.DefsGen.TracePrintTypeFormatMode.TpTypeNotArray,
                  false,
                  -1),

      new TypedefGeneratedDescriptor(
                  KerDefinesGeneratedTypes.CP_DSTHND,
                  CommonUtils.DefsGen.TracePrintTypeFormatMode.TpTypeNotArray,
                  false,
                  -1),

      new TypedefGeneratedDescriptor(
                  KerDefinesGeneratedTypes.PS_T_VIRT_ADDR,
                  CommonUtils.DefsGen.TracePrintTypeFormatMode.TpTypeNotArray,
                  false,
                  -1),

      new TypedefGeneratedDescriptor(
                  KerDefinesGeneratedTypes.PS_T_PHYS_ADDR,
                  CommonUtils.DefsGen.TracePrintTypeFormatMode.TpTypeNotArray,
                  false,
                  -1),

      new TypedefGeneratedDescriptor(
                  KerDefinesGeneratedTypes.HW_T_ID,
                  CommonUtils.DefsGen.TracePrintTypeFormatMode.TpTypeNotArray,
                  false,
                  -1),

      new TypedefGeneratedDescriptor(
                  KerDefinesGeneratedTypes.HW_T_ERROR,
                  CommonUtils.DefsGen.TracePrintTypeFormatMode.TpTypeNotArray,
                  false,
                  -1),

      new TypedefGeneratedDescriptor(
                  KerDefinesGeneratedTypes.SW_T_TDM_CHANNEL_ID,
                  CommonUtils.DefsGen.TracePrintTypeFormatMode.TpTypeNotArray,
                  false,
                  -1),

      new TypedefGeneratedDescriptor(
                  KerDefinesGeneratedTypes.FS_T_SIZE,
                  CommonUtils.DefsGen.TracePrintTypeFormatMode.TpTypeNotArray,
                  false,
                  -1),

      new TypedefGeneratedDescriptor(
                  KerDefinesGeneratedTypes.CDRI_T_TID,
                  CommonUtils.DefsGen.TracePrintTypeFormatMode.TpTypeNotArray,
                  false,
                  -1),

      new TypedefGeneratedDescriptor(
                  KerDefinesGeneratedTypes.KER_T_THREAD_TYPE_ID,
                  CommonUtils.DefsGen.TracePrintTypeFormatMode.TpTypeNotArray,
                  false,
                  -1),

      new TypedefGeneratedDescriptor(
                  KerDefinesGeneratedTypes.KER_T_MSGB_TRACE_CON_REF,
                  CommonUtils.DefsGen.TracePrintTypeFormatMode.TpTypeNotArray,
                  false,
                  -1),

      new TypedefGeneratedDescriptor(
                  KerDefinesGeneratedTypes.KER_T_TIME_STAMP,
                  CommonUtils.DefsGen.TracePrintTypeFormatMode.TpTypeNotArray,
                  false,
                  -1),

      new TypedefGeneratedDescriptor(
                  KerDefinesGeneratedTypes.KER_T_LANG_ID,
                  CommonUtils.DefsGen.TracePrintTypeFormatMode.TpTypeNotArray,
                  false,
                  -1),

      new TypedefGeneratedDescriptor(
                  KerDefinesGeneratedTypes.KER_T_TRACE_CORE_ID,
                  CommonUtils.DefsGen.TracePrintTypeFormatMode.TpTypeNotArray,
                  false,
                  -1),

      new TypedefGeneratedDescriptor(
                  KerDefinesGeneratedTypes.KER_T_TRACE_ID,
                  CommonUtils.DefsGen.TracePrintTypeFormatMode.TpTypeNotArray,
                  false,
                  -1),

      new TypedefGeneratedDescriptor(
                  KerDefinesGeneratedTypes.KER_T_ADDRESS_ID,
                  CommonUtils.DefsGen.TracePrintTypeFormatMode.TpTypeNotArray,
                  false,
                  -1),

      new TypedefGeneratedDescriptor(
                  KerDefinesGeneratedTypes.KER_T_TRACE_TIME,
                  CommonUtils.DefsGen.TracePrintTypeFormatMode.TpTypeNotArray,
                  false,
                  -1),

      new TypedefGeneratedDescriptor(
                  KerDefinesGeneratedTypes.KER_E_TZID,
                  CommonUtils.DefsGen.TracePrintTypeFormatMode.TpTypeNotArray,
                  false,
                  -1),

      new TypedefGeneratedDescriptor(
                  KerDefinesGeneratedTypes.KER_T_TZDB,
                  CommonUtils.DefsGen.TracePrintTypeFormatMode.TpTypeNotArray,
                  false,
                  -1),

      new TypedefGeneratedDescriptor(
                  KerDefinesGeneratedTypes.KER_A_HANDLE_NAME,
                  CommonUtils.DefsGen.TracePrintTypeFormatMode.TpTypeIsArray,
                  false,
                  64),

      new TypedefGeneratedDescriptor(
                  KerDefinesGeneratedTypes.KER_T_IE_ID,
                  CommonUtils.DefsGen.TracePrintTypeFormatMode.TpTypeNotArray,
                  false,
                  -1),

      new TypedefGeneratedDescriptor(
                  KerDefinesGeneratedTypes.KER_T_IE_LEN,
                  CommonUtils.DefsGen.TracePrintTypeFormatMode.TpTypeNotArray,
                  false,
                  -1),

      new TypedefGeneratedDescriptor(
                  KerDefinesGeneratedTypes.KER_T_UUID_NODE,
                  CommonUtils.DefsGen.TracePrintTypeFormatMode.TpTypeIsArray,
                  false,
                  6),

      new TypedefGeneratedDescriptor(
                  KerDefinesGeneratedTypes.KER_T_PACKED_UUID,
                  CommonUtils.DefsGen.TracePrintTypeFormatMode.TpTypeIsArray,
                  false,
                  16),

      new TypedefGeneratedDescriptor(
                  KerDefinesGeneratedTypes.CDRI_A_TRACE_OBJECT_ARRAY,
                  CommonUtils.DefsGen.TracePrintTypeFormatMode.TpTypeIsArray,
                  false,
                  5),

      new TypedefGeneratedDescriptor(
                  KerDefinesGeneratedTypes.CDRI_T_TYPE,
                  CommonUtils.DefsGen.TracePrintTypeFormatMode.TpTypeNotArray,
                  false,
                  -1),

      new TypedefGeneratedDescriptor(
                  KerDefinesGeneratedTypes.CDRI3_S_MEDIA_RTP_AUDIO_PROPS,
                  CommonUtils.DefsGen.TracePrintTypeFormatMode.TpTypeIsArray,
                  true,
                  -1),

      new TypedefGeneratedDescriptor(
                  KerDefinesGeneratedTypes.CDRI3_T_MEDIA_PBX_XCON_CONFERENCE_ID,
                  CommonUtils.DefsGen.TracePrintTypeFormatMode.TpTypeNotArray,
                  false,
                  -1),

      new TypedefGeneratedDescriptor(
                  KerDefinesGeneratedTypes.MSGBDB_T_CHAN_REF,
                  CommonUtils.DefsGen.TracePrintTypeFormatMode.TpTypeNotArray,
                  false,
                  -1),

      new TypedefGeneratedDescriptor(
                  KerDefinesGeneratedTypes.MSGBDB_T_CON_REF,
                  CommonUtils.DefsGen.TracePrintTypeFormatMode.TpTypeNotArray,
                  false,
                  -1),

      new TypedefGeneratedDescriptor(
                  KerDefinesGeneratedTypes.MSGBCTRL_T_REF,
                  CommonUtils.DefsGen.TracePrintTypeFormatMode.TpTypeNotArray,
                  false,
                  -1),

      new TypedefGeneratedDescriptor(
                  KerDefinesGeneratedTypes.NET_T_IP_TOS,
                  CommonUtils.DefsGen.TracePrintTypeFormatMode.TpTypeNotArray,
                  false,
                  -1),

      new TypedefGeneratedDescriptor(
                  KerDefinesGeneratedTypes.NET_A_DNS_DOMAIN_NAME,
                  CommonUtils.DefsGen.TracePrintTypeFormatMode.TpTypeIsArray,
                  false,
                  256),

      new TypedefGeneratedDescriptor(
                  KerDefinesGeneratedTypes.FS_A_FAT_SHORT_ENTRY_NAME,
                  CommonUtils.DefsGen.TracePrintTypeFormatMode.TpTypeIsArray,
                  false,
                  12),

      new TypedefGeneratedDescriptor(
                  KerDefinesGeneratedTypes.MEDIA_T_TIME,
                  CommonUtils.DefsGen.TracePrintTypeFormatMode.TpTypeNotArray,
                  false,
                  -1),

      new TypedefGeneratedDescriptor(
                  KerDefinesGeneratedTypes.MEDIA_T_PERCENT,
                  CommonUtils.DefsGen.TracePrintTypeFormatMode.TpTypeNotArray,
                  false,
                  -1),

      new TypedefGeneratedDescriptor(
                  KerDefinesGeneratedTypes.RTP_A_PAYLOAD_TYPE_MAP,
                  CommonUtils.DefsGen.TracePrintTypeFormatMode.TpTypeIsArray,
                  false,
                  4),

      new TypedefGeneratedDescriptor(
                  KerDefinesGeneratedTypes.COLL_T_FEATURE_ID,
                  CommonUtils.DefsGen.TracePrintTypeFormatMode.TpTypeNotArray,
                  false,
                  -1),

      new TypedefGeneratedDescriptor(
                  KerDefinesGeneratedTypes.COLL_T_TID,
                  CommonUtils.DefsGen.TracePrintTypeFormatMode.TpTypeNotArray,
                  false,
                  -1),

      new TypedefGeneratedDescriptor(
                  KerDefinesGeneratedTypes.CTI_IE_S_FORWARDING_TYPE,
                  CommonUtils.DefsGen.TracePrintTypeFormatMode.TpTypeIsArray,
                  true,
                  -1),

      new TypedefGeneratedDescriptor(
                  KerDefinesGeneratedTypes.CTI_IE_S_DEST,
                  CommonUtils.DefsGen.TracePrintTypeFormatMode.TpTypeIsArray,
                  true,
                  -1),

      new TypedefGeneratedDescriptor(
                  KerDefinesGeneratedTypes.CTI_IE_S_FNR_TOUT,
                  CommonUtils.DefsGen.TracePrintTypeFormatMode.TpTypeIsArray,
                  true,
                  -1),

      new TypedefGeneratedDescriptor(
                  KerDefinesGeneratedTypes.ETH_T_MAC_ADDR,
                  CommonUtils.DefsGen.TracePrintTypeFormatMode.TpTypeIsArray,
                  false,
                  6),

      new TypedefGeneratedDescriptor(
                  KerDefinesGeneratedTypes.MD5_A_HASH,
                  CommonUtils.DefsGen.TracePrintTypeFormatMode.TpTypeIsArray,
                  false,
                  16),

      new TypedefGeneratedDescriptor(
                  KerDefinesGeneratedTypes.MD5_A_HASH_STRING,
                  CommonUtils.DefsGen.TracePrintTypeFormatMode.TpTypeIsArray,
                  false,
                  33),

      new TypedefGeneratedDescriptor(
                  KerDefinesGeneratedTypes.SHA1_A_HASH,
                  CommonUtils.DefsGen.TracePrintTypeFormatMode.TpTypeIsArray,
                  false,
                  20),

      new TypedefGeneratedDescriptor(
                  KerDefinesGeneratedTypes.T_MD5_HASH,
                  CommonUtils.DefsGen.TracePrintTypeFormatMode.TpTypeIsArray,
                  false,
                  16),

      new TypedefGeneratedDescriptor(
                  KerDefinesGeneratedTypes.T_SHA1_HASH,
                  CommonUtils.DefsGen.TracePrintTypeFormatMode.TpTypeIsArray,
                  false,
                  20),

      new TypedefGeneratedDescriptor(
                  KerDefinesGeneratedTypes.KER_T_SIZE_,
                  CommonUtils.DefsGen.TracePrintTypeFormatMode.TpTypeNotArray,
                  false,
                  -1),

      new TypedefGeneratedDescriptor(
                  KerDefinesGeneratedTypes.DB_T_TABLE_ID,
                  CommonUtils.DefsGen.TracePrintTypeFormatMode.TpTypeNotArray,
                  false,
                  -1),

      new TypedefGeneratedDescriptor(
                  KerDefinesGeneratedTypes.DB_T_TIME_COND_ID,
                  CommonUtils.DefsGen.TracePrintTypeFormatMode.TpTypeNotArray,
                  false,
                  -1),

      new TypedefGeneratedDescriptor(
                  KerDefinesGeneratedTypes.DB_T_TID,
                  CommonUtils.DefsGen.TracePrintTypeFormatMode.TpTypeNotArray,
                  false,
                  -1),

      new TypedefGeneratedDescriptor(
                  KerDefinesGeneratedTypes.DB_H_CURSOR,
                  CommonUtils.DefsGen.TracePrintTypeFormatMode.TpTypeNotArray,
                  false,
                  -1),

      new TypedefGeneratedDescriptor(
                  KerDefinesGeneratedTypes.DB_T_RECORD_REVISION,
                  CommonUtils.DefsGen.TracePrintTypeFormatMode.TpTypeNotArray,
                  false,
                  -1),

      new TypedefGeneratedDescriptor(
                  KerDefinesGeneratedTypes.DB_T_PAGE_NR,
                  CommonUtils.DefsGen.TracePrintTypeFormatMode.TpTypeNotArray,
                  false,
                  -1),

      new TypedefGeneratedDescriptor(
                  KerDefinesGeneratedTypes.DB_T_PAGE_SIZE,
                  CommonUtils.DefsGen.TracePrintTypeFormatMode.TpTypeNotArray,
                  false,
                  -1),

      new TypedefGeneratedDescriptor(
                  KerDefinesGeneratedTypes.DB_T_LOG_NR,
                  CommonUtils.DefsGen.TracePrintTypeFormatMode.TpTypeNotArray,
                  false,
                  -1),

      new TypedefGeneratedDescriptor(
                  KerDefinesGeneratedTypes.DB_T_SECTOR_NR,
                  CommonUtils.DefsGen.TracePrintTypeFormatMode.TpTypeNotArray,
                  false,
                  -1),

      new TypedefGeneratedDescriptor(
                  KerDefinesGeneratedTypes.GSM_S_PORT_CONFIG,
                  CommonUtils.DefsGen.TracePrintTypeFormatMode.TpTypeIsArray,
                  true,
                  -1),

      new TypedefGeneratedDescriptor(
                  KerDefinesGeneratedTypes.NET_A_MAC_ADDR,
                  CommonUtils.DefsGen.TracePrintTypeFormatMode.TpTypeIsArray,
                  false,
                  -1),

      new TypedefGeneratedDescriptor(
                  KerDefinesGeneratedTypes.NET_T_TCPUDP_PORT,
                  CommonUtils.DefsGen.TracePrintTypeFormatMode.TpTypeNotArray,
                  false,
                  -1),

      new TypedefGeneratedDescriptor(
                  KerDefinesGeneratedTypes.NET_A_IP_ADDR,
                  CommonUtils.DefsGen.TracePrintTypeFormatMode.TpTypeIsArray,
                  false,
                  16),

      new TypedefGeneratedDescriptor(
                  KerDefinesGeneratedTypes.SW_T_CHANNEL_ID,
                  CommonUtils.DefsGen.TracePrintTypeFormatMode.TpTypeNotArray,
                  false,
                  -1),

      new TypedefGeneratedDescriptor(
                  KerDefinesGeneratedTypes.SW_T_RESOURCE_ID,
                  CommonUtils.DefsGen.TracePrintTypeFormatMode.TpTypeNotArray,
                  false,
                  -1),

      new TypedefGeneratedDescriptor(
                  KerDefinesGeneratedTypes.SW_T_RESOURCE_ADDR,
                  CommonUtils.DefsGen.TracePrintTypeFormatMode.TpTypeNotArray,
                  false,
                  -1),

      new TypedefGeneratedDescriptor(
                  KerDefinesGeneratedTypes.SW_T_PROGRESS_TONE_PATTERN,
                  CommonUtils.DefsGen.TracePrintTypeFormatMode.TpTypeNotArray,
                  false,
                  -1),

      new TypedefGeneratedDescriptor(
                  KerDefinesGeneratedTypes.T_SS_SCTRL_OBJECT_NOTIFY_KEY,
                  CommonUtils.DefsGen.TracePrintTypeFormatMode.TpTypeNotArray,
                  false,
                  -1),

      new TypedefGeneratedDescriptor(
                  KerDefinesGeneratedTypes.AOC_T_CREDIT_NOTIFY_KEY,
                  CommonUtils.DefsGen.TracePrintTypeFormatMode.TpTypeNotArray,
                  false,
                  -1),

      new TypedefGeneratedDescriptor(
                  KerDefinesGeneratedTypes.IE_T_PS_PORT_STACK_ID,
                  CommonUtils.DefsGen.TracePrintTypeFormatMode.TpTypeNotArray,
                  false,
                  -1),

      new TypedefGeneratedDescriptor(
                  KerDefinesGeneratedTypes.IE_T_PS_PORT_TYPE_ID,
                  CommonUtils.DefsGen.TracePrintTypeFormatMode.TpTypeNotArray,
                  false,
                  -1),

      new TypedefGeneratedDescriptor(
                  KerDefinesGeneratedTypes.GSM_T_CALL_ID,
                  CommonUtils.DefsGen.TracePrintTypeFormatMode.TpTypeNotArray,
                  false,
                  -1),

      new TypedefGeneratedDescriptor(
                  KerDefinesGeneratedTypes.SIP_A_TRACE_STRING,
                  CommonUtils.DefsGen.TracePrintTypeFormatMode.TpTypeIsArray,
                  false,
                  80),

      new TypedefGeneratedDescriptor(
                  KerDefinesGeneratedTypes.SIP_T_TID,
                  CommonUtils.DefsGen.TracePrintTypeFormatMode.TpTypeNotArray,
                  false,
                  -1),

      new TypedefGeneratedDescriptor(
                  KerDefinesGeneratedTypes.PS_T_DL_PORT_SYNC_SOURCE,
                  CommonUtils.DefsGen.TracePrintTypeFormatMode.TpTypeNotArray,
                  false,
                  -1),

      new TypedefGeneratedDescriptor(
                  KerDefinesGeneratedTypes.DSS1IE_T_SAPI,
                  CommonUtils.DefsGen.TracePrintTypeFormatMode.TpTypeNotArray,
                  false,
                  -1),

      new TypedefGeneratedDescriptor(
                  KerDefinesGeneratedTypes.DSS1IE_T_TEI,
                  CommonUtils.DefsGen.TracePrintTypeFormatMode.TpTypeNotArray,
                  false,
                  -1),

      new TypedefGeneratedDescriptor(
                  KerDefinesGeneratedTypes.DSS1IE_T_CES,
                  CommonUtils.DefsGen.TracePrintTypeFormatMode.TpTypeNotArray,
                  false,
                  -1),

      new TypedefGeneratedDescriptor(
                  KerDefinesGeneratedTypes.DSS1IE_T_Q931_CR,
                  CommonUtils.DefsGen.TracePrintTypeFormatMode.TpTypeNotArray,
                  false,
                  -1),

      new TypedefGeneratedDescriptor(
                  KerDefinesGeneratedTypes.IE_T_DSS1IE_L2_ADR,
                  CommonUtils.DefsGen.TracePrintTypeFormatMode.TpTypeIsArray,
                  true,
                  -1),

      new TypedefGeneratedDescriptor(
                  KerDefinesGeneratedTypes.IE_T_DSS1IE_Q931_CR,
                  CommonUtils.DefsGen.TracePrintTypeFormatMode.TpTypeIsArray,
                  true,
                  -1),

      new TypedefGeneratedDescriptor(
                  KerDefinesGeneratedTypes.IE_T_DSS1IE_L2_PORT_CONFIG,
                  CommonUtils.DefsGen.TracePrintTypeFormatMode.TpTypeIsArray,
                  true,
                  -1),

      new TypedefGeneratedDescriptor(
                  KerDefinesGeneratedTypes.IE_T_DSS1IE_MNG_PORT_CONFIG,
                  CommonUtils.DefsGen.TracePrintTypeFormatMode.TpTypeIsArray,
                  true,
                  -1),

      new TypedefGeneratedDescriptor(
                  KerDefinesGeneratedTypes.IE_T_DSS1IE_L2_SAP_CONFIG,
                  CommonUtils.DefsGen.TracePrintTypeFormatMode.TpTypeIsArray,
                  true,
                  -1),

      new TypedefGeneratedDescriptor(
                  KerDefinesGeneratedTypes.IE_T_DSS1IE_TERMINAL_CONFIG,
                  CommonUtils.DefsGen.TracePrintTypeFormatMode.TpTypeIsArray,
                  true,
                  -1),

      new TypedefGeneratedDescriptor(
                  KerDefinesGeneratedTypes.SEC_T_ACCESS,
                  CommonUtils.DefsGen.TracePrintTypeFormatMode.TpTypeNotArray,
                  false,
                  -1),

      new TypedefGeneratedDescriptor(
                  KerDefinesGeneratedTypes.NNB_E_AOC_STATE,
                  CommonUtils.DefsGen.TracePrintTypeFormatMode.TpTypeNotArray,
                  false,
                  -1),

      new TypedefGeneratedDescriptor(
                  KerDefinesGeneratedTypes.KER_T_HANDLE_WIN,
                  CommonUtils.DefsGen.TracePrintTypeFormatMode.TpTypeNotArray,
                  false,
                  -1),

      new TypedefGeneratedDescriptor(
                  KerDefinesGeneratedTypes.KER_T_HANDLE_LINAPP,
                  CommonUtils.DefsGen.TracePrintTypeFormatMode.TpTypeNotArray,
                  false,
                  -1),

      new TypedefGeneratedDescriptor(
                  KerDefinesGeneratedTypes.KER_T_HANDLE_ST,
                  CommonUtils.DefsGen.TracePrintTypeFormatMode.TpTypeNotArray,
                  false,
                  -1)
    };

    /// <summary>
    /// Copies the four arguments straight into the matching fields, with no checks on how they
    /// combine. It would accept TpTypeNotArray with a positive size, or TpTypeIsArray with any
    /// negative size, so the consistency of rows depends only on the values written in Desc. The
    /// MarshalAs U1 on the bool parameter matters only when the constructor is reached through
    /// interop marshaling. Plain managed calls, such as every one in Desc, pass the bool through
    /// unchanged.
    /// </summary>
    public TypedefGeneratedDescriptor(KerDefinesGeneratedTypes a_TypedefTypeId, CommonUtils.DefsGen.TracePrintTypeFormatMode a_TraceFormatMode, [MarshalAs(UnmanagedType.U1)] bool a_ContainsConstructedType, Int32 a_ArraySize)
    {
      // Stored as given. An enum field accepts any value of its underlying type, so an integer
      // cast to KerDefinesGeneratedTypes that names no defined member would be kept as well.
      TypedefTypeId = a_TypedefTypeId;
      // Stored without reference to the size argument. The pairing of TpTypeNotArray with -1, and
      // of array modes with counts, is kept only by the rows in Desc.
      TraceFormatMode = a_TraceFormatMode;
      // The parameter's one-byte marshaling setting does not carry over to this field. Inside the
      // struct, the field keeps its own default marshaled form.
      ContainsConstructedType = a_ContainsConstructedType;
      // Stored unchanged, with no lower bound. Zero, -1 and any other negative value reach readers
      // as written, so each reader decides what a non-positive size means.
      ArraySize = a_ArraySize;
    }
  }
}

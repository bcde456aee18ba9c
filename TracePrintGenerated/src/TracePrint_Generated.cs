/*
 * Declares static tables that describe how traced structures and unions are to be formatted, plus
 * enums for traced state and mode fields. Each table is a ValueType array of boxed descriptor
 * structs keyed by KerDefinesGeneratedTypes values. UnionGeneratedDescriptor.Desc gives per-union
 * format settings and a default member name. UnionSelectorGeneratedDescriptor.Desc gives, for a
 * structure type, the path to a union inside it and the path to the field that selects its member.
 * The line-format and trace-address tables are declared empty, and code reading any table must
 * unbox each element to the matching struct type.
 */
using System;
using System.Runtime.InteropServices;

namespace TracePrintGenerated
{
    /// <summary>
    /// In every entry of Desc, TraceSelectorFormat and TraceSelectorArgs are null and
    /// TraceSelectorNoPrint is false, so only UnionTypeId and DefaultMemberName differ between
    /// entries. Because Desc holds boxed values, unboxing an element gives a copy, and changing a
    /// field on that copy leaves the table unchanged. Casting an element to any other struct type
    /// throws InvalidCastException.
    /// </summary>
    public struct UnionGeneratedDescriptor
    {
        /// <summary>
        /// The union structure id.
        /// </summary>
        public KerDefinesGeneratedTypes UnionTypeId;


        /// <summary>
        /// The format string, which will be 'seen' in the ‘details window’ and exports.
        /// </summary>
        public string TraceSelectorFormat;


        /// <summary>
        /// Arguments that go with TraceSelectorFormat; null in every Desc entry.
        /// </summary>
        public string TraceSelectorArgs;

        /// <summary>
        /// The U1 marshalling attribute on the constructor parameter only matters when the
        /// constructor is called through interop; ordinary managed calls ignore it. False in every
        /// Desc entry.
        /// </summary>
        public bool TraceSelectorNoPrint;


        /// <summary>
        /// Null for most unions in Desc; the rest hold a literal member name, for example "NoId"
        /// for KER_MSGB_CORE_U_TRACE_OBJECT_DATA, "Unknown" for CDRI3_U_TRACE_ADDR_VALUE and
        /// "Default" for each of the four APIPSCOMMON union entries.
        /// </summary>
        public string DefaultMemberName;


        /// <summary>
        /// Description array of all message to be decoded
        /// </summary>
        public static ValueType[] Desc = new ValueType[]
        {
        /////////////////////////////////////////////////////////////////////////////
        // KER_INDEP_CORE_U_TRACE_HANDLE_EVENTS (KER_HANDLE_EVENTS)
        new UnionGeneratedDescriptor(KerDefinesGeneratedTypes.KER_INDEP_CORE_U_TRACE_HANDLE_EVENTS,
            /* TraceSelectorFormat */ (string)null,
            /* TraceSelectorArgs */ (string)null,
            /* TraceSelectorNoPrint */ (bool) false,
            /* DefaultMemberName */ (string)null),
        /////////////////////////////////////////////////////////////////////////////
        // KER_INDEP_CORE_U_TRACE_HANDLE_SET_PARS (KER_HANDLE_SET_PARS)
        new UnionGeneratedDescriptor(KerDefinesGeneratedTypes.KER_INDEP_CORE_U_TRACE_HANDLE_SET_PARS,
            /* TraceSelectorFormat */ (string)null,
            /* TraceSelectorArgs */ (string)null,
            /* TraceSelectorNoPrint */ (bool) false,
            /* DefaultMemberName */ (string)null),
        /////////////////////////////////////////////////////////////////////////////
        // KER_MSGB_CORE_U_TRACE_STATE (MSGB_STATE)
        new UnionGeneratedDescriptor(KerDefinesGeneratedTypes.KER_MSGB_CORE_U_TRACE_STATE,
            /* TraceSelectorFormat */ (string)null,
            /* TraceSelectorArgs */ (string)null,
            /* TraceSelectorNoPrint */ (bool) false,
            /* DefaultMemberName */ (string)null),
        /////////////////////////////////////////////////////////////////////////////
        // KER_MSGB_CORE_U_TRACE_MAP_ID_DATA (MSGB_MAP_ID_DATA)
        new UnionGeneratedDescriptor(KerDefinesGeneratedTypes.KER_MSGB_CORE_U_TRACE_MAP_ID_DATA,
            /* TraceSelectorFormat */ (string)null,
            /* TraceSelectorArgs */ (string)null,
            /* TraceSelectorNoPrint */ (bool) false,
            /* DefaultMemberName */ (string)null),
        /////////////////////////////////////////////////////////////////////////////
        // KER_MSGB_CORE_U_TRACE_OBJECT_DATA (MSGB_OBJECT_DATA)
        new UnionGeneratedDescriptor(KerDefinesGeneratedTypes.KER_MSGB_CORE_U_TRACE_OBJECT_DATA,
            /* TraceSelectorFormat */ (string)null,
            /* TraceSelectorArgs */ (string)null,
            /* TraceSelectorNoPrint */ (bool) false,
            /* DefaultMemberName */ (string)"NoId"),
        /////////////////////////////////////////////////////////////////////////////
        // CDRI3_U_SPEC_RESULT (CDRI3_IE_SPEC_DATA)
        new UnionGeneratedDescriptor(KerDefinesGeneratedTypes.CDRI3_U_SPEC_RESULT,
            /* TraceSelectorFormat */ (string)null,
            /* TraceSelectorArgs */ (string)null,
            /* TraceSelectorNoPrint */ (bool) false,
            /* DefaultMemberName */ (string)"Default"),
        /////////////////////////////////////////////////////////////////////////////
        // CDRI3_U_TRACE_ADDR_VALUE (CDRI3_IE_TRACE_ADDR_VALUE)
        new UnionGeneratedDescriptor(KerDefinesGeneratedTypes.CDRI3_U_TRACE_ADDR_VALUE,
            /* TraceSelectorFormat */ (string)null,
            /* TraceSelectorArgs */ (string)null,
            /* TraceSelectorNoPrint */ (bool) false,
            /* DefaultMemberName */ (string)"Unknown"),
        /////////////////////////////////////////////////////////////////////////////
        // RTP_U_EVENT (RTP_TRACE_EVENTS)
        new UnionGeneratedDescriptor(KerDefinesGeneratedTypes.RTP_U_EVENT,
            /* TraceSelectorFormat */ (string)null,
            /* TraceSelectorArgs */ (string)null,
            /* TraceSelectorNoPrint */ (bool) false,
            /* DefaultMemberName */ (string)null),
        /////////////////////////////////////////////////////////////////////////////
        // RTP_U_CODEC (RTP_CODECS)
        new UnionGeneratedDescriptor(KerDefinesGeneratedTypes.RTP_U_CODEC,
            /* TraceSelectorFormat */ (string)null,
            /* TraceSelectorArgs */ (string)null,
            /* TraceSelectorNoPrint */ (bool) false,
            /* DefaultMemberName */ (string)"Common"),
        /////////////////////////////////////////////////////////////////////////////
        // RTP_U_CODEC_SPEC (RTP_CODECS)
        new UnionGeneratedDescriptor(KerDefinesGeneratedTypes.RTP_U_CODEC_SPEC,
            /* TraceSelectorFormat */ (string)null,
            /* TraceSelectorArgs */ (string)null,
            /* TraceSelectorNoPrint */ (bool) false,
            /* DefaultMemberName */ (string)null),
        /////////////////////////////////////////////////////////////////////////////
        // MEDIA_U_PBX_EVENT (MEDIA_PBX_EVENT)
        new UnionGeneratedDescriptor(KerDefinesGeneratedTypes.MEDIA_U_PBX_EVENT,
            /* TraceSelectorFormat */ (string)null,
            /* TraceSelectorArgs */ (string)null,
            /* TraceSelectorNoPrint */ (bool) false,
            /* DefaultMemberName */ (string)null),
        /////////////////////////////////////////////////////////////////////////////
        // MEDIA_U_FORMAT (MEDIA_TRACE_FORMAT)
        new UnionGeneratedDescriptor(KerDefinesGeneratedTypes.MEDIA_U_FORMAT,
            /* TraceSelectorFormat */ (string)null,
            /* TraceSelectorArgs */ (string)null,
            /* TraceSelectorNoPrint */ (bool) false,
            /* DefaultMemberName */ (string)null),
        /////////////////////////////////////////////////////////////////////////////
        // NET_U_IP_ADDR_SPEC (NET_FW)
        new UnionGeneratedDescriptor(KerDefinesGeneratedTypes.NET_U_IP_ADDR_SPEC,
            /* TraceSelectorFormat */ (string)null,
            /* TraceSelectorArgs */ (string)null,
            /* TraceSelectorNoPrint */ (bool) false,
            /* DefaultMemberName */ (string)null),
        /////////////////////////////////////////////////////////////////////////////
        // SW_U_PLAYER_PHRASE (SWMNGS_PHRASES)
        new UnionGeneratedDescriptor(KerDefinesGeneratedTypes.SW_U_PLAYER_PHRASE,
            /* TraceSelectorFormat */ (string)null,
            /* TraceSelectorArgs */ (string)null,
            /* TraceSelectorNoPrint */ (bool) false,
            /* DefaultMemberName */ (string)null),
        /////////////////////////////////////////////////////////////////////////////
        // SW_U_CHANNEL_SELECT_INFO (SWMNGS_TDM_TRACES)
        new UnionGeneratedDescriptor(KerDefinesGeneratedTypes.SW_U_CHANNEL_SELECT_INFO,
            /* TraceSelectorFormat */ (string)null,
            /* TraceSelectorArgs */ (string)null,
            /* TraceSelectorNoPrint */ (bool) false,
            /* DefaultMemberName */ (string)"Default"),
        /////////////////////////////////////////////////////////////////////////////
        // SW_U_CHANNEL_SELECT_PLAYER_INFO (SWMNGS_TDM_TRACES)
        new UnionGeneratedDescriptor(KerDefinesGeneratedTypes.SW_U_CHANNEL_SELECT_PLAYER_INFO,
            /* TraceSelectorFormat */ (string)null,
            /* TraceSelectorArgs */ (string)null,
            /* TraceSelectorNoPrint */ (bool) false,
            /* DefaultMemberName */ (string)null),
        /////////////////////////////////////////////////////////////////////////////
        // SW_U_CHANNEL_SELECTION_DIGITAL (SWMNGS_TDM_TRACES)
        new UnionGeneratedDescriptor(KerDefinesGeneratedTypes.SW_U_CHANNEL_SELECTION_DIGITAL,
            /* TraceSelectorFormat */ (string)null,
            /* TraceSelectorArgs */ (string)null,
            /* TraceSelectorNoPrint */ (bool) false,
            /* DefaultMemberName */ (string)null),
        /////////////////////////////////////////////////////////////////////////////
        // SW_U_TDM_CHANNEL_STATE_INFO (SWMNGS_TDM_TRACES)
        new UnionGeneratedDescriptor(KerDefinesGeneratedTypes.SW_U_TDM_CHANNEL_STATE_INFO,
            /* TraceSelectorFormat */ (string)null,
            /* TraceSelectorArgs */ (string)null,
            /* TraceSelectorNoPrint */ (bool) false,
            /* DefaultMemberName */ (string)null),
        /////////////////////////////////////////////////////////////////////////////
        // SW_U_PORT_INFO (SWMNGS_TDM_TRACES)
        new UnionGeneratedDescriptor(KerDefinesGeneratedTypes.SW_U_PORT_INFO,
            /* TraceSelectorFormat */ (string)null,
            /* TraceSelectorArgs */ (string)null,
            /* TraceSelectorNoPrint */ (bool) false,
            /* DefaultMemberName */ (string)null),
        /////////////////////////////////////////////////////////////////////////////
        // SW_U_RESOURCE_INFO (SWMNGS_TDM_TRACES)
        new UnionGeneratedDescriptor(KerDefinesGeneratedTypes.SW_U_RESOURCE_INFO,
            /* TraceSelectorFormat */ (string)null,
            /* TraceSelectorArgs */ (string)null,
            /* TraceSelectorNoPrint */ (bool) false,
            /* DefaultMemberName */ (string)null),
        /////////////////////////////////////////////////////////////////////////////
        // CP_U_SPEC_CAUSE (IE_SPEC_CAUSE)
        new UnionGeneratedDescriptor(KerDefinesGeneratedTypes.CP_U_SPEC_CAUSE,
            /* TraceSelectorFormat */ (string)null,
            /* TraceSelectorArgs */ (string)null,
            /* TraceSelectorNoPrint */ (bool) false,
            /* DefaultMemberName */ (string)null),
        /////////////////////////////////////////////////////////////////////////////
        // APIPSCOMMON_U_TRACE_PORT_STATE (Port State)
        new UnionGeneratedDescriptor(KerDefinesGeneratedTypes.APIPSCOMMON_U_TRACE_PORT_STATE,
            /* TraceSelectorFormat */ (string)null,
            /* TraceSelectorArgs */ (string)null,
            /* TraceSelectorNoPrint */ (bool) false,
            /* DefaultMemberName */ (string)"Default"),
        // APIPSCOMMON_U_TRACE_PORT_STACK_STATE (Call Stack State)
        new UnionGeneratedDescriptor(KerDefinesGeneratedTypes.APIPSCOMMON_U_TRACE_PORT_STACK_STATE,
            /* TraceSelectorFormat */ (string)null,
            /* TraceSelectorArgs */ (string)null,
            /* TraceSelectorNoPrint */ (bool) false,
            /* DefaultMemberName */ (string)"Default"),
        // APIPSCOMMON_U_TRACE_CON_STATE (Connection State)
        new UnionGeneratedDescriptor(KerDefinesGeneratedTypes.APIPSCOMMON_U_TRACE_CON_STATE,
            /* TraceSelectorFormat */ (string)null,
            /* TraceSelectorArgs */ (string)null,
            /* TraceSelectorNoPrint */ (bool) false,
            /* DefaultMemberName */ (string)"Default"),
        // APIPSCOMMON_U_TRACE_CON_CALL_STATE (Call State)
        new UnionGeneratedDescriptor(KerDefinesGeneratedTypes.APIPSCOMMON_U_TRACE_CON_CALL_STATE,
            /* TraceSelectorFormat */ (string)null,
            /* TraceSelectorArgs */ (string)null,
            /* TraceSelectorNoPrint */ (bool) false,
            /* DefaultMemberName */ (string)"Default"),
        /////////////////////////////////////////////////////////////////////////////
        // SIP_U_TRACE_DLG (SIP_TRACE_AGENT)
        new UnionGeneratedDescriptor(KerDefinesGeneratedTypes.SIP_U_TRACE_DLG,
            /* TraceSelectorFormat */ (string)null,
            /* TraceSelectorArgs */ (string)null,
            /* TraceSelectorNoPrint */ (bool) false,
            /* DefaultMemberName */ (string)null),
        /////////////////////////////////////////////////////////////////////////////
        // PS_U_DL_PORT_SIGNAL (PS_DL_evt)
        new UnionGeneratedDescriptor(KerDefinesGeneratedTypes.PS_U_DL_PORT_SIGNAL,
            /* TraceSelectorFormat */ (string)null,
            /* TraceSelectorArgs */ (string)null,
            /* TraceSelectorNoPrint */ (bool) false,
            /* DefaultMemberName */ (string)null),
        /////////////////////////////////////////////////////////////////////////////
        // ZENVOFEN_FW_U_SDCARD_TRACE_EVENT (ZENVOFEN_FW_OM_TRC_FORMAT)
        new UnionGeneratedDescriptor(KerDefinesGeneratedTypes.ZENVOFEN_FW_U_SDCARD_TRACE_EVENT,
            /* TraceSelectorFormat */ (string)null,
            /* TraceSelectorArgs */ (string)null,
            /* TraceSelectorNoPrint */ (bool) false,
            /* DefaultMemberName */ (string)null),
        };

        /// <summary>
        /// Initializes a new instance of the <see cref="UnionGeneratedDescriptor"/> class.
        /// </summary>
        public UnionGeneratedDescriptor(KerDefinesGeneratedTypes a_UnionTypeId, string a_TraceSelectorFormat, string a_TraceSelectorArgs, [MarshalAs(UnmanagedType.U1)] bool a_TraceSelectorNoPrint, string a_DefaultMemberName)
        {
            // Each field is copied straight from its parameter. Every Desc entry is built through
            // this constructor, so a new field needs a new parameter here and a new argument in
            // each entry.
            UnionTypeId = a_UnionTypeId;
            TraceSelectorFormat = a_TraceSelectorFormat;
            TraceSelectorArgs = a_TraceSelectorArgs;
            TraceSelectorNoPrint = a_TraceSelectorNoPrint;
            DefaultMemberName = a_DefaultMemberName;
        }
    }

    /// <summary>
    /// Links a structure type to a union inside it. Union is the dotted path to the union and Field
    /// is the dotted path to the field that selects its member, with each path segment written as a
    /// name followed by [-1] and a dot.
    /// </summary>
    public struct UnionSelectorGeneratedDescriptor
    {
        public KerDefinesGeneratedTypes StructureTypeId;
        /// <summary>
        /// Built by joining an outer path and an inner path. For the second HANDLE_MNG entry,
        /// "Data[-1]." + "SetPars[-1]." gives "Data[-1].SetPars[-1].", while an empty inner part
        /// leaves only the outer segment.
        /// </summary>
        public string Union;
        /// <summary>
        /// May be nested, as "Head[-1].Type[-1]." for CDRI3_S_TRACE_ADDR and "Common[-1].Id[-1]."
        /// for RTP_S_CODEC.
        /// </summary>
        public string Field;


        /// <summary>
        /// StructureTypeId is not unique here. KER_INDEP_CORE_S_TRACE_HANDLE_MNG appears twice, and
        /// APIPSCOMMON_S_TRACE_PORT and APIPSCOMMON_S_TRACE_CON appear four times each, once for
        /// each union path under OldState and NewState. A lookup that stops at the first match sees
        /// only one of them. This table also differs from UnionGeneratedDescriptor.Desc in order
        /// and length, so entries of the two cannot be paired by index.
        /// </summary>
        public static ValueType[] Desc = new ValueType[]
        {
        /////////////////////////////////////////////////////////////////////////////
        // KER_INDEP_CORE_S_TRACE_HANDLE_MNG (KER_HANDLE_EVENTS)
        new UnionSelectorGeneratedDescriptor(KerDefinesGeneratedTypes.KER_INDEP_CORE_S_TRACE_HANDLE_MNG,
                            /* Union */ "Data[-1]." + "",
                            /* Field */ "Event[-1]."),
            /////////////////////////////////////////////////////////////////////////////
            // KER_INDEP_CORE_S_TRACE_HANDLE_MNG (KER_HANDLE_SET_PARS)
        new UnionSelectorGeneratedDescriptor(KerDefinesGeneratedTypes.KER_INDEP_CORE_S_TRACE_HANDLE_MNG,
                            /* Union */ "Data[-1]." + "SetPars[-1].",
                            /* Field */ "Type[-1]."),
            /////////////////////////////////////////////////////////////////////////////
            // KER_MSGB_CORE_S_TRACE_MAP_ID_DATA (MSGB_MAP_ID_DATA)
        new UnionSelectorGeneratedDescriptor(KerDefinesGeneratedTypes.KER_MSGB_CORE_S_TRACE_MAP_ID_DATA,
                            /* Union */ "Data[-1]." + "",
                            /* Field */ "Action[-1]."),
            /////////////////////////////////////////////////////////////////////////////
            // MSGB_CORE_CHAN_STATE_CONTENTS(MSGB_STATE)
        new UnionSelectorGeneratedDescriptor(KerDefinesGeneratedTypes.MSGB_CORE_CHAN_STATE_CONTENTS,
                            /* Union */ "State[-1]." + "",
                            /* Field */ "Type[-1]."),
            /////////////////////////////////////////////////////////////////////////////
            // KER_MSGB_CORE_S_TRACE_OBJECT_DATA (MSGB_OBJECT_DATA)
        new UnionSelectorGeneratedDescriptor(KerDefinesGeneratedTypes.KER_MSGB_CORE_S_TRACE_OBJECT_DATA,
                            /* Union */ "Data[-1]." + "",
                            /* Field */ "Action[-1]."),
            /////////////////////////////////////////////////////////////////////////////
            // CDRI3_S_TRACE_RESULT (CDRI3_IE_SPEC_DATA)
        new UnionSelectorGeneratedDescriptor(KerDefinesGeneratedTypes.CDRI3_S_TRACE_RESULT,
                            /* Union */ "TypeSpecificId[-1]." + "",
                            /* Field */ "Type[-1]."),
            /////////////////////////////////////////////////////////////////////////////
            // CDRI3_S_TRACE_ADDR (CDRI3_IE_TRACE_ADDR_VALUE)
        new UnionSelectorGeneratedDescriptor(KerDefinesGeneratedTypes.CDRI3_S_TRACE_ADDR,
                            /* Union */ "Value[-1]." + "",
                            /* Field */ "Head[-1].Type[-1]."),
            /////////////////////////////////////////////////////////////////////////////
            // RTP_S_EVENT (RTP_TRACE_EVENTS)
        new UnionSelectorGeneratedDescriptor(KerDefinesGeneratedTypes.RTP_S_EVENT,
                            /* Union */ "Spec[-1]." + "",
                            /* Field */ "Id[-1]."),
            /////////////////////////////////////////////////////////////////////////////
            // RTP_S_CODEC (RTP_CODECS)
        new UnionSelectorGeneratedDescriptor(KerDefinesGeneratedTypes.RTP_S_CODEC,
                            /* Union */ "Spec[-1]." + "",
                            /* Field */ "Common[-1].Id[-1]."),
            /////////////////////////////////////////////////////////////////////////////
            // MEDIA_S_PBX_EVENT (MEDIA_PBX_EVENT)
        new UnionSelectorGeneratedDescriptor(KerDefinesGeneratedTypes.MEDIA_S_PBX_EVENT,
                            /* Union */ "Spec[-1]." + "",
                            /* Field */ "Type[-1]."),
            /////////////////////////////////////////////////////////////////////////////
            // MEDIA_S_FORMAT (MEDIA_TRACE_FORMAT)
        new UnionSelectorGeneratedDescriptor(KerDefinesGeneratedTypes.MEDIA_S_FORMAT,
                            /* Union */ "Spec[-1]." + "",
                            /* Field */ "Type[-1]."),
            /////////////////////////////////////////////////////////////////////////////
            // NET_S_IP_ADDR (NET_FW)
        new UnionSelectorGeneratedDescriptor(KerDefinesGeneratedTypes.NET_S_IP_ADDR,
                            /* Union */ "Spec[-1]." + "",
                            /* Field */ "Version[-1]."),
            /////////////////////////////////////////////////////////////////////////////
            // SW_S_PLAYER_PHRASE (SWMNGS_PHRASES)
        new UnionSelectorGeneratedDescriptor(KerDefinesGeneratedTypes.SW_S_PLAYER_PHRASE,
                            /* Union */ "Spec[-1]." + "",
                            /* Field */ "Type[-1]."),
            /////////////////////////////////////////////////////////////////////////////
            // SW_S_CHANNEL_SELECT_DIGITAL (SWMNGS_TDM_TRACES)
        new UnionSelectorGeneratedDescriptor(KerDefinesGeneratedTypes.SW_S_CHANNEL_SELECT_DIGITAL,
                            /* Union */ "Spec[-1]." + "",
                            /* Field */ "DescMap[-1]."),
            /////////////////////////////////////////////////////////////////////////////
            // SW_S_CHANNEL_SELECT_SS_PLAYER (SWMNGS_TDM_TRACES)
        new UnionSelectorGeneratedDescriptor(KerDefinesGeneratedTypes.SW_S_CHANNEL_SELECT_SS_PLAYER,
                            /* Union */ "Spec[-1]." + "",
                            /* Field */ "PhraseType[-1]."),
            /////////////////////////////////////////////////////////////////////////////
            // SW_S_CHANNEL_SELECT_INFO (SWMNGS_TDM_TRACES)
        new UnionSelectorGeneratedDescriptor(KerDefinesGeneratedTypes.SW_S_CHANNEL_SELECT_INFO,
                            /* Union */ "Spec[-1]." + "",
                            /* Field */ "Type[-1]."),
            /////////////////////////////////////////////////////////////////////////////
            // SW_S_TDM_CHANNEL_INFO (SWMNGS_TDM_TRACES)
        new UnionSelectorGeneratedDescriptor(KerDefinesGeneratedTypes.SW_S_TDM_CHANNEL_INFO,
                            /* Union */ "Spec[-1]." + "",
                            /* Field */ "State[-1]."),
            /////////////////////////////////////////////////////////////////////////////
            // SW_S_PORT_INFO (SWMNGS_TDM_TRACES)
        new UnionSelectorGeneratedDescriptor(KerDefinesGeneratedTypes.SW_S_PORT_INFO,
                            /* Union */ "Spec[-1]." + "",
                            /* Field */ "Type[-1]."),
            /////////////////////////////////////////////////////////////////////////////
            // SW_S_RESOURCE_INFO (SWMNGS_TDM_TRACES)
        new UnionSelectorGeneratedDescriptor(KerDefinesGeneratedTypes.SW_S_RESOURCE_INFO,
                            /* Union */ "Spec[-1]." + "",
                            /* Field */ "Type[-1]."),
            /////////////////////////////////////////////////////////////////////////////
            // IE_S_CAUSE (IE_SPEC_CAUSE)
        new UnionSelectorGeneratedDescriptor(KerDefinesGeneratedTypes.IE_S_CAUSE,
                            /* Union */ "Spec[-1]." + "",
                            /* Field */ "Type[-1]."),
            /////////////////////////////////////////////////////////////////////////////
            // APIPSCOMMON_S_TRACE_PORT (Port State)
        new UnionSelectorGeneratedDescriptor(KerDefinesGeneratedTypes.APIPSCOMMON_S_TRACE_PORT,
                            /* Union */ "OldState[-1]." + "",
                            /* Field */ "Type[-1]."),
        new UnionSelectorGeneratedDescriptor(KerDefinesGeneratedTypes.APIPSCOMMON_S_TRACE_PORT,
                            /* Union */ "OldState[-1]." + "Stack[-1].",
                            /* Field */ "StackId[-1]."),
        new UnionSelectorGeneratedDescriptor(KerDefinesGeneratedTypes.APIPSCOMMON_S_TRACE_PORT,
                            /* Union */ "NewState[-1]." + "",
                            /* Field */ "Type[-1]."),
        new UnionSelectorGeneratedDescriptor(KerDefinesGeneratedTypes.APIPSCOMMON_S_TRACE_PORT,
                            /* Union */ "NewState[-1]." + "Stack[-1].",
                            /* Field */ "StackId[-1]."),
            /////////////////////////////////////////////////////////////////////////////
            // APIPSCOMMON_S_TRACE_CON (Call State)
        new UnionSelectorGeneratedDescriptor(KerDefinesGeneratedTypes.APIPSCOMMON_S_TRACE_CON,
                            /* Union */ "OldState[-1]." + "",
                            /* Field */ "Type[-1]."),
        new UnionSelectorGeneratedDescriptor(KerDefinesGeneratedTypes.APIPSCOMMON_S_TRACE_CON,
                            /* Union */ "OldState[-1]." + "Call[-1].",
                            /* Field */ "StackId[-1]."),
        new UnionSelectorGeneratedDescriptor(KerDefinesGeneratedTypes.APIPSCOMMON_S_TRACE_CON,
                            /* Union */ "NewState[-1]." + "",
                            /* Field */ "Type[-1]."),
        new UnionSelectorGeneratedDescriptor(KerDefinesGeneratedTypes.APIPSCOMMON_S_TRACE_CON,
                            /* Union */ "NewState[-1]." + "Call[-1].",
                            /* Field */ "StackId[-1]."),
            /////////////////////////////////////////////////////////////////////////////
            // SIP_S_TRACE_DLG (SIP_TRACE_AGENT)
        new UnionSelectorGeneratedDescriptor(KerDefinesGeneratedTypes.SIP_S_TRACE_DLG,
                            /* Union */ "Spec[-1]." + "",
                            /* Field */ "Type[-1]."),
            /////////////////////////////////////////////////////////////////////////////
            // PS_S_DL_PORT_SPEC_SIGNAL (PS_DL_evt)
        new UnionSelectorGeneratedDescriptor(KerDefinesGeneratedTypes.PS_S_DL_PORT_SPEC_SIGNAL,
                            /* Union */ "Spec[-1]." + "",
                            /* Field */ "DeviceId[-1]."),
            /////////////////////////////////////////////////////////////////////////////
            // ZENVOFEN_FW_S_SDCARD_TRACE_EVENT (ZENVOFEN_FW_OM_TRC_FORMAT)
        new UnionSelectorGeneratedDescriptor(KerDefinesGeneratedTypes.ZENVOFEN_FW_S_SDCARD_TRACE_EVENT,
                            /* Union */ "Event[-1]." + "",
                            /* Field */ "Type[-1]."),
        };

        /// <summary>
        /// Stores its three arguments unchanged; every Desc entry is created through it.
        /// </summary>
        public UnionSelectorGeneratedDescriptor(KerDefinesGeneratedTypes a_StructureTypeId, string a_Union, string a_Field)
        {
            StructureTypeId = a_StructureTypeId;
            Union = a_Union;
            Field = a_Field;
        }


    }

    /// <summary>
    /// Per-line format descriptor for a union, tied to a selector type and a selector value held as
    /// a string.
    /// </summary>
    public struct UnionTraceFormatingLineDescriptor
    {
        public KerDefinesGeneratedTypes UnionTypeId;
        public string TraceFormat;
        public string TraceArgs;
        public int TraceLine;
        public KerDefinesGeneratedTypes SelectorType;
        public string SelectorValue;

        /// <summary>
        /// The parameter order differs from the field order: selector type, selector value and line
        /// number come before format and arguments, so positional calls must follow this signature
        /// rather than the field list.
        /// </summary>
        public UnionTraceFormatingLineDescriptor(KerDefinesGeneratedTypes a_UnionTypeId, KerDefinesGeneratedTypes a_SelectorType, string a_SelectorValue, int a_TraceLine, string a_TraceFormat, string a_TraceArgs)
        {
            UnionTypeId = a_UnionTypeId;
            TraceFormat = a_TraceFormat;
            TraceArgs = a_TraceArgs;
            TraceLine = a_TraceLine;
            SelectorType = a_SelectorType;
            SelectorValue = a_SelectorValue;
        }

        /// <summary>
        /// Zero-length table, so iterating it does nothing and any search by UnionTypeId finds no
        /// entry.
        /// </summary>
        public static ValueType[] Desc = new ValueType[0];
    }

    /// <summary>
    /// Per-line format descriptor for a structure, with no selector fields.
    /// </summary>
    public struct StructureTraceFormatingLineDescriptor
    {
        public KerDefinesGeneratedTypes StructureTypeId;
        public string TraceFormat;
        public string TraceArgs;
        public int TraceLine;

        /// <summary>
        /// The line number comes before format and arguments, unlike the field order above.
        /// </summary>
        public StructureTraceFormatingLineDescriptor(KerDefinesGeneratedTypes a_StructureTypeId, int a_TraceLine, string a_TraceFormat, string a_TraceArgs)
        {
            StructureTypeId = a_StructureTypeId;
            TraceFormat = a_TraceFormat;
            TraceArgs = a_TraceArgs;
            TraceLine = a_TraceLine;
        }

        /// <summary>
        /// Holds no entries, like the union line table.
        /// </summary>
        public static ValueType[] Desc = new ValueType[0];
    }

    /// <summary>
    /// Ties a structure type and a KerDefinesTraceAddresses value to a field path.
    /// </summary>
    public struct TraceAddressGeneratedDescriptor
    {
        public KerDefinesGeneratedTypes StructureTypeId;
        public KerDefinesTraceAddresses Address;
        public string Field;

        public TraceAddressGeneratedDescriptor(KerDefinesGeneratedTypes a_StructureTypeId, KerDefinesTraceAddresses a_Address, string a_Field)
        {
            StructureTypeId = a_StructureTypeId;
            Address = a_Address;
            Field = a_Field;
        }

        /// <summary>
        /// Zero-length, so enumerating it yields nothing.
        /// </summary>
        public static ValueType[] Desc = new ValueType[0];
    }

    #region ApiAl enums
    /// <summary>
    /// Members take implicit values from 0, so VOICE is 0, A56KB_MODEM is 3 and MAX is 4, the
    /// number of members before it. A zero-filled field reads as VOICE.
    /// </summary>
    public enum APIALCOMMON_E_CALL_TYPE
    {
        VOICE,
        FAX,
        A31KHZ_AUDIO,
        A56KB_MODEM,
        MAX
    }
    /// <summary>
    /// NONE is 0 and therefore the default value, FSK is 1, DTMF is 2 and MAX is 3.
    /// </summary>
    public enum APIALCOMMON_E_CLIP_MODE
    {
        NONE,
        FSK,
        DTMF,
        MAX
    }

    /// <summary>
    /// EIA_n has value n for n from 0 to 7, so MAX is 8. Inserting a member before MAX renumbers
    /// every member after it.
    /// </summary>
    public enum APIALCOMMON_E_LINE_MODE
    {
        EIA_0,
        EIA_1,
        EIA_2,
        EIA_3,
        EIA_4,
        EIA_5,
        EIA_6,
        EIA_7,
        MAX
    }

    /// <summary>
    /// SIMPLE is 0, REVERSE_POLARITY is 1, TARIF_PULSE is 2 and MAX is 3.
    /// </summary>
    public enum APIALCOMMON_E_SIGNALING_MODE
    {
        SIMPLE,
        REVERSE_POLARITY,
        TARIF_PULSE,
        MAX
    }

    /// <summary>
    /// USER is 0 and so the default, REAL600 is 3 and MAX is 4.
    /// </summary>
    public enum APIALCOMMON_E_SLIC_MODE
    {
        USER,
        ETSI600,
        GERMANY,
        REAL600,
        MAX
    }

    /// <summary>
    /// NONE is 0, P12KHZ is 1, P16KHZ is 2 and MAX is 3. NONE is also a member of
    /// APIALCOMMON_E_CLIP_MODE, and the two are told apart only by their type.
    /// </summary>
    public enum APIALCOMMON_E_TARIF_PULSE_MODE
    {
        NONE,
        P12KHZ,
        P16KHZ,
        MAX
    }

    #endregion

    #region ApiBio enums

    /// <summary>
    /// UNKNOWN is 0, so an unset port state reads as UNKNOWN. The trailing comma after MAX is
    /// allowed and adds no member.
    /// </summary>
    public enum APIBIO_E_PORT_STATE
    {
        UNKNOWN,
        ON,
        OFF,
        MAX,
    }

    #endregion

    #region ApiTablesRes enums

    /// <summary>
    /// IN is 0, OUT is 1, BIDIR is 2 and MAX is 3.
    /// </summary>
    public enum APITABLESRES_E_RES_DIRECTION
    {
        IN,
        OUT,
        BIDIR,
        MAX
    }

    /// <summary>
    /// Only bit 0x001 is named, so a value of 0 has no name and formats as "0". A value with any
    /// unnamed bit set formats as its number; for example, 3 formats as "3".
    /// </summary>
    [Flags]
    public enum APITABLESRES_E_REST_PORTS_FLAGS
    {
        /* port generated a name according to the rule name*<NUM> */
        PORT_GENERATED_NAME = 0x001,
    }

    #endregion
    #region ApiPsCommon enums
    /// <summary>
    /// Ten states run from FREE (0) to IN_CHECK_PENDING_ALLOC (9), then MAX is 10. FREE is the
    /// value of a zeroed field.
    /// </summary>
    public enum APIPSCOMMON_E_CON_CHAN_STATE
    {
        FREE,
        SUSPEND,
        IN_ALLOC,
        ALLOC,
        IN_FREE,
        PENDING_FREE,
        PENDING_ALLOC,
        IN_CHECK,
        IN_CHECK_PENDING_FREE,
        IN_CHECK_PENDING_ALLOC,
        MAX
    }
    /// <summary>
    /// NULL is an ordinary member name here, not the null reference. It has value 0, DONE is 5 and
    /// MAX is 6.
    /// </summary>
    public enum APIPSCOMMON_E_CON_CLEARING_STATE
    {
        NULL,
        ACTIVE,
        IN_FREE,
        RELEASE_REQ,
        RELEASE_RESP,
        DONE,
        MAX
    }
    /// <summary>
    /// UNASSIGNED is 0, WAIT_ASSIGN is 1, ASSIGNED is 2 and MAX is 3.
    /// </summary>
    public enum APIPSCOMMON_E_CON_CR_STATE
    {
        UNASSIGNED,
        WAIT_ASSIGN,
        ASSIGNED,
        MAX
    }
    /// <summary>
    /// IDLE is 0 and the default, STACK_HOLDED is 6 and MAX is 7.
    /// </summary>
    public enum APIPSCOMMON_E_CON_HOLD_STATE
    {
        IDLE,
        HOLD_IND,
        HOLDED,
        RETRIEVE_IND,
        HOLD_REQ,
        RETRIEVE_REQ,
        STACK_HOLDED,
        MAX
    }
    /// <summary>
    /// NULL is 0, MS_PROCEEDING is 5 and MAX is 6. The names NULL and IN_FREE repeat in other enums
    /// with their own values.
    /// </summary>
    public enum APIPSCOMMON_E_CON_MSG_STATE
    {
        NULL,
        SEND_REQ,
        PROCEEDING,
        CANCEL_REQ,
        RECEIVED_IND,
        MS_PROCEEDING,
        MAX
    }

    /// <summary>
    /// CALL here is 5, whereas APIPSCOMMON_E_CON_TYPE.CALL is 0. Converting between the two enums
    /// by number therefore does not keep the name: 5 cast to APIPSCOMMON_E_CON_TYPE is an unnamed
    /// value. DSS1HLD is 7 and MAX is 8.
    /// </summary>
    public enum APIPSCOMMON_E_CON_STATE_TYPE
    {
        CR,
        CHAN,
        CLR,
        HOLD,
        MSG,
        CALL,
        CLIP,
        DSS1HLD,
        MAX
    }

    /// <summary>
    /// CALL is 0, MSG is 1 and MAX is 2.
    /// </summary>
    public enum APIPSCOMMON_E_CON_TYPE
    {
        CALL,
        MSG,
        MAX
    }

    /// <summary>
    /// NONE is 0, WAIT_MAP is 1, READY is 2 and MAX is 3.
    /// </summary>
    public enum APIPSCOMMON_E_PORT_CAUSE_MAP_STATE
    {
        NONE,
        WAIT_MAP,
        READY,
        MAX
    }
    /// <summary>
    /// LOGOUT is 0 and the default, PENDING_LOGIN is 5 and MAX is 6.
    /// </summary>
    public enum APIPSCOMMON_E_PORT_CP_LOG_STATE
    {
        LOGOUT,
        PENDING_LOGIN_WAIT_MAP,
        IN_LOGIN,
        LOGIN,
        PENDING_LOGOUT,
        PENDING_LOGIN,
        MAX
    }

    /// <summary>
    /// The two bits combine: a value of 3 formats as "CP_ON_HOOK_REQ_HANDLED,
    /// PEER_CHANNEL_ACK_HANDLED", and 0 has no name.
    /// </summary>
    [Flags]
    public enum APIPSCOMMON_E_PORT_FLAG 
    {
        CP_ON_HOOK_REQ_HANDLED = 0x0001,
        PEER_CHANNEL_ACK_HANDLED = 0x0002
    }
    /// <summary>
    /// NULL is 0, READY is 6, ERROR is 8 and MAX is 9. Because the states are plain ordinals,
    /// comparisons such as greater-than depend on this member order.
    /// </summary>
    public enum APIPSCOMMON_E_PORT_HW_STATE
    {
        NULL,
        WAIT_CONFIG,
        IN_HW_CONFIG,
        IN_HW_STARTED,
        CONFIG_CHANGED,
        IN_HW_STOPPED,
        READY,
        IN_ERROR_STOPPED,
        ERROR,
        MAX
    }
    /// <summary>
    /// HW is 0, STACK is 3, SIP_GW is 7 and MAX is 8.
    /// </summary>
    public enum APIPSCOMMON_E_PORT_STATE_TYPE
    {
        HW,
        CP_LOG,
        CAUSE_MAP,
        STACK,
        USSD,
        IMEI,
        SIP,
        SIP_GW,
        MAX
    }

    /// <summary>
    /// IDLE is 0, IN_MUTE is 1, MUTED is 2 and MAX is 3.
    /// </summary>
    public enum APIPSCOMMON_E_UR_MUTE_STATE
    {
        IDLE,
        IN_MUTE,
        MUTED,
        MAX
    }
    #endregion
    #region Aoc enums
    /// <summary>
    /// NORMAL is 0, MESSAGE is 3 and MAX is 4.
    /// </summary>
    public enum AOC_E_CS_TYPE
    {
        NORMAL,
        FORWARDED,
        TRANSFERED,
        MESSAGE,
        MAX
    }
    /// <summary>
    /// Without [Flags], ALL is just the ordinal 4, not a combination of the members before it. MAX
    /// is 5.
    /// </summary>
    public enum AOC_E_HISTORY_TYPE
    {
        DIALED,
        MISSED,
        RECIEVED,
        MESSAGES,
        ALL,
        MAX
    }
    /* transaction free metering based on sim vip list only not impact transaction */
    public enum AOC_E_TARIF_CREDIT_MODE
    {
        /// <summary>
        /// NO_FM_TRANS is 0 and the default, USE_NEW_FM_FIRST is 1, USE_TRANS_FM_FIRST is 2 and MAX
        /// is 3.
        /// </summary>
        NO_FM_TRANS,
        USE_NEW_FM_FIRST,
        USE_TRANS_FM_FIRST,
        MAX
    }

    /// <summary>
    /// PORT is 0, STATION is 1, USER is 2, SIM is 3 and MAX is 4.
    /// </summary>
    public enum AOC_E_TARIF_OBJ_TYPE
    {
        PORT,
        STATION,
        USER,
        SIM,
        MAX
    }
    /// <summary>
    /// ZONE is 0, VIP is 1, PREFIX is 2 and MAX is 3.
    /// </summary>
    public enum AOC_E_TARIF_PREFIX_TYPE
    {
        ZONE,
        VIP,
        PREFIX,
        MAX
    }

    #endregion
}

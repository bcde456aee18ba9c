namespace CommonUtils.DefsGen
{
    /// <summary>
    /// Kind of a generated type. The trace code names one kind under several names
    /// (generator generations); the names of one kind share its value.
    /// </summary>
    public enum TypeContents
    {
        /// <summary>
        /// Aliases share one value, so a switch may use only one name per value, and ToString on
        /// such a value may return any of its names.
        /// </summary>
        ExplicitWidthPrimitive = 0,
        String = ExplicitWidthPrimitive,
        IsIntegral = ExplicitWidthPrimitive,
        ImplicitWidthPrimitive = 1,
        Float = ImplicitWidthPrimitive,
        IsUnsigned = ImplicitWidthPrimitive,
        Atomic = 2,
        Pointer = 3,
        Struct = 4,
        Structure = Struct,
        Tc_structured = Struct,
        Union = 5,
        Tc_union = Union,
        Enumeration = 6,
        Enum = Enumeration,
        IsEnum = Enumeration,
        Tc_ordinal = Enumeration,
        Bitfield = 7,
        Tc_bitfield = Bitfield,
        Typedef = 8,
        Tc_typedef = Typedef,
        Function = 9,
        /// <summary>
        /// Max follows the last kind, Function, so it equals the number of kinds and lies outside
        /// the valid range.
        /// </summary>
        Max = 10,
    }

    /// <summary>
    /// How the body of a trace record is laid out.
    /// </summary>
    public enum TraceRecordContentsType
    {
        /// <summary>
        /// CNT_unknown shares 0 with the typed names, so a default-initialized value reads as a
        /// typed record.
        /// </summary>
        CNT_unknown = 0,
        GeneratedType = CNT_unknown,
        TraceRecordType = CNT_unknown,
        Typed = CNT_unknown,
        CNT_BINARY = 1,
        Raw = CNT_BINARY,
        TraceRecordBinary = CNT_BINARY,
        CNT_STRING = 2,
        String = CNT_STRING,
        TraceRecordMultiLineString = CNT_STRING,
        CNT_TEXT = 3,
        Default = CNT_TEXT,
        CNT_DECODED = 4,
        Message = CNT_DECODED,
        TraceRecordMessage = CNT_DECODED,
        Ies = 5,
        TraceRecordOldInformationElement = Ies,
        RawMessage = 6,
        TraceRecordOldMessage = RawMessage,
        Invalid = 7,
    }

    /// <summary>
    /// How the body of an information element is laid out.
    /// </summary>
    public enum IEContentsType
    {
        /// <summary>
        /// No member holds 1; a cast from 1 still succeeds but matches none of these names.
        /// </summary>
        Raw = 0,
        Envelope = 2,
        String = 3,
        Generated = 4,
    }

    /// <summary>
    /// Print layout of a constructed type.
    /// </summary>
    public enum TracePrintTypeFormatMode
    {
        MultiLine = 0,
        OneLine = 1,
        OneLineNoIndentation = 2,
        LineOrder = 3,
        PrintTypeProps_Pvalue = 4,
        TpTypeNotArray = 5,
        TpTypeIsArray = 6,
    }

    /// <summary>
    /// Index of an implicit width in TraceCoreInfo.ImplicitWidth.
    /// </summary>
    public enum TraceImplicitType
    {
        /// <summary>
        /// These are slot indices, not bit counts; renumbering changes which entry of
        /// TraceCoreInfo.ImplicitWidth is read.
        /// </summary>
        IW_32Bits = 3,
        IW_64Bits = 4,
    }
}

/*
 * Turns parsed trace records into trees of print nodes. FormatRecord picks the record-level
 * formatter from the record's trace-id descriptor. That formatter walks the parsed elements and
 * hands information elements (IEs) to IE formatters and typed elements to type formatters, each
 * chosen by its descriptor. All text goes through string.Format with this object as the format
 * provider, so every placeholder passes through the custom formatter; there the NumFormat setting
 * and the address flag decide how numbers print. The record currently being formatted and the
 * first-line element are kept as instance state, so one printer formats one record at a time.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using CommonUtils.DefsGen;
using TracePrintGenerated;

namespace Wrapper.TracePrint
{
    public partial class TraceRecordPrinter : TraceMainOwnedObject, IFormatProvider, ICustomFormatter
    {
        /// <summary>
        /// Global number style: DontChange prints numbers as their format string asks, while
        /// ForceDecimal and ForceHex rewrite the 'x' and 'd' formats in the custom formatter.
        /// </summary>
        Trace.TraceNumFormat m_NumFormat = Trace.TraceNumFormat.DontChange;
        TracePrintDump m_Dumper;
        /// <summary>
        /// Element being rendered by FormatConstructedTypeFirstLine; a second request for the same
        /// element while it is set throws instead of recursing.
        /// </summary>
        TraceRecordElementBaseType FirstLineElement;
        /// <summary>
        /// Set only during FormatRecord and FormatAddress; the 'H' handle format reads the record's
        /// core through it.
        /// </summary>
        TraceRecord m_CurrentFormatedRecord;
        /// <summary>
        /// True only inside FormatAddress, where 'x' and 'd' formats ignore NumFormat and print as
        /// written.
        /// </summary>
        bool m_FormatAddress;
        Trace.TraceThreadNameFormat m_ThreadNameFormat = Trace.TraceThreadNameFormat.CoreNameForNonLocal;
        /// <summary>
        /// Selector format used when a union descriptor gives none: a selector of 3 prints as
        /// "(3):".
        /// </summary>
        TracePrintFormatInfo DefaultSelectorFmt = TracePrintFormatInfo.Create("({0}):", null);


        public TraceRecordPrinter(TraceMain owner)
            : base(owner)
        {
            // Starts with a dumper built by its one-argument constructor; SetDump can replace it
            // with one built from explicit head, tail and row values.
            m_Dumper = new TracePrintDump(this);
        }

        public Trace.TraceThreadNameFormat ThreadNameFormat
        {
            get { return m_ThreadNameFormat; }
            set { 
                    if ( m_ThreadNameFormat != value)
                    {
                        System.GC.Collect();
                    }
                    m_ThreadNameFormat = value; 
            }            
        }
        
        public Trace.TraceNumFormat NumFormat
        {
            get { return m_NumFormat; }
            set { 
                    if ( m_NumFormat != value)
                    {
                        System.GC.Collect();
                    }
                    m_NumFormat = value; 
            }            
        }

        /// <summary>
        /// Returns this only when asked for an ICustomFormatter, so string.Format routes every
        /// placeholder to ICustomFormatter.Format below; any other request gets null.
        /// </summary>
        object IFormatProvider.GetFormat(Type formatType)
        {
            if (formatType == typeof(ICustomFormatter))
                return this;
            return null;
        }

        //---------------------------------------------------------------------------------

        string FormatDefault(string format, object arg, IFormatProvider formatProvider)
        {
            // Passes the format and provider on to the argument's own IFormattable.ToString.
            IFormattable fArg = arg as IFormattable;
            return fArg.ToString(format, formatProvider);
        }

        string FormatHexadecimal(string format, object arg, IFormatProvider formatProvider)
        {
            int NumOfDigits;
            string DecFormat;

            // Addresses are printed as written, whatever NumFormat says.
            if (m_FormatAddress)
            {
                return FormatDefault(format, arg, formatProvider);
            }
            // The digit count comes from the text after the leading letter: "x8" gives 8, while a
            // bare "x" fails to parse and leaves 0.
            int.TryParse(format.Substring(1), out NumOfDigits);

            switch (m_NumFormat)
            {
                case Trace.TraceNumFormat.ForceDecimal:
                    // Picks a decimal width that holds the largest value of that many hex digits:
                    // "x" gives "d", "x4" gives "d5" (0xFFFF = 65535), "x8" gives "d11"
                    // (0xFFFFFFFF has 10 digits).
                    if (NumOfDigits == 0)
                    {
                        DecFormat = "d";
                    }
                    else if (NumOfDigits < 5)
                    {
                        DecFormat = string.Format("d{0:d}", NumOfDigits + 1);
                    }
                    else
                        DecFormat = string.Format("d{0:d}", NumOfDigits + 3);

                    return FormatDefault(DecFormat, arg, formatProvider);
                case Trace.TraceNumFormat.ForceHex:
                    // The hex digits are kept and only the "0x" prefix is added, e.g. "x4" of 255
                    // prints "0x00ff".
                    return ("0x" + FormatDefault(format, arg, formatProvider));
            }

            return FormatDefault(format, arg, formatProvider);

        }

        string FormatDecimal(string format, object arg, IFormatProvider formatProvider)
        {
            if (m_FormatAddress)
            {
                return FormatDefault(format, arg, formatProvider);
            }

            switch (m_NumFormat)
            {
                case Trace.TraceNumFormat.ForceHex:
                    // The 'd' or 'D' is swapped for a lowercase 'x' with the same width, so "d4"
                    // of 255 prints "0x00ff".
                    return ("0x" + FormatDefault(("x" + format.Substring(1)), arg, formatProvider));
            }

            return (FormatDefault(format, arg, formatProvider));
        }

        string FormatHandle(string format, object arg, IFormatProvider formatProvider)
        {
            TraceRecordElementFormattableConvertible H = arg as TraceRecordElementFormattableConvertible;
            // Turns the element's value into a handle name through the current record's core, so
            // this only works while FormatRecord or FormatAddress has set the current record.
            return (CurrentFormatedRecord.Core.GetHandleName((int)H.ToUInt32(formatProvider),this));
        }

        string ICustomFormatter.Format(string format, object arg, IFormatProvider formatProvider)
        {
            TraceRecordElementFormattableConvertible I;

            // Null arguments print as empty text rather than failing.
            if (arg == null)
                return string.Empty;

            if (format == null || format.Length == 0)
            {
                // With no format given, a trace element whose type is neither a pointer nor a
                // function goes through FormatDecimal, so ForceHex still affects it. Pointer and
                // function elements fall through to the checks below.
                I = arg as TraceRecordElementFormattableConvertible;

                if (I != null)
                {
                    if (I.Desc.Contents != TypeContents.Pointer && I.Desc.Contents != TypeContents.Function)
                        return (FormatDecimal("d", arg, formatProvider));
                } if (arg is int || arg is long || arg is uint)
                {
                    // Plain int, long and uint values also go through FormatDecimal; other integer
                    // types take the IFormattable branch and ignore NumFormat.
                    return (FormatDecimal("d", arg, formatProvider));
                }
                else if (arg is IFormattable)
                {
                    return (((IFormattable)arg).ToString(string.Empty, formatProvider));
                }
                return (string.Format("{0}", arg));
            }

            // Values that cannot take a format string print with ToString and the format is
            // dropped.
            if (!(arg is IFormattable))
            {
                return arg.ToString();
            }
            // Only the first letter chooses the path: 'd'/'D' decimal, 'x'/'X' hex, uppercase 'H'
            // handle name. Anything else, including lowercase 'h', goes straight to the value's
            // own formatting.
            switch (format[0])
            {
                case 'D':
                case 'd':
                        return FormatDecimal(format, arg, formatProvider);
                case 'X':
                case 'x':
                        return FormatHexadecimal(format, arg, formatProvider);
                case 'H':
                    return FormatHandle(format, arg,formatProvider);
            }
            return FormatDefault(format, arg, formatProvider);
        }

        public string Format(string Fmt, params object[] Args)
        {
            // Passing this as the provider is what sends each argument through
            // ICustomFormatter.Format.
            return string.Format(this, Fmt , Args);
        }

        //---------------------------------------------------------------------------------

        public TracePrintDump Dumper 
        {
            get { return m_Dumper; }
        }

        public void SetDump(int head, int tail, int row)
        {
            m_Dumper = new TracePrintDump(this, head, tail, row);
        }

        public string FormatEnum(int Value, KerDefinesGeneratedTypes Id)
        {
            // Looks up the enum descriptor by id and has it turn the raw integer into a value
            // whose text form, formatted with this printer, gives the name.
            EnumDescriptor D = Main.Descriptors.GetEnumDesc(Id);
            IConvertible En = D.GetObject(Value) as IConvertible;
            return (En.ToString(this));
        }

        public string FormatBitfield(int Value, KerDefinesGeneratedTypes Id)
        {
            BitfieldDescriptor D = Main.Descriptors.GetBitfieldDesc(Id);
            IConvertible En = D.GetObject(Value) as IConvertible;
            return (En.ToString(this));
        }

        public string FormatTypeElement(TraceRecordElementBaseType T, TracePrintFormatInfo Fmt)
        {
            object[] Os;
            // With no format info the element prints through "{0}" as a whole. With a format but
            // no Args, the element is the single argument. Otherwise the fields named by Args
            // become the positional arguments of the format.
            if (Fmt == null)
            {
                return Format("{0}", T);
            }
            if (Fmt.Args == null)
            {
                return Format(Fmt.Format, T);
            }
            else 
            {
                Os = T.GetFields(Fmt.Args);
                return Format(Fmt.Format, Os);
            }
        }

        //---------------------------------------------------------------------------------

        void FormatNodeType(TraceRecordPrintNode Node, TraceRecordElementBaseType E
                            , TracePrintFormatInfo Fmt, TracePrintFormatInfo TopFmt)
        {
            // Format infos passed in take priority over the descriptor's own. When a top-attribute
            // format exists, its text is added as an attribute of the record's top node rather
            // than of this node.
            if (TopFmt == null)
            {
                TopFmt = E.Desc.TopAttrFormatInfo;
            }
            if (TopFmt != null)
            {
                E.Parser.Record.TopNode.AddAtribute(FormatTypeElement(E, TopFmt));
            }

            if (Fmt == null)
            {
                Fmt = E.Desc.FormatInfo;
            }

            // The descriptor's formatter delegate does the actual rendering into the node.
            E.Desc.Formater(this, E, Node, Fmt);
        }
	}

    public partial class TraceRecordPrinter
    {
	    //---------------------------------------------------------------------------------
	    // type formatter
	    //---------------------------------------------------------------------------------
	    public static void FormaterTypeDump(TraceRecordPrinter Printer, TraceRecordElementBaseType T, 
					    TraceRecordPrintNode Node, TracePrintFormatInfo Fmt)
	    {
		    TraceRecordElementDump D;

		    // Prints the element's one-line text first, then adds the dump lines as child nodes
		    // when the element carries dump data.
		    FormaterTypeSimple(Printer, T, Node, Fmt);
		    D = T as TraceRecordElementDump;
		    if (D != null && D.DumpData != null)
			    Node.AddNodeRange(Printer.Dumper.Dump(D.DumpData));
	    }

	    public static void FormaterTypeString(TraceRecordPrinter Printer, TraceRecordElementBaseType T, 
					    TraceRecordPrintNode Node, TracePrintFormatInfo Fmt)
	    {
		    TraceRecordElementString S;

		    FormaterTypeSimple(Printer, T, Node, Fmt);
		    S = T as TraceRecordElementString;
		    // Extra lines of a multi-line string become child nodes below the first line.
		    if (S != null && S.AdditionalLines.Length > 0)
			    Node.AddNodeRange(S.AdditionalLines);
	    }

	    public static void FormaterTypeSimple(TraceRecordPrinter Printer, TraceRecordElementBaseType T, 
					    TraceRecordPrintNode Node, TracePrintFormatInfo Fmt)
	    {
		    Node.Contents.Append(Printer.FormatTypeElement(T, Fmt));
	    }

	    public static void FormaterTypeDefault(TraceRecordPrinter Printer, TraceRecordElementBaseType T, 
					    TraceRecordPrintNode Node, TracePrintFormatInfo Fmt)
	    {
		    Node.AddNode(Printer.Format("Type {0} Contents {1}", T.Desc.Id, T.Desc.Contents));
	    }

	    public static void FormaterTypeTypedef(TraceRecordPrinter Printer, TraceRecordElementBaseType T, 
					    TraceRecordPrintNode Node, TracePrintFormatInfo Fmt)
	    {
		    TraceRecordElementBaseType E;
		    int i;
		    TraceRecordPrintNode IN;

		    // A typedef with one element renders that element in place and passes the caller's
		    // format on. With several elements, each goes into its own indexed child node between
		    // OpenIndex and CloseIndex.
		    if (T.Elements.Count == 1)
		    {
			    E = T.Elements[0] as TraceRecordElementBaseType;
			    Printer.FormatNodeType(Node, E, Fmt, null);
			    return;
		    }
		    Node.OpenIndex(Printer);
		    {
			    i = 0;
			    foreach (TraceRecordElementBaseType member in T.Elements)
			    {
				    IN = Node.AddIndexNode(i);
				    Printer.FormatNodeType(IN, member, Fmt,null);
				    i++;
			    }
		    }
		    Node.CloseIndex();
	    }

	    //---------------------------------------------------------------------------------

	    public string FormatConstructedTypeFirstLine(TraceRecordElementBaseType T)
	    {
		    TraceRecordPrintNode N;
		    string R = string.Empty;

		    // Detects re-entry for the same element, such as a type whose first-line format refers
		    // back to itself, and throws instead of recursing without end.
		    if (object.ReferenceEquals(T, this.FirstLineElement))
			    throw new Exception("Cyclic format "); 
		    this.FirstLineElement = T;

		    // Renders into a detached node and returns only its Contents text, so any child nodes
		    // produced are dropped.
		    N = new TraceRecordPrintNode(null);
		    this.FormatNodeType(N, T, null, null);
		    R = N.Contents.ToString();

		    // Cleared so the same element can be rendered again by a later, non-nested call.
		    this.FirstLineElement = null;
		    return (R);
	    }

	    void FormatNodeConstructedTypeMember(TraceRecordPrintNode Node, TraceRecordElementBaseType M, 
										    ConstructedTypeTraceFormatInfo SF, int i)
	    {
		    TracePrintFormatInfo AttrFmt;
		    TracePrintFormatInfo MemberFmt;

		    // The member's top-attribute and trace format infos are both looked up by its index i
		    // in the type.
		    AttrFmt = SF.GetMemberTopAttrFmtInfo(i);
		    MemberFmt = SF.GetMemberTraceFmtInfo(i);

		    // Puts a comma separator into the node before the member.
		    Node.AppendContentsComma();

		    // A member with no custom format string is opened with the member itself and uses its
		    // descriptor's format. A member with its own format string is opened with null and
		    // printed with that format.
		    if (MemberFmt == null)
		    {
			    Node.OpenMember(this, M);
			    this.FormatNodeType(Node, M, null, AttrFmt);
			    Node.CloseMember();
			    return;
		    }
		    if (MemberFmt.Format == null)
		    {
			    Node.OpenMember(this, M);
			    this.FormatNodeType(Node, M, null, AttrFmt);
			    Node.CloseMember();
		    }
		    else
		    {
			    Node.OpenMember(this, null);
			    this.FormatNodeType(Node, M, MemberFmt, AttrFmt);
			    Node.CloseMember();
		    }
	    }

	    void FormatNodeConstructedTypeAllMembers(TraceRecordPrintNode Node, TraceRecordElementBaseType T, 
					    ConstructedTypeTraceFormatInfo SF)
	    {
		    TraceRecordPrintNode N;
		    TraceRecordElementBaseType M;
		    TracePrintFormatInfo MemberFmt;

		    // N starts at the parent node and is reassigned for each member.
		    N = Node;
		    for (int i = 0; i < T.Elements.Count; i++)
		    {
			    M = T.Elements[i] as TraceRecordElementBaseType;
			    MemberFmt = SF.GetMemberTraceFmtInfo(i);

			    // A member with no format info is placed on the parent node in
			    // OneLineNoIndentation mode and on a new child node in the other modes.
			    if (MemberFmt == null)
			    {
				    if (SF.FormatMode == TracePrintTypeFormatMode.OneLineNoIndentation)
				    {
					    N = Node;
				    }
				    else
				    {
					    N = Node.AddNode();
				    }
				    
				    this.FormatNodeConstructedTypeMember(N, M, SF, i);
			    }
			    else
			    {
				    // A format line of -2 hides the member; any other value puts it on the node at
				    // that line index, so several members can share one line.
				    if (MemberFmt.Line == -2)
					    continue;
				    N = Node[MemberFmt.Line];
				    this.FormatNodeConstructedTypeMember(N, M, SF, i);
			    }
		    }
	    }

	    void FormatNodeConstructedTypeLines(TraceRecordPrintNode Node, TraceRecordElementBaseType T,
											ConstructedTypeTraceFormatInfo SF)
	    {
		    int LineCorrection = 0;
		    int NodeIndex;
		    object[] ObjArr;
            TraceRecordElementString TS;
		    // In LineOrder mode each line format renders the whole element onto the node at its
		    // line index. Its Args then pick the fields whose extra string lines are added under
		    // that node.
		    foreach (TracePrintFormatInfo LF in SF.LinesFormatInfo.Values)
		    {
			    NodeIndex = LF.Line + LineCorrection;
			    FormaterTypeSimple(this, T, Node[NodeIndex], LF);
			    if (LF != null && LF.Args != null)
			    {
				    ObjArr = T.GetFields(LF.Args);
				    foreach (object O in ObjArr)
				    {
					    TS = O as  TraceRecordElementString;
					    if (TS != null && TS.AdditionalLines.Length > 0)
					    {
						    Node[NodeIndex].AddNodeRange(TS.AdditionalLines);
						    if (NodeIndex == 0)
						    {
							    LineCorrection += TS.AdditionalLines.Length;
						    }
					    }
				    }
			    }
		    }

	    }

	    public static void FormaterTypeStruct(TraceRecordPrinter Printer, TraceRecordElementBaseType T, 
					    TraceRecordPrintNode Node, TracePrintFormatInfo Fmt)
	    {
		    ConstructedTypeTraceFormatInfo SF;

		    // A caller-supplied format prints the whole struct on one line and skips the
		    // per-member layout.
		    if (Fmt != null)
		    {
			    FormaterTypeSimple(Printer, T, Node, Fmt);
			    return;
		    }

		    // The layout comes from the constructed-type format info found for the type id; a mode
		    // not listed here prints nothing.
		    SF = T.Parser.Descs.SearchConstructedTypeFormatInfo(T.Desc.Id);
		    switch (SF.FormatMode)
		    {
			    case TracePrintTypeFormatMode.OneLine:
			    case TracePrintTypeFormatMode.MultiLine:
			    case TracePrintTypeFormatMode.OneLineNoIndentation:
				    Printer.FormatNodeConstructedTypeAllMembers(Node, T, SF);
				    return;
			    case TracePrintTypeFormatMode.LineOrder:
				    Printer.FormatNodeConstructedTypeLines(Node, T, SF);
				    return;
		    }
	    }

	    //------------------------------------------------------------------
	    // union member print

	    void FormatUnionSelector(TraceRecordPrintNode Node, TraceRecordElementUnion U, TracePrintFormatInfo Fmt)
	    {
		    // With no selector format the selector prints through DefaultSelectorFmt. A format
		    // without Args formats the selector alone. A format with Args takes its fields from
		    // the union element itself.
		    if (Fmt == null)
		    {
			    Node.Contents.Append(FormatTypeElement(U.Selector, DefaultSelectorFmt));
			    return;
		    }

		    if (Fmt.Args == null)
		    {
			    Node.Contents.Append(FormatTypeElement(U.Selector, Fmt));
		    }
		    else
		    {
			    Node.Contents.Append(FormatTypeElement(U, Fmt));
		    }
	    }

	    public static void FormaterTypeUnion(TraceRecordPrinter Printer, TraceRecordElementBaseType T, 
					    TraceRecordPrintNode Node, TracePrintFormatInfo Fmt)
	    {
		    UnionDescriptor UD;
		    TraceRecordElementUnion U;
		    ConstructedTypeTraceFormatInfo SF;
		    TraceRecordElementBinary B;

		    // As with structs, a supplied format prints the whole union on one line.
		    if (Fmt != null)
		    {
			    FormaterTypeSimple(Printer, T, Node, Fmt);
			    return;
		    }
		
		    U = T as TraceRecordElementUnion;
		    if (U == null) return;
		    UD = T.Parser.Descs.GetUnionDesc(T.Desc.Id);

		    // A union with no selector is printed as a hex dump of its first element when that
		    // element is binary.
		    if (U.Selector == null)
		    {  // Dump
			    B = T.Elements[0] as TraceRecordElementBinary;
			    if (B != null)
			    {
				    Node.AddNodeRange(Printer.Dumper.Dump(B.Data));
				    return;
			    }
		    }
		
		    // The format info is chosen by both the selector's value and the union's type id, so
		    // each selected member can have its own layout.
		    SF = T.Parser.Descs.SearchConstructedTypeFormatInfo(U.Selector.ValueLong, T.Desc.Id);

		    // When no member matches the selector, the selector prints (unless the descriptor
		    // suppresses it) and the raw first element is hex-dumped.
		    if (U.SelectedMember == null)
		    {
			    if (UD.SelectorNoPrint == false)
			    {
				    Printer.FormatUnionSelector(Node, U, UD.SelectorFormatInfo);
			    }

			    B = T.Elements[0] as TraceRecordElementBinary;
			    if (B != null)
				    Node.AddNodeRange(Printer.Dumper.Dump(B.Data));
			    return;
		    }
		    switch (U.SelectedMember.FormatMode)
		    {
			    case TracePrintTypeFormatMode.OneLine:
			    case TracePrintTypeFormatMode.MultiLine:
			    case TracePrintTypeFormatMode.OneLineNoIndentation:
				    if (UD.SelectorNoPrint == false)
				    {
					    Printer.FormatUnionSelector(Node, U, UD.SelectorFormatInfo);
				    }
				    Printer.FormatNodeConstructedTypeAllMembers(Node, T, SF);
				    return;
			    // LineOrder layouts print no selector; they rely on their line formats alone.
			    case TracePrintTypeFormatMode.LineOrder:
				    Printer.FormatNodeConstructedTypeLines(Node, T, SF);
				    return;
		    }
	    }
	    //------------------------------------------------------------------
	    public static FormaterTypeDelegate GetDefaultFormaterTypeDelegate(TypeContents Contents, KerDefinesGeneratedTypes Id)
	    {
		    switch (Contents)
		    {
			    case TypeContents.Union:
				    return FormaterTypeUnion;
			    case TypeContents.Struct:
				    return FormaterTypeStruct;
			    case TypeContents.ExplicitWidthPrimitive:
			    case TypeContents.ImplicitWidthPrimitive:
			    case TypeContents.Pointer:
			    case TypeContents.Enum:
			    case TypeContents.Function:
			    case TypeContents.Bitfield:
			    case TypeContents.Max:
				    return FormaterTypeSimple;
			    case TypeContents.Typedef:
				    return FormaterTypeTypedef;
			    default:
				    return FormaterTypeDefault;
		    }
	    }

	    //---------------------------------------------------------------------
	    // IE formatter
	    //---------------------------------------------------------------------

	    void FormatIE(TraceRecordElementIE IE, TraceRecordPrintNode Node)
	    {
		    // Looks up the IE's descriptor by its id and lets that descriptor render the IE.
		    IEDescriptor D = IE.Parser.Descs[IE.IEId];
		    D.Format(this, IE, Node);
	    }

	    public TraceRecordPrintNode FormatIEHead(TraceRecordElementIE IE, TraceRecordPrintNode ParentNode)
	    {
		    // Each IE gets its own child node whose head is the IE id.
		    TraceRecordPrintNode Node = ParentNode.AddNode();
		    Node.Head.Append(Format("{0}", IE.IEId));
		    return (Node);
	    }

	    public void FormatIEBodyRaw(TraceRecordElementIE IE, TraceRecordPrintNode Node)
	    {
		    TraceRecordElementBinary B;
            
            // Body elements start at index 2; the first two elements of an IE are not printed as
            // body. The raw body is the binary at index 2, shown as dump lines.
            if (IE.Elements.Count > 2)
		    {
			    B = IE.Elements[2] as TraceRecordElementBinary;
			    Node.AddNodeRange(Dumper.Dump(B.Data));
		    }
	    }

	    public void FormatIEBodyString(TraceRecordElementIE IE, TraceRecordPrintNode Node)
	    {
		    TraceRecordElementMultiLineString String;

		    if (IE.Elements.Count > 2)
		    {
			    String = IE.Elements[2] as TraceRecordElementMultiLineString;
			    if (String != null && String.Lines.Length > 0)
			    {
				    // The first string line goes on the IE node itself and each further line
				    // becomes a child node.
				    Node.Contents.Append(String.Lines[0]);
				    for (int i = 1; i < String.Lines.Length; i++)
				    {
					    Node.AddNode(String.Lines[i]);
				    }
			    }
		    }
	    }

	    public void FormatIEBodyIes(TraceRecordElementIE IE, TraceRecordPrintNode Node)
	    {
		    // Marks the node as an envelope; each nested IE from index 2 on then renders through
		    // its own descriptor into this node, so envelopes can nest.
		    Node.AddAtribute("Envelope");
		    for (int i = 2; i < IE.Elements.Count; i++)
		    {
			    FormatIE(IE.Elements[i] as TraceRecordElementIE, Node);
		    }
	    }

	    public void FormatIEBodyType(TraceRecordElementIE IE, TraceRecordPrintNode Node)
	    {
		    // Each typed body element is rendered with its descriptor's default format infos.
		    for (int i = 2; i < IE.Elements.Count; i++)
		    {
			    this.FormatNodeType(Node, IE.Elements[i] as TraceRecordElementBaseType, null, null);
		    }
	    }

	    public static void FormatIEDefault(TraceRecordPrinter Printer, TraceRecordElementIE IE, TraceRecordPrintNode Node)
	    {
		    // Fallback: prints the IE id head with no body.
		    Printer.FormatIEHead(IE, Node);
	    }

	    public static void FormatIERaw(TraceRecordPrinter Printer, TraceRecordElementIE IE, TraceRecordPrintNode Node)
	    {
		    TraceRecordPrintNode N;

		    // Each of these builds the head node, then writes its body between the open and close
		    // brackets that frame it.
		    N = Printer.FormatIEHead(IE, Node);
		    N.AppendContentsOpenBracket();
		    Printer.FormatIEBodyRaw(IE, N);
		    N.AppendContentsCloseBracket();
	    }

	    public static void FormatIEIes(TraceRecordPrinter Printer, TraceRecordElementIE IE, TraceRecordPrintNode Node)
	    {
		    TraceRecordPrintNode N;

		    N = Printer.FormatIEHead(IE, Node);
		    N.AppendContentsOpenBracket();
		    Printer.FormatIEBodyIes(IE, N);
		    N.AppendContentsCloseBracket();
	    }

	    public static void FormatIEType(TraceRecordPrinter Printer, TraceRecordElementIE IE, TraceRecordPrintNode Node)
	    {
		    TraceRecordPrintNode N;
		    N = Printer.FormatIEHead(IE, Node);
		    N.AppendContentsOpenBracket();
		    Printer.FormatIEBodyType(IE, N);
		    N.AppendContentsCloseBracket();
	    }

	    public static void FormatIEString(TraceRecordPrinter Printer, TraceRecordElementIE IE, TraceRecordPrintNode Node)
	    {
		    TraceRecordPrintNode N;
		    N = Printer.FormatIEHead(IE, Node);
		    N.AppendContentsOpenBracket();
		    Printer.FormatIEBodyString(IE, N);
		    N.AppendContentsCloseBracket();
	    }
	    //------------------------------------------------------------------

	    public static FormatIEDelegate GetDefaultFormatIEDelegate(IEContentsType ContentsType)
	    {
		    // Maps an IE contents kind to its formatter; unknown kinds print only the head.
		    switch (ContentsType)
		    {
			    case IEContentsType.Raw:
				    return FormatIERaw;
			    case IEContentsType.Generated:
				    return FormatIEType;
			    case IEContentsType.Envelope:
				    return FormatIEIes;
			    case IEContentsType.String:
				    return FormatIEString;
			    default:
				    return FormatIEDefault;
		    }
	    }

	    //------------------------------------------------------------------

	    public void InvokeDefaultIEFormater(TraceRecordElementIE IE, TraceRecordPrintNode Node)
	    {
		    FormatIEDelegate D;

		    // Uses the default formatter for the IE's contents kind instead of the descriptor's
		    // Format, so a caller gets the standard output for any IE.
		    D = GetDefaultFormatIEDelegate(IE.Parser.Descs[IE.IEId].ContentsType);
		    D(this, IE, Node);
	    }
	    //---------------------------------------------------------------------
	    // record format helpers
	    //---------------------------------------------------------------------
	    public void FormatMessageHead(TraceRecordParser Parser, TraceRecordPrintNode Node)
	    {
		    TraceRecordElementMessageHead MH;
		    MessGroupDescriptor MGD;
		    string ms;

		    // The first parsed element must be the message head. Its group chooses the enum that
		    // names the message id, and source and dest print as handle names, e.g. "Msg ( a -> b
		    // ) : name ".
		    MH = Parser.Elements[0] as TraceRecordElementMessageHead;
		    MGD = Parser.Descs[MH.Group];
            ms = FormatEnum(MH.MessId, MGD.IdEnum);
            Node.Head.Append(Format("Msg ( {1} -> {2} ) : {0} ", ms, Parser.Record.Core.GetHandleName((int)MH.Source,this), Parser.Record.Core.GetHandleName((int)MH.Dest,this)));
	    }

	    public void FormatRecordException(TraceRecordParser Parser, TraceRecordPrintNode Node, Exception PrintException)
	    {
		    // Puts a banner with the trace id and body length in the head, then one child line per
		    // exception present.
		    Node.Head.Append(Format(" !!!!!!!!!! EXCEPTION in TraceID:{0} (len {1}) !!!!!!!!!! ", Parser.Record.Id, Parser.BodySize));
		    if (PrintException != null)
		    {
			    Node.AddNode(Format(" Print Exception : {0}", PrintException.Message));
		    }
		    if (Parser.ParseException != null)
		    {
			    Node.AddNode(Format(" Parse Exception : {0}", Parser.ParseException.Message));
		    }

	    }

	    //------------------------------------------------------------------

	    public static void FormatRecordBinary(TraceRecordPrinter Printer, TraceRecordParser Parser, TraceRecordPrintNode Node)
	    {
		    TraceRecordElementBinary B;
		    // Head shows the trace id as its generated enum name plus the body length; the first
		    // element is hex-dumped when it is binary.
		    Node.Head.Append(Printer.Format("{0} (len {1})", (TracePrintGenerated.KerDefinesTraceIds)Parser.Record.Id, Parser.BodySize));
		    B = Parser.Elements[0] as TraceRecordElementBinary;
            if (B != null)
            {
                Node.AddNodeRange(Printer.Dumper.Dump(B.Data));
            }
	    }

	    public static void FormatRecordString(TraceRecordPrinter Printer, TraceRecordParser Parser, TraceRecordPrintNode Node)
	    {
		    TraceRecordElementMultiLineString S;
		    S = Parser.Elements[0] as TraceRecordElementMultiLineString;
		    // The first string line becomes the record head and the rest become child nodes.
		    if (S != null && S.Lines.Length > 0)
		    {
			    Node.Head.Append(S.Lines[0]);
			    for (int i = 1; i < S.Lines.Length; i++)
			    {
				    Node.AddNode(S.Lines[i]);
			    }
		    }
	    }

	    public static void FormatRecordNonIeMessage(TraceRecordPrinter Printer, TraceRecordParser Parser, TraceRecordPrintNode Node)
	    {
		    TraceRecordElementBinary B;
		    Printer.FormatMessageHead(Parser, Node);
		    // After the message head, element 1, when present and binary, is shown as a hex dump.
		    if (Parser.Elements.Count > 1)
		    {
			    B = Parser.Elements[1] as TraceRecordElementBinary;
                if (B != null)
                {
                    Node.AddNodeRange(Printer.Dumper.Dump(B.Data));
                }
		    }
	    }

	    public static void FormatRecordIes(TraceRecordPrinter Printer, TraceRecordParser Parser, TraceRecordPrintNode Node)
	    {
		    Node.Head.Append(Printer.Format("{0}", (TracePrintGenerated.KerDefinesTraceIds)Parser.Record.Id));
		    for (int i = 0; i < Parser.Elements.Count; i++)
		    {
			    // Every parsed element is treated as an IE and rendered through its own
			    // descriptor.
			    Printer.FormatIE(Parser.Elements[i] as TraceRecordElementIE, Node);
		    }
	    }

	    public static void FormatRecordMessage(TraceRecordPrinter Printer, TraceRecordParser Parser, TraceRecordPrintNode Node)
	    {
		    Printer.FormatMessageHead(Parser, Node);
		    // Element 0 is the message head, so the IEs start at index 1.
		    for (int i = 1; i < Parser.Elements.Count; i++)
		    {
			    Printer.FormatIE(Parser.Elements[i] as TraceRecordElementIE, Node);
		    }
	    }

	    public static void FormatRecordType(TraceRecordPrinter Printer, TraceRecordParser Parser, TraceRecordPrintNode Node)
	    {
		    TraceRecordPrintNode I;
		    TracePrintFormatInfo TraceFmtInfo;
		    bool Index = false;

		    Node.Head.Append(Printer.Format("{0}", (TracePrintGenerated.KerDefinesTraceIds)Parser.Record.Id));
		    // The trace id's format info is applied to every element of the record.
		    TraceFmtInfo = Parser.Descs[(TracePrintGenerated.KerDefinesTraceIds)Parser.Record.Id].FormatInfo;

		    // Several elements go into indexed child nodes; a single element renders straight into
		    // the top node.
		    if (Parser.Elements.Count > 1)
		    {
			    Node.OpenIndex(Printer);
			    Index = true;
		    }
		    for (int i = 0; i < Parser.Elements.Count; i++)
		    {
                I = Node;
                TraceRecordElementBaseType BItem = Parser.Elements[i] as TraceRecordElementBaseType;
			    if (Index) I = Node.AddIndexNode(i);
                Printer.FormatNodeType(I, BItem, TraceFmtInfo,null);
		    }
		    if (Index) Node.CloseIndex();
	    }

	    //------------------------------------------------------------------

	    public static FormatRecordDelegate GetDefaultFormatRecordDelegate(TraceRecordContentsType Type)
	    {
		    // Maps a record contents kind to its formatter; Default and unknown kinds fall back to
		    // a binary dump.
		    switch (Type)
		    {
			    case TraceRecordContentsType.Raw:
				    return FormatRecordBinary;
			    case TraceRecordContentsType.String:
				    return FormatRecordString;
			    case TraceRecordContentsType.Message:
				    return FormatRecordMessage;
			    case TraceRecordContentsType.RawMessage:
				    return FormatRecordNonIeMessage;
			    case TraceRecordContentsType.Typed:
				    return FormatRecordType;
			    case TraceRecordContentsType.Ies:
				    return FormatRecordIes;
			    case TraceRecordContentsType.Default:
			    default:
				    return FormatRecordBinary;
		    }
	    }

        public TraceRecord CurrentFormatedRecord
        {
            get { return m_CurrentFormatedRecord;  }
        }

	    //------------------------------------------------------------------

	    public void FormatRecord(TraceRecord Record)
	    {
		    TraceIdDescriptor TD;
		    Exception ThrownException = null;
            // The current record must be set before formatting so that 'H' formats can reach the
            // record's core.
            m_CurrentFormatedRecord = Record;
		    TD = Record.Parser.TraceIdDesc;
		    try
		    {
			    // Any exception from the formatter is caught, so one bad record does not stop
			    // printing; its message is reported under the record instead.
			    TD.Formater(this, Record.Parser, Record.TopNode);
		    }
		    catch (Exception e)
		    {
			    ThrownException = e;
		    }

		    // Exception details are added when parsing failed or printing threw, even if part of
		    // the record had already been printed.
		    if (Record.Parser.ParseException != null || ThrownException != null)
		    {
			    FormatRecordException(Record.Parser, Record.TopNode, ThrownException);
		    }
            m_CurrentFormatedRecord = null;
	    }

	    public string FormatAddress(TraceRecord Record, string Fmt, params object[] Args)
	    {
		    string s;
		    // Both the address flag and the current record are set around the format call, so 'x'
		    // and 'd' print as written and 'H' can resolve handles; both are reset afterwards.
		    m_FormatAddress = true;
            m_CurrentFormatedRecord = Record;
		    s = string.Format(this, Fmt, Args);
		    m_FormatAddress = false;
            m_CurrentFormatedRecord = null;
		    return (s);
	    }
    }
}

/*
 * Holds one descriptor record for a generated type: its id, contents, a second type id, three
 * widths, two flags and two pairs of trace format and argument strings. The constructor copies
 * each argument into the same-named field with no checks, so null strings and any width values are
 * stored as given.
 */
using System;
using System.Runtime.InteropServices;

namespace TracePrintGenerated
{
    public partial struct BaseTypeGeneratedDescriptor
    {
        public KerDefinesGeneratedTypes Id;
        public CommonUtils.DefsGen.TypeContents Contents;

        /// <summary>
        /// Set independently of Id by the constructor, so it can hold any type id, including Id
        /// itself.
        /// </summary>
        public KerDefinesGeneratedTypes PointerBaseId;
        public int OrdinalWidth;
        public int ExplicitWidth;
        public int ImplicitWidth;

        public bool ContainsPointer;
        public bool Signed;

        /// <summary>
        /// Each format string pairs with the args string after it: one plain pair and one TopAttr
        /// pair.
        /// </summary>
        public string TraceFormat;
        public string TraceArgs;
        public string TraceTopAttrFormat;
        public string TraceTopAttrArgs;

        /// <summary>
        /// Static, so one array is shared by all descriptors. Elements are boxed value types.
        /// Nothing here assigns it, so it stays null until some code does.
        /// </summary>
        public static System.ValueType[] Desc;

        public BaseTypeGeneratedDescriptor(KerDefinesGeneratedTypes a_Id, CommonUtils.DefsGen.TypeContents a_Contents, KerDefinesGeneratedTypes a_PointerBaseId,
                                           int a_OrdinalWidth, int a_ExplicitWidth, int a_ImplicitWidth,
                                           [MarshalAs(UnmanagedType.U1)] bool a_ContainsPointer,
                                           [MarshalAs(UnmanagedType.U1)] bool a_Signed,
                                           string a_TraceFormat, string a_TraceArgs,
                                           string a_TraceTopAttrFormat, string a_TraceTopAttrArgs)
        {
            Id = a_Id;
            Contents = a_Contents;
            PointerBaseId = a_PointerBaseId;
            OrdinalWidth = a_OrdinalWidth;
            ExplicitWidth = a_ExplicitWidth;
            ImplicitWidth = a_ImplicitWidth;
            ContainsPointer = a_ContainsPointer;
            Signed = a_Signed;
            TraceFormat = a_TraceFormat;
            TraceArgs = a_TraceArgs;
            TraceTopAttrFormat = a_TraceTopAttrFormat;
            TraceTopAttrArgs = a_TraceTopAttrArgs;
        }
    }
}

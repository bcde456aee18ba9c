/*
 * Holds the print-formatting data for structure and union types: per-member format and
 * top-attribute infos, numbered line formats, and trace address records. A
 * ConstructedTypeDescriptor keeps one default format set, which structures use. For unions it also
 * keeps a sorted table of sets keyed by selector value, created when the first selector-keyed line
 * is added. SearchFormatInfo looks up a selector and falls back to the default set, creating that
 * set if it is absent. ConstructedTypeMemberDescriptor resolves a member's type through
 * TraceDescriptors and derives array and pointer flags from the size and depth it is given.
 */
using System;
using System.Collections.Generic;

using TracePrintGenerated;
using CommonUtils.DefsGen;

namespace Wrapper.TracePrint
{
    /// <summary>
    /// One set of print formats. MembersFormatInfo and TopAttrFormatInfo are parallel lists with
    /// one entry per member slot, and LinesFormatInfo maps line numbers to line formats.
    /// </summary>
    public class ConstructedTypeTraceFormatInfo
    {
        List<TracePrintFormatInfo> MembersFormatInfo;
        List<TracePrintFormatInfo> TopAttrFormatInfo;
        /// <summary>
        /// Stays null until the first AddLineFormatInfo call, so readers must check it for null.
        /// </summary>
        public SortedList<int, TracePrintFormatInfo> LinesFormatInfo;
        public TracePrintTypeFormatMode FormatMode;

        public ConstructedTypeTraceFormatInfo()
        {
            MembersFormatInfo = new List<TracePrintFormatInfo>();
            TopAttrFormatInfo = new List<TracePrintFormatInfo>();
        }

        /// <summary>
        /// An index past the end is clamped to the last entry, so later slots reuse the final
        /// format. With an empty list the clamp gives -1 and the list indexer throws.
        /// </summary>
        public TracePrintFormatInfo GetMemberTraceFmtInfo(int i)
        {
            if (i >= MembersFormatInfo.Count)
            {
                i = MembersFormatInfo.Count - 1;
            }
            return MembersFormatInfo[i];
        }

        /// <summary>
        /// Clamped the same way as GetMemberTraceFmtInfo.
        /// </summary>
        public TracePrintFormatInfo GetMemberTopAttrFmtInfo(int i)
        {
            if (i >= TopAttrFormatInfo.Count)
            {
                i = TopAttrFormatInfo.Count - 1;
            }
            return TopAttrFormatInfo[i];
        }

        /// <summary>
        /// Adding to both lists together keeps them the same length, so one index serves both.
        /// </summary>
        public void AddMemberFormatInfo(TracePrintFormatInfo Trace, TracePrintFormatInfo Attr)
        {
            MembersFormatInfo.Add(Trace);
            TopAttrFormatInfo.Add(Attr);
        }

        /// <summary>
        /// The line number is the key, so lines come back in ascending order. SortedList.Add throws
        /// ArgumentException if the same line number is added twice.
        /// </summary>
        public void AddLineFormatInfo(TracePrintFormatInfo Line)
        {
            if (LinesFormatInfo==null)
                LinesFormatInfo = new SortedList<int, TracePrintFormatInfo>();
            LinesFormatInfo.Add(Line.Line, Line);
        }
    }

    /// <summary>
    /// Pairs a trace address with the name of the field it applies to.
    /// </summary>
    public struct ConstructedTypeTraceAddressDescriptor
    {
        public string Field;
        public KerDefinesTraceAddresses Addr;

        public ConstructedTypeTraceAddressDescriptor(KerDefinesTraceAddresses a_Addr, string a_Field)
        {
            Field = a_Field;
            Addr = a_Addr;
        }

    }

    public class ConstructedTypeDescriptor
    {

        public BaseTypeDescriptor BaseTypeDesc;
        /// <summary>
        /// The default format set: used directly by structures and as the fallback for unions. It
        /// is created on the first GetFormatInfo() call.
        /// </summary>
        ConstructedTypeTraceFormatInfo StructFormatInfo;
        /// <summary>
        /// Per-selector format sets for unions. The table is created on the first selector-keyed
        /// GetFormatInfo call.
        /// </summary>
        SortedList<long,ConstructedTypeTraceFormatInfo> UnionFormatInfo;

        public List<ConstructedTypeTraceAddressDescriptor> TraceAddresses;

        public ConstructedTypeDescriptor(BaseTypeDescriptor BT)
        {
            BaseTypeDesc = BT;
        }


        /// <summary>
        /// For example, with entries for selectors 1 and 2, selector 3 finds nothing and gets the
        /// default set. A type with no selector table always gets the default set.
        /// </summary>
        public ConstructedTypeTraceFormatInfo SearchFormatInfo(Int64 Selector)
        {
            if (UnionFormatInfo==null)
                return SearchFormatInfo();
            ConstructedTypeTraceFormatInfo Res;
            if (UnionFormatInfo.TryGetValue(Selector, out Res))
            {
                return Res;
            }
            return SearchFormatInfo();
        }
        public ConstructedTypeTraceFormatInfo SearchFormatInfo()
        {
            return GetFormatInfo();
        }

        /// <summary>
        /// Get-or-create: the same selector always returns the same set, so lines added for it
        /// accumulate there.
        /// </summary>
        protected ConstructedTypeTraceFormatInfo GetFormatInfo(Int64 Selector)
        {
            if (UnionFormatInfo == null)
                UnionFormatInfo = new SortedList<long, ConstructedTypeTraceFormatInfo>();
            ConstructedTypeTraceFormatInfo Res;
            if (!UnionFormatInfo.TryGetValue(Selector, out Res))
            {
                Res = new ConstructedTypeTraceFormatInfo();
                UnionFormatInfo.Add(Selector, Res);
            }
            return Res;
        }

        protected ConstructedTypeTraceFormatInfo GetFormatInfo()
        {
            if (StructFormatInfo == null)
            {
                StructFormatInfo = new ConstructedTypeTraceFormatInfo();
            }
            return StructFormatInfo;
        }

        /// <summary>
        /// When Create returns null the line is skipped and no format set is touched.
        /// </summary>
        internal void AddTraceLine(StructureTraceFormatingLineDescriptor GD)
        {
            TracePrintFormatInfo TPInfo =  TracePrintFormatInfo.Create(GD.TraceFormat, GD.TraceArgs, GD.TraceLine);
            if (TPInfo != null)
            {
                ConstructedTypeTraceFormatInfo FInfo = GetFormatInfo();
                FInfo.AddLineFormatInfo(TPInfo);
            }
        }

        /// <summary>
        /// Works like the structure overload, but files the line under the given selector's set
        /// instead of the default set.
        /// </summary>
        public void AddTraceLine(long Selector, UnionTraceFormatingLineDescriptor GD)
        {
            TracePrintFormatInfo TPInfo = TracePrintFormatInfo.Create(GD.TraceFormat, GD.TraceArgs, GD.TraceLine);
            if (TPInfo != null)
            {
                ConstructedTypeTraceFormatInfo FInfo = GetFormatInfo(Selector);
                FInfo.AddLineFormatInfo(TPInfo);
            }
        }

        /// <summary>
        /// The list is created on first use, so TraceAddresses stays null for types that have no
        /// address records.
        /// </summary>
        public void AddTraceAddress(TraceAddressGeneratedDescriptor GD)
        {
            if (TraceAddresses==null)
                TraceAddresses = new List<ConstructedTypeTraceAddressDescriptor>();
            TraceAddresses.Add(new ConstructedTypeTraceAddressDescriptor(GD.Address, GD.Field));
        }
    }

    /// <summary>
    /// Member data shared by structures and unions. The type lookup through TD throws for an id at
    /// or past MAX, or for an id with no base type.
    /// </summary>
    public class ConstructedTypeMemberDescriptor
    {
        public string Name;
        public BaseTypeDescriptor Desc;
        public bool IsArray;
        public int ArraySize;
        public bool IsPointer;
        public int PointerDepth;
        public bool OffsetPointer;
        public TracePrintGenerated.KerDefinesTraceAddresses TraceAddress;

        public ConstructedTypeMemberDescriptor(TraceDescriptors TD,
                                               string a_Name, 
                                               TracePrintGenerated.KerDefinesGeneratedTypes a_Id, 
                                               int      a_ArraySize, 
                                               int a_PointerDepth, bool a_OffsetPointer,
                                               TracePrintGenerated.KerDefinesTraceAddresses a_TraceAddress)
        {
            Name = a_Name;
            Desc = TD[a_Id];

            ArraySize = a_ArraySize;
            // -1 marks a non-array member. Any other size, including 0, sets IsArray.
            if (ArraySize != -1)
                IsArray = true;
            PointerDepth = a_PointerDepth;
            OffsetPointer = a_OffsetPointer;
            // Any nonzero depth counts as a pointer.
            if (PointerDepth != 0)
                IsPointer = true;
            TraceAddress = a_TraceAddress;
        }

    }
}

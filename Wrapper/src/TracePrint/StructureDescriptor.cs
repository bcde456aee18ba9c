/*
 * Describes structure types. Each member becomes a StructureMemberDescriptor and adds one format
 * pair per array element to the default format set. Union selector records are grouped by the name
 * of the union field they belong to. TraceDescriptors calls AddStructureSpecific, then AddMember,
 * AddTraceLine and AddUnionSelector, in that order, while building its tables.
 */
using System.Collections.Generic;
using System.Text;

using CommonUtils.DefsGen;
using TracePrintGenerated;

namespace Wrapper.TracePrint
{
    public class StructureMemberDescriptor : ConstructedTypeMemberDescriptor
    {
        public StructureMemberDescriptor(TraceDescriptors TD, StructureMemberGeneratedDescriptor GD) :
            base(TD, GD.Name, GD.MemberTypeId, GD.ArraySize, GD.PointerDepth, GD.OffsetPointer, GD.TraceAddress)
        {
        }

    }
    
    /// <summary>
    /// Names the field whose value selects which union member applies.
    /// </summary>
    public class StructureUnionSelectorDescriptor
    {
        public string Field;
        public StructureUnionSelectorDescriptor(UnionSelectorGeneratedDescriptor GD)
        {
            Field = GD.Field;
        }
    }

    public class StructureDescriptor : ConstructedTypeDescriptor
    {
        public List<StructureMemberDescriptor> Members;
        /// <summary>
        /// Maps a union field name to the list of selector records for it.
        /// </summary>
        SortedList<string, List<StructureUnionSelectorDescriptor>> SelectorsLists;
        
        public StructureDescriptor(BaseTypeDescriptor BT) : base(BT)
        {
            Members = new List<StructureMemberDescriptor>();
            SelectorsLists = new SortedList<string, List<StructureUnionSelectorDescriptor>>();
        }

        public void AddMember(TraceDescriptors TD, TracePrintGenerated.StructureMemberGeneratedDescriptor GD)
        {
            Members.Add(new StructureMemberDescriptor(TD, GD));
            // Runs max(ArraySize, 1) times: a scalar (-1 or 0) adds one format pair and an array
            // of 4 adds four, so format indices line up with element positions.
            for (int i = (GD.ArraySize < 1) ? 1 : GD.ArraySize; i-- != 0;)
            {
                ConstructedTypeTraceFormatInfo FInfo = GetFormatInfo();
                FInfo.AddMemberFormatInfo(TracePrintFormatInfo.Create(GD.TraceFormat, GD.TraceArgs, GD.TraceLine),
                                          TracePrintFormatInfo.Create(GD.TraceTopAttrFormat, GD.TraceTopAttrArgs));
            }
        }

        public void AddUnionSelector(TraceDescriptors TD, UnionSelectorGeneratedDescriptor GD)
        {
            // Get-or-create per union name, so several selectors for the same union append to one
            // list.
            List<StructureUnionSelectorDescriptor> List = GetUnionSelectorList(GD.Union);
            if (List == null)
            {
                List = new List<StructureUnionSelectorDescriptor>();
                SelectorsLists.Add(GD.Union, List);
            }
            List.Add(new StructureUnionSelectorDescriptor(GD));
        }
        /// <summary>
        /// Returns null when the field has no selectors.
        /// </summary>
        public List<StructureUnionSelectorDescriptor> GetUnionSelectorList(string FieldName)
        {
            List<StructureUnionSelectorDescriptor> Res;
            SelectorsLists.TryGetValue(FieldName, out Res);
            return Res;
        }
        public List<StructureUnionSelectorDescriptor> GetUnionSelectorList(StringBuilder FieldName)
        {
            return GetUnionSelectorList(FieldName.ToString());
        }


        /// <summary>
        /// Only the format mode of the default format set comes from the structure-level record.
        /// </summary>
        public void AddStructureSpecific(TraceDescriptors TD, StructureGeneratedDescriptor GD)
        {
            ConstructedTypeTraceFormatInfo FInfo = GetFormatInfo();
            FInfo.FormatMode = GD.TraceFormatMode;
        }
    }
}

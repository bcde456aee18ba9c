/*
 * Builds the print description of a typedef from generated descriptors. AddMember stores each
 * member and adds its line and top-attribute format info to the format info returned by
 * GetFormatInfo, once per array element. AddTypedefSpecific copies the typedef-wide format mode,
 * the constructed-type flag and the array size.
 */
using System.Collections.Generic;

using CommonUtils;
using CommonUtils.DefsGen;

namespace Wrapper.TracePrint.Descriptors
{
    public class TypedefDescriptor : ConstructedTypeDescriptor
    {


        public List<TypedefMemberDescriptor>    Members;
        public bool                             ContainsConstructedType;
        public int                              ArraySize;



        public TypedefDescriptor(BaseTypeDescriptor BT)
            :base(BT)
        {
            Members = new List<TypedefMemberDescriptor>();
        }


        public void AddMember( TraceDescriptors TD, TracePrintGenerated.TypedefMemberGeneratedDescriptor GD )
        {
            Members.Add(new TypedefMemberDescriptor(TD, GD));

            // Sets how many format-info entries to add. An array member of size 3 gives 3 passes,
            // and a scalar (size 0 or negative) still gives one pass, because the do-while with
            // pre-decrement stops only when the count reaches zero.
            int SecondPassInt = GD.ArraySize <= 0 ? 1 : GD.ArraySize;

            do
            {
                ConstructedTypeTraceFormatInfo FormatInfo = GetFormatInfo();
                FormatInfo.AddMemberFormatInfo(
                  TracePrintFormatInfo.Create(GD.TraceFormat, GD.TraceArgs, GD.TraceLine),
                  TracePrintFormatInfo.Create(GD.TraceTopAttrFormat, GD.TraceTopAttrArgs)
                  );
            } while (--SecondPassInt != 0);
        }


        public void AddTypedefSpecific( TraceDescriptors TD, TracePrintGenerated.TypedefGeneratedDescriptor GD )
        {
            GetFormatInfo().FormatMode = GD.TraceFormatMode;
            ContainsConstructedType = GD.ContainsConstructedType;
            ArraySize = GD.ArraySize;
        }
    }
}

/*
 * Describes a union for printing. Members are kept by selector value in ascending order, with one
 * optional default member chosen by name. AddUnionSpecific stores the default member's name and
 * the selector settings, and it has to run before AddMember, which compares each new member's name
 * with that name. GetMember looks up a selector and falls back to the default member, which is
 * null when none was added.
 */
using System.Collections.Generic;

using CommonUtils;
using CommonUtils.DefsGen;


namespace Wrapper.TracePrint
{
    public class UnionDescriptor : ConstructedTypeDescriptor
    {


        public SortedList<long, UnionMemberDescriptor>    Members;
        public UnionMemberDescriptor                      DefaultMember;
        public bool                                       SelectorNoPrint;
        public TracePrintFormatInfo                       SelectorFormatInfo;

        private string                                    DefaultMemberName;



        public UnionDescriptor(BaseTypeDescriptor BT)
            :base(BT)
        {
            Members = new SortedList<long,UnionMemberDescriptor>();
        }


        public void AddMember( TraceDescriptors TD, TracePrintGenerated.UnionMemberGeneratedDescriptor GD )
        {
            UnionMemberDescriptor     UMD = new UnionMemberDescriptor( TD, GD);
            // The default member's format info goes to the format info without a selector. A
            // member with a valid selector gets format info under its selector value. A member
            // that is neither is dropped.
            if ( UMD.Name == DefaultMemberName )
            {
                DefaultMember = UMD;
                // One pass per array element, and at least one, so each element of an array member
                // gets its own format-info entry.
                int SecondPassInt = GD.ArraySize <= 0 ? 1 : GD.ArraySize;

                do
                {
                    ConstructedTypeTraceFormatInfo FormatInfo = GetFormatInfo();
                    FormatInfo.FormatMode = GD.TraceFormatMode;
                    FormatInfo.AddMemberFormatInfo(
                      TracePrintFormatInfo.Create(GD.TraceFormat, GD.TraceArgs, GD.TraceLine),
                      TracePrintFormatInfo.Create(GD.TraceTopAttrFormat, GD.TraceTopAttrArgs)
                      );
                } while (--SecondPassInt != 0);
            }
            else
            if (UMD.ValidSelector)
            {
                // On a duplicate selector the first member stays in Members. The format-info
                // passes below still run, however, and add to that selector's format info.
                if (!Members.ContainsKey(UMD.SelectorValue))
                {
                    Members.Add(UMD.SelectorValue, UMD);
                }

                int SecondPassInt = GD.ArraySize <= 0 ? 1 : GD.ArraySize;

                do
                {
                    ConstructedTypeTraceFormatInfo FormatInfo = GetFormatInfo(UMD.SelectorValue);
                    FormatInfo.FormatMode = GD.TraceFormatMode;
                    FormatInfo.AddMemberFormatInfo(
                      TracePrintFormatInfo.Create(GD.TraceFormat, GD.TraceArgs, GD.TraceLine),
                      TracePrintFormatInfo.Create(GD.TraceTopAttrFormat, GD.TraceTopAttrArgs)
                      );
                } while (--SecondPassInt != 0);
            }
        }


        public void AddUnionSpecific( TraceDescriptors TD, TracePrintGenerated.UnionGeneratedDescriptor GD )
        {
            SelectorNoPrint    = GD.TraceSelectorNoPrint;
            SelectorFormatInfo = TracePrintFormatInfo.Create( GD.TraceSelectorFormat, GD.TraceSelectorArgs);
            DefaultMemberName  = GD.DefaultMemberName;
        }


        public bool SearchMemberNoDefaultMember( long Selector, out UnionMemberDescriptor M )
        {
            return Members.TryGetValue(Selector, out M);
        }

        /// <summary>
        /// Returns the member for the selector or, when none matches, DefaultMember; the result is
        /// null only when neither exists.
        /// </summary>
        public UnionMemberDescriptor GetMember( long Selector )
        {
            UnionMemberDescriptor  M;
            if (!SearchMemberNoDefaultMember(Selector, out M))
            {
                M = DefaultMember;
            }
            return M;
        }
    }
}

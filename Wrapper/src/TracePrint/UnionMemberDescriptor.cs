/*
 * Describes one union member and the selector value that chooses it. ParseSelector converts the
 * selector text to a number according to the selector type's contents. Integral and unsigned types
 * parse as decimal 64-bit text and enums parse through their enum descriptor; any other type fails
 * with 0.
 */
using System;

using CommonUtils;
using CommonUtils.DefsGen;

namespace Wrapper.TracePrint
{
    public class UnionMemberDescriptor : ConstructedTypeMemberDescriptor
    {

         public long                             SelectorValue;
         public bool                             ValidSelector;

         public TracePrintTypeFormatMode         FormatMode;
         public BaseTypeDescriptor               SelectorDesc;


         public static bool ParseSelector( TraceDescriptors TD, TracePrintGenerated.KerDefinesGeneratedTypes Type, string Value, out long Selector )
         {
            BaseTypeDescriptor     BTD = TD[Type];
            switch ( BTD.Contents )
            {
              case TypeContents.IsIntegral:
              case TypeContents.IsUnsigned:
                  // Default Int64 parsing accepts an optional sign and surrounding spaces, so "12"
                  // and "-3" succeed but "0x0C" fails.
                  return Int64.TryParse( Value, out Selector);

              case TypeContents.IsEnum:
                  return TD.GetEnumDesc(Type).TryParse( Value, out Selector );
            }
            Selector = 0;
            return false;
         }


         public UnionMemberDescriptor( TraceDescriptors TD, TracePrintGenerated.UnionMemberGeneratedDescriptor GD )
             :base( TD, GD.Name, GD.MemberTypeId, GD.ArraySize, GD.PointerDepth, GD.OffsetPointer, GD.TraceAddress )
         {
             // A failed parse leaves ValidSelector false, so UnionDescriptor.AddMember keeps the
             // member only if it is the default member.
             ValidSelector    = ParseSelector(TD, GD.SelectorType, GD.SelectorValue, out SelectorValue);
             FormatMode       = GD.TraceFormatMode;
             SelectorDesc     = TD[GD.SelectorType];
         }


    }
}

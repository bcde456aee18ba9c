/*
 * Passes a generated typedef member's name, type id, array size, pointer depth, offset pointer and
 * trace address straight to the base member constructor.
 */
using CommonUtils;
using CommonUtils.DefsGen;

namespace Wrapper.TracePrint.Descriptors
{
    public class TypedefMemberDescriptor : ConstructedTypeMemberDescriptor
    {


         public TypedefMemberDescriptor( TraceDescriptors TD, TracePrintGenerated.TypedefMemberGeneratedDescriptor GD )
             :base( TD, GD.Name, GD.MemberTypeId, GD.ArraySize, GD.PointerDepth, GD.OffsetPointer, GD.TraceAddress )
         {
         }
    }
}

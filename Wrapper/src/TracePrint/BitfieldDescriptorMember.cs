/*
 * Describes one named bit range inside a bitfield type. It is built from a generated record,
 * precomputes the range's mask and, when the record names an enum, links to that enum's
 * descriptor.
 */
namespace Wrapper.TracePrint
{
    public class BitfieldDescriptorMember
    {
        public string Name;
        public BitfieldDescriptor Owner;
        public EnumDescriptor EnumDesc;
        public uint Mask;
        public int Offset;
        public int Width;

        public BitfieldDescriptorMember(BitfieldDescriptor Owner, TraceDescriptors TD , TracePrintGenerated.BitfieldMembersGeneratedDescriptor GD)
        {
            this.Owner = Owner;
            Name = GD.Name;
            // For example, Width 3 at Offset 4 gives (1<<3)-1 = 7, which shifted left by 4 is
            // 0x70.
            Mask = ((uint)((1 << GD.Width) - 1)) << GD.Offset;
            Offset = GD.Offset;
            Width = GD.Width;
            // MAX in IdEnum marks a member with no enum. Any other id must name an ordinal type,
            // or GetEnumDesc throws.
            if (GD.IdEnum != TracePrintGenerated.KerDefinesGeneratedTypes.MAX)
                EnumDesc = TD.GetEnumDesc(GD.IdEnum);
        }
    }
}

/*
 * Describes one member of a bitfield by its name, the bitfield it belongs to, its offset and
 * width, and an enum id, all set through one constructor.
 */
namespace TracePrintGenerated
{
    public partial struct BitfieldMembersGeneratedDescriptor
    {
        public string Name;
        public KerDefinesGeneratedTypes IdBitfield;
        public int Width;
        public int Offset;
        public KerDefinesGeneratedTypes IdEnum;

        /// <summary>
        /// Desc starts with no entries; its element type lets it hold boxed values of any struct
        /// type.
        /// </summary>
        public static System.ValueType[]  Desc = {
            };

        /// <summary>
        /// Offset comes before width here, the reverse of the field order, so callers must pass
        /// them in this order.
        /// </summary>
        public BitfieldMembersGeneratedDescriptor(KerDefinesGeneratedTypes a_IdBitfield, string a_Name, int a_Offset, int a_Width, KerDefinesGeneratedTypes a_IdEnum)
        {
            IdBitfield = a_IdBitfield;
            Name = a_Name;
            Offset = a_Offset;
            Width = a_Width;
            IdEnum = a_IdEnum;
        }
        }
     }

/*
 * Shared base for ordinal and bitfield descriptors. It maps numeric values to their generated
 * names and, when a matching .NET enum type exists, to values of that enum. The constructor
 * searches the assembly that holds KerDefinesMessGroups for a type named after the descriptor's
 * Id. Names are then added one at a time through AddMemberName, and GetNameIndex followed by
 * GetName turns a value into its name. BitfieldDescriptor adds the masks and the member bit
 * ranges, and decides when a value needs a composite BitfieldObject.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Wrapper.TracePrint
{
    public class EnumBitFieldBaseDescriptor
    {
        public BaseTypeDescriptor BaseTypeDesc;
        public System.Type BaseEnumType;
        /// <summary>
        /// Maps a value to its position in EnumNames. Both collections are created together when
        /// the first name is added.
        /// </summary>
        SortedList<int, int> EnumNameIndexes;
        List<string> EnumNames;

        public EnumBitFieldBaseDescriptor(BaseTypeDescriptor BT)
        {
            BaseTypeDesc = BT;
            Assembly a = System.Reflection.Assembly.GetAssembly(typeof(global::TracePrintGenerated.KerDefinesMessGroups));
            // The string form of Id picks the type. If no such type exists, or it is not an enum,
            // BaseEnumType stays null and raw numbers are used instead.
            BaseEnumType = a.GetType("TracePrintGenerated." + BaseTypeDesc.Id);
            if (BaseEnumType != null && !BaseEnumType.IsEnum) BaseEnumType = null;
        }

        internal void AddMemberName(global::TracePrintGenerated.OrdinalNamesGeneratedDescriptor GD)
        {
            if (EnumNames == null)
            {
                EnumNames = new List<string>();
                EnumNameIndexes = new SortedList<int, int>();
            }
            // SortedList.Add throws if two names share the same value.
            EnumNameIndexes.Add(GD.Value, EnumNames.Count);
            EnumNames.Add(GD.Name);
        }

        /// <summary>
        /// Returns -1 when no names were added or when the value has no name.
        /// </summary>
        public int GetNameIndex(int Value)
        {
            int Res;
            if ((EnumNameIndexes != null) && EnumNameIndexes.TryGetValue(Value, out Res))
                return Res;
            return -1;
        }

        /// <summary>
        /// Enum.Parse accepts a member name or a numeric string. Any failure, or a missing enum
        /// type, returns false with NumValue 0.
        /// </summary>
        public bool TryParse(string Name, out Int64 NumValue)
        {
            NumValue = 0;
            if (BaseEnumType != null)
            {
                try
                {
                    object obj = Enum.Parse(BaseEnumType, Name);
                    NumValue = Convert.ToInt64(obj);
                    return true;
                }
                catch
                {
                }
            }
            return false;
        }

        /// <summary>
        /// Returns a boxed value of BaseEnumType, or the boxed Int64 itself when there is no enum
        /// type.
        /// </summary>
        public object GetBaseObject(Int64 Value)
        {
            object Res = null;
            if (BaseEnumType != null)
            {
                Res = Enum.ToObject(BaseEnumType, Value);
            }
            if (Res == null)
                Res = Value;
            return Res;
        }

        /// <summary>
        /// -1, the not-found result of GetNameIndex, maps to null. Any other index is read from
        /// EnumNames directly.
        /// </summary>
        internal string GetName(int NameIndex)
        {
            if (NameIndex == -1)
                return null;
            return EnumNames[NameIndex];
        }
    }

    public class BitfieldDescriptor : EnumBitFieldBaseDescriptor
    {
        /// <summary>
        /// AllMask and SimpleMask are both copied from the generated record by AddBitFieldSpecific.
        /// </summary>
        public uint AllMask;
        public uint SimpleMask;
        public List<BitfieldDescriptorMember> Members;

        public BitfieldDescriptor(BaseTypeDescriptor BT) : base(BT)
        {
            Members = new List<BitfieldDescriptorMember>();
        }

        /// <summary>
        /// For example, with SimpleMask 0x0F, the value 0x05 has no bits outside the mask and
        /// returns the plain base object. Both 0x15 and 0 instead yield a BitfieldObject that wraps
        /// the base object and the value truncated to 32 bits.
        /// </summary>
        public object GetObject(Int64 Value)
        {
            uint UValue = (uint)Value;
            object BaseObject = GetBaseObject(Value);
            uint Undef = (UValue & ~SimpleMask);
            if (Value != 0 && Undef == 0)
                return BaseObject;
            else
            {
                return new BitfieldObject(this, BaseObject, -1, UValue);
            }
        }

        internal void AddMember(global::TracePrintGenerated.BitfieldMembersGeneratedDescriptor GD, TraceDescriptors TD)
        {
            Members.Add(new BitfieldDescriptorMember(this, TD, GD));
        } 

        public void AddBitFieldSpecific(global::TracePrintGenerated.BitfieldGeneratedDescriptor GD)
        {
            AllMask = GD.AllMask;
            SimpleMask = GD.SimpleMask;
        }
    }
}

/*
 * Maps ordinal values to display objects. A value with a generated name becomes an EnumObject that
 * carries its name index. A value without a name comes back as the base enum value, or as the raw
 * Int64.
 */
using System;

namespace Wrapper.TracePrint
{
    class EnumObject : EnumBitfieldConvertibleFormattableObject
    {
        public EnumObject(EnumDescriptor Owner, object Value, int NameIndex) :
            base(Owner, Value, NameIndex)
        {

        }
    }

    public class EnumDescriptor : EnumBitFieldBaseDescriptor
    {

        public EnumDescriptor(BaseTypeDescriptor BT) : base(BT)
        {
        }

        public object GetObject(Int64 Value)
        {
            // The value is truncated to int for the name lookup, but the full Int64 is used for
            // the base object.
            int ResIndex = GetNameIndex((int)Value);
            object BaseObject = GetBaseObject(Value);
            if (ResIndex == -1)
                return BaseObject;
            return new EnumObject(this, BaseObject, ResIndex);

        }
    }
}

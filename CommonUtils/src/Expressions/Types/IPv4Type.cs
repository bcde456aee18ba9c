/*
 * Wraps an IPv4Address for equality and ordering comparisons against another IPv4Type, returning
 * BoolType results. Arithmetic and logical operators fall back to the AType type error. Ordering
 * relies on IPv4Address.CompareTo. Any UnknownType operand makes every comparison false, including
 * NotEquals.
 */
using System;

namespace CommonUtils.Expressions.Types
{
    /// <summary>
    /// Value type which holds IPv4 value
    /// </summary>
    public class IPv4Type
        : AType
    {
        public IPv4Type(IPv4Address value)
        {
            Value = value;
        }

        public IPv4Address Value { get; set; }


        public override IType Equals(IType b)
        {
            // An unknown operand yields false rather than an error, so comparing an address with
            // an unresolved symbol never matches.
            if (b is UnknownType)
                return new BoolType(false);

            // CheckValue runs before the as-cast, so ib is known to be a non-null IPv4Type when
            // Value.Equals reads ib.Value.
            CheckValue<IPv4Type>(b);
            IPv4Type ib = b as IPv4Type;

            return (BoolType)(Value.Equals(ib.Value));
        }

        public override IType NotEquals(IType b)
        {
            if (b is UnknownType)
                return new BoolType(false);

            CheckValue<IPv4Type>(b);
            IPv4Type ib = b as IPv4Type;

            return (BoolType)(!(Value.Equals(ib.Value)));
        }

        /// <summary>
        /// Less holds only when CompareTo returns exactly -1, and Greater only when it returns
        /// exactly 1. The or-equal variants also accept 0.
        /// </summary>
        public override IType Less(IType b)
        {
            if (b is UnknownType)
                return new BoolType(false);

            CheckValue<IPv4Type>(b);
            IPv4Type ib = b as IPv4Type;

            return (BoolType)(Value.CompareTo(ib.Value) == -1);
        }

        public override IType LessOrEquals(IType b)
        {
            if (b is UnknownType)
                return new BoolType(false);

            CheckValue<IPv4Type>(b);
            IPv4Type ib = b as IPv4Type;

            int c = Value.CompareTo(ib.Value);
            return (BoolType)(c == -1 || c == 0);
        }

        public override IType Greater(IType b)
        {
            if (b is UnknownType)
                return new BoolType(false);

            CheckValue<IPv4Type>(b);
            IPv4Type ib = b as IPv4Type;

            return (BoolType)(Value.CompareTo(ib.Value) == 1);
        }

        public override IType GreaterOrEquals(IType b)
        {
            if (b is UnknownType)
                return new BoolType(false);

            CheckValue<IPv4Type>(b);
            IPv4Type ib = b as IPv4Type;

            int c = Value.CompareTo(ib.Value);
            return (BoolType)(c == 1 || c == 0);
        }

        public override object RealValue
        {
            get { return Value; }
        }
    }
}

/*
 * Wraps an IPv6Address for equality and ordering comparisons against another IPv6Type, with
 * results wrapped in BoolType. Operators that are not overridden report the AType type error.
 * Ordering comes from IPv6Address.CompareTo. An UnknownType operand turns every comparison into
 * false before any type check runs.
 */
using System;

namespace CommonUtils.Expressions.Types
{
    /// <summary>
    /// Value type which holds IPv6 value
    /// </summary>
    public class IPv6Type
        : AType
    {
        public IPv6Type(IPv6Address value)
        {
            Value = value;
        }

        public IPv6Address Value { get; set; }


        public override IType Equals(IType b)
        {
            if (b is UnknownType)
                return new BoolType(false);

            // The type check precedes the as-cast, so ib cannot be null when its Value is
            // compared.
            CheckValue<IPv6Type>(b);
            IPv6Type ib = b as IPv6Type;

            return (BoolType)(Value.Equals(ib.Value));
        }

        public override IType NotEquals(IType b)
        {
            // NotEquals with an unknown operand is also false, so Equals and NotEquals are not
            // complements when one side is unresolved.
            if (b is UnknownType)
                return new BoolType(false);

            CheckValue<IPv6Type>(b);
            IPv6Type ib = b as IPv6Type;

            return (BoolType)(!(Value.Equals(ib.Value)));
        }

        public override IType Less(IType b)
        {
            if (b is UnknownType)
                return new BoolType(false);

            CheckValue<IPv6Type>(b);
            IPv6Type ib = b as IPv6Type;

            return (BoolType)(Value.CompareTo(ib.Value) == -1);
        }

        /// <summary>
        /// CompareTo is called once and its result is tested against both -1 and 0. A result of 0
        /// means equal addresses, so for example an address compared with itself gives true here.
        /// </summary>
        public override IType LessOrEquals(IType b)
        {
            if (b is UnknownType)
                return new BoolType(false);

            CheckValue<IPv6Type>(b);
            IPv6Type ib = b as IPv6Type;

            int c = Value.CompareTo(ib.Value);
            return (BoolType)(c == -1 || c == 0);
        }

        public override IType Greater(IType b)
        {
            if (b is UnknownType)
                return new BoolType(false);

            CheckValue<IPv6Type>(b);
            IPv6Type ib = b as IPv6Type;

            return (BoolType)(Value.CompareTo(ib.Value) == 1);
        }

        public override IType GreaterOrEquals(IType b)
        {
            if (b is UnknownType)
                return new BoolType(false);

            CheckValue<IPv6Type>(b);
            IPv6Type ib = b as IPv6Type;

            int c = Value.CompareTo(ib.Value);
            return (BoolType)(c == 1 || c == 0);
        }

        public override object RealValue
        {
            get { return Value; }
        }
    }
}

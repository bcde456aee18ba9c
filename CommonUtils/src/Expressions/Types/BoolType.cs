/*
 * Wraps a bool so it can take part in expression evaluation, supporting equality, inequality, And
 * and Or against another BoolType. Every other operator falls back to the AType type error. An
 * UnknownType operand is handled before CheckValue: And and both comparisons give false, and Or
 * gives this value.
 */
namespace CommonUtils.Expressions.Types
{
    /// <summary>
    /// Value type which holds boolean values
    /// </summary>
    public class BoolType
        : AType
    {
        public BoolType(bool value)
        {
            Value = value;
        }

        /// <summary>
        /// Explicit so that the operator overrides can write (BoolType)(expr) to wrap a bool result
        /// in a new instance.
        /// </summary>
        public static explicit operator BoolType(bool value)
        {
            return new BoolType(value);
        }

        public bool Value { get; set; }

        /// <summary>
        /// Value equality for object comparisons and hashing, consistent with GetHashCode. It is
        /// separate from the IType Equals overload below.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;

            var other = obj as BoolType;
            if (other == null)
                return false;

            return Value == other.Value;
        }

        public override int GetHashCode()
        {
            return Value.GetHashCode();
        }

        public override IType Equals(IType b)
        {
            if (b is UnknownType)
                return new BoolType(false);
            CheckValue<BoolType>(b);
            return (BoolType)(Value == ((BoolType)b).Value);
        }

        public override IType NotEquals(IType b)
        {
            if (b is UnknownType)
                return new BoolType(false);
            CheckValue<BoolType>(b);
            return (BoolType)(!(Value == ((BoolType)b).Value));
        }

        public override IType And(IType b)
        {
            if (b is UnknownType)
                return new BoolType(false);
            CheckValue<BoolType>(b);
            return (BoolType)(Value && ((BoolType)b).Value);
        }

        /// <summary>
        /// Treats unknown as false: true OR unknown gives true, and false OR unknown gives false,
        /// mirroring UnknownType.Or.
        /// </summary>
        public override IType Or(IType b)
        {
            if (b is UnknownType)
                return new BoolType(Value);
            CheckValue<BoolType>(b);
            return (BoolType)(Value || ((BoolType)b).Value);
        }

        public override object RealValue
        {
            get { return Value; }
        }
    }
}

/*
 * Wraps a 64-bit integer and implements the arithmetic, bitwise, shift and comparison operators
 * against another LongType. And and Or are not overridden, so they report the AType type error.
 * Each binary operator checks for UnknownType first: arithmetic then yields a new UnknownType so
 * the unknown propagates, while comparisons yield BoolType false. Otherwise CheckValue requires a
 * LongType operand before the cast, and each result is wrapped through the explicit conversion
 * operator.
 */
namespace CommonUtils.Expressions.Types
{
    /// <summary>
    /// Value type which holds Long value
    /// </summary>
    public class LongType
        : AType
    {
        public LongType(long value)
        {
            Value = value;
        }

        public static explicit operator LongType(long value)
        {
            return new LongType(value);
        }
        
        public long Value { get; set; }

        /// <summary>
        /// Value equality for object use, such as dictionary keys, paired with GetHashCode on the
        /// same long.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;

            var other = obj as LongType;
            if (other == null)
                return false;

            return Value == other.Value;
        }

        public override int GetHashCode()
        {
            return Value.GetHashCode();
        }

        public override IType Plus(IType b)
        {
            if (b is UnknownType)
                return new UnknownType();

            CheckValue<LongType>(b);
            // Uses the long operator directly, so whether overflow wraps or throws depends on the
            // checked or unchecked context. For example, when unchecked, long.MaxValue + 1 wraps
            // to long.MinValue.
            return (LongType)(Value + ((LongType)b).Value);
        }

        public override IType Minus(IType b)
        {
            if (b is UnknownType)
                return new UnknownType();

            CheckValue<LongType>(b);
            return (LongType)(Value - ((LongType)b).Value);
        }

        /// <summary>
        /// Unary operators need no operand check. In an unchecked context, negating long.MinValue
        /// gives long.MinValue again.
        /// </summary>
        public override IType UnaryMinus()
        {
            return (LongType)(-Value);
        }

        public override IType BitwiseNot()
        {
            return (LongType)(~Value);
        }

        public override IType Multiplicate(IType b)
        {
            if (b is UnknownType)
                return new UnknownType();

            CheckValue<LongType>(b);
            return (LongType)(Value * ((LongType)b).Value);
        }

        public override IType Divide(IType b)
        {
            if (b is UnknownType)
                return new UnknownType();

            CheckValue<LongType>(b);
            // Integer division truncates toward zero, so 7 / -2 gives -3. A zero divisor raises
            // the runtime's DivideByZeroException rather than a NumericExpresionException.
            return (LongType)(Value / ((LongType)b).Value);
        }

        public override IType Modulo(IType b) 
        {
            if (b is UnknownType)
                return new UnknownType();

            CheckValue<LongType>(b);
            // The remainder takes the sign of the dividend, so -7 % 3 gives -1. A zero divisor
            // throws here as well.
            return (LongType)(Value % ((LongType)b).Value);
        }

        public override IType BitwiseAnd(IType b) 
        {
            if (b is UnknownType)
                return new UnknownType();

            CheckValue<LongType>(b);
            return (LongType)(Value & ((LongType)b).Value);
        }

        public override IType BitwiseOr(IType b) 
        {
            if (b is UnknownType)
                return new UnknownType();

            CheckValue<LongType>(b);
            return (LongType)(Value | ((LongType)b).Value);
        }

        public override IType ShiftLeft(IType b) 
        {
            if (b is UnknownType)
                return new UnknownType();

            CheckValue<LongType>(b);
            // The count is cast to int, and C# uses only its low six bits when shifting a long. So
            // shifting 1 by 65 gives 2, and a count of -1 acts as 63.
            return (LongType)(Value << (int)((LongType)b).Value);
        }

        public override IType ShiftRight(IType b) 
        {
            if (b is UnknownType)
                return new UnknownType();

            CheckValue<LongType>(b);
            // This is an arithmetic shift: the sign bit is copied in, so -8 >> 1 gives -4. The
            // count is masked to six bits in the same way.
            return (LongType)(Value >> (int)((LongType)b).Value);
        }

        public override IType Equals(IType b) 
        {
            if (b is UnknownType)
                return new BoolType(false);

            CheckValue<LongType>(b);
            return (BoolType)(Value == ((LongType)b).Value);
        }

        public override IType NotEquals(IType b)
        {
            if (b is UnknownType)
                return new BoolType(false);

            CheckValue<LongType>(b);
            return (BoolType)(!(Value == ((LongType)b).Value));
        }

        public override IType Less(IType b)
        {
            if (b is UnknownType)
                return new BoolType(false);

            CheckValue<LongType>(b);
            return (BoolType)(Value < ((LongType)b).Value);
        }

        public override IType Greater(IType b)
        {
            if (b is UnknownType)
                return new BoolType(false);

            CheckValue<LongType>(b);
            return (BoolType)(Value > ((LongType)b).Value);
        }

        public override IType LessOrEquals(IType b)
        {
            if (b is UnknownType)
                return new BoolType(false);

            CheckValue<LongType>(b);
            return (BoolType)(Value <= ((LongType)b).Value);
        }

        public override IType GreaterOrEquals(IType b)
        {
            if (b is UnknownType)
                return new BoolType(false);

            CheckValue<LongType>(b);
            return (BoolType)(Value >= ((LongType)b).Value);
        }

        public override object RealValue
        {
            get { return Value; }
        }
    }
}

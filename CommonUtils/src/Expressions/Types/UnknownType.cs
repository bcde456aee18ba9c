/*
 * Represents a value that could not be resolved, and absorbs operators instead of reporting
 * errors. Arithmetic, bitwise and shift operations return a new UnknownType, and every comparison
 * returns BoolType false whatever the operand is. For And and Or, another unknown keeps the result
 * unknown. A BoolType operand makes And give false and Or give that bool's value, and any other
 * operand type reports a type error.
 */
namespace CommonUtils.Expressions.Types
{
    /// <summary>
    /// Contains unknown symbol which cannot be resolved
    /// </summary>
    public class UnknownType
        : AType
    {
        /// <summary>
        /// A fresh object for each instance, so the RealValue of two unknowns never compares equal
        /// by reference.
        /// </summary>
        private object m_value = new object();


        public override IType Plus(IType b)
        {
            return new UnknownType();
        }

        public override IType Minus(IType b)
        {
            return new UnknownType();
        }

        public override IType UnaryMinus()
        {
            return new UnknownType();
        }

        public override IType BitwiseNot()
        {
            return new UnknownType();
        }

        public override IType Multiplicate(IType b)
        {
            return new UnknownType();
        }

        public override IType Divide(IType b)
        {
            return new UnknownType();
        }

        public override IType Modulo(IType b)
        {
            return new UnknownType();
        }

        public override IType BitwiseAnd(IType b)
        {
            return new UnknownType();
        }

        public override IType BitwiseOr(IType b)
        {
            return new UnknownType();
        }

        public override IType ShiftLeft(IType b)
        {
            return new UnknownType();
        }

        public override IType ShiftRight(IType b)
        {
            return new UnknownType();
        }

        public override IType Equals(IType b)
        {
            return new BoolType(false);
        }

        public override IType NotEquals(IType b)
        {
            return new BoolType(false);
        }

        public override IType Less(IType b)
        {
            return new BoolType(false);
        }

        public override IType Greater(IType b)
        {
            return new BoolType(false);
        }

        public override IType LessOrEquals(IType b)
        {
            return new BoolType(false);
        }

        public override IType GreaterOrEquals(IType b)
        {
            return new BoolType(false);
        }

        public override IType And(IType b)
        {
            if (b is UnknownType)
                return new UnknownType();

            var bb = b as BoolType;
            if (bb == null)
                OperationNotAllowed(b);

            // The operand's value is not consulted, so unknown AND true is false, as is unknown
            // AND false. This matches BoolType.And when the other side is unknown.
            return new BoolType(false);
        }

        public override IType Or(IType b)
        {
            if (b is UnknownType)
                return new UnknownType();

            var bb = b as BoolType;
            if (bb == null)
                OperationNotAllowed(b);

            // Unknown OR true gives true and unknown OR false gives false, the same result as
            // BoolType.Or with an unknown on the other side.
            return new BoolType(bb.Value);
        }

        public override object RealValue
        {
            get { return m_value; }
        }
    }


}

/*
 * Base class for the expression value types. Every unary and binary operator is a virtual method
 * that by default reports a TypeError through NumericExpresionException, so a subclass supports an
 * operator only by overriding it. Overrides call CheckValue<T> before casting the right operand.
 * Each operator returns a new IType, and comparison results come back as BoolType rather than
 * bool.
 */
using static CommonUtils.Expressions.NumericExpresion;

namespace CommonUtils.Expressions.Types
{
    public abstract class AType
        :IType
    {
        /// <summary>
        /// Checks the right operand before an override casts it to T. The null check comes first
        /// because the type-error message calls value.GetType(), which cannot be called on null.
        /// For example, LongType.Plus given a BoolType reports a TypeError naming LongType and
        /// BoolType.
        /// </summary>
        protected void CheckValue<T>( IType value)
            where T : class
        {
            if (value == null)
            {
                NumericExpresionException.Throw(NumericExpresionError.SyntaxError,
                    "Cannot perform operation! Second value is null!");
            }

            if ((value as T) == null)
            {
                NumericExpresionException.Throw(NumericExpresionError.TypeError,
                    "Operation not allowed!", GetType().Name, value.GetType().Name);
            }
        }

        /// <summary>
        /// Used by the binary defaults and by subclasses. The message carries the names of both the
        /// receiving type and the operand type.
        /// </summary>
        protected void OperationNotAllowed(IType value)
        {
            NumericExpresionException.Throw(NumericExpresionError.TypeError,
                    "Operation not allowed!", GetType().Name, value.GetType().Name);
        }

         /// <summary>
         /// Unary variant for UnaryMinus and BitwiseNot, which have no operand, so only this type's
         /// name is reported.
         /// </summary>
         private void OperationNotAllowed( )
        {
            NumericExpresionException.Throw(NumericExpresionError.TypeError,
                    "Operation not allowed!", GetType().Name);
        }

        public virtual IType Plus(IType b)
        {
            OperationNotAllowed(b);
            return null;
        }

        public virtual IType Minus(IType b)
        {
            OperationNotAllowed(b);
            return null;
        }

        public virtual IType UnaryMinus()
        {
            OperationNotAllowed();
            return null;
        }

        public virtual IType BitwiseNot()
        {
            OperationNotAllowed();
            return null;
        }

        public virtual IType Multiplicate(IType b)
        {
            OperationNotAllowed(b);
            return null;
        }

        public virtual IType Divide(IType b)
        {
            OperationNotAllowed(b);
            return null;
        }

        public virtual IType Modulo(IType b) 
        {
            OperationNotAllowed(b);
            return null;
        }

        public virtual IType BitwiseAnd(IType b) 
        {
            OperationNotAllowed(b);
            return null;
        }

        public virtual IType BitwiseOr(IType b) 
        {
            OperationNotAllowed(b);
            return null;
        }

        public virtual IType ShiftLeft(IType b) 
        {
            OperationNotAllowed(b);
            return null;
        }

        public virtual IType ShiftRight(IType b) 
        {
            OperationNotAllowed(b);
            return null;
        }

        /// <summary>
        /// This overload takes and returns IType. A call whose argument is statically typed as
        /// IType binds here rather than to object.Equals, so it yields an expression value and not
        /// a bool.
        /// </summary>
        public virtual IType Equals(IType b) 
        {
            OperationNotAllowed(b);
            return null;
        }

        public virtual IType NotEquals(IType b)
        {
            OperationNotAllowed(b);
            return null;
        }

        public virtual IType Less(IType b)
        {
            OperationNotAllowed(b);
            return null;
        }

        public virtual IType Greater(IType b)
        {
            OperationNotAllowed(b);
            return null;
        }

        public virtual IType LessOrEquals(IType b)
        {
            OperationNotAllowed(b);
            return null;
        }

        public virtual IType GreaterOrEquals(IType b)
        {
            OperationNotAllowed(b);
            return null;
        }

        public virtual IType And(IType b)
        {
            OperationNotAllowed(b);
            return null;
        }

        public virtual IType Or(IType b)
        {
            OperationNotAllowed(b);
            return null;
        }

        /// <summary>
        /// The wrapped value boxed as object, such as the bool or long held by the subclasses.
        /// </summary>
        public abstract object RealValue { get; }
    }
}

/*
 * Declares the numeric expression evaluator's value interface, its operator and token kinds, and
 * its callback for changes of a boolean result.
 */
namespace CommonUtils.Expressions
{
    /// <summary>
    /// Value of a numeric expression with the operations the evaluator performs on it
    /// </summary>
    public interface IType
    {
        IType Plus(IType b);
        IType Minus(IType b);
        IType UnaryMinus();
        IType BitwiseNot();
        IType Multiplicate(IType b);
        IType Divide(IType b);
        IType Modulo(IType b);
        IType BitwiseAnd(IType b);
        IType BitwiseOr(IType b);
        IType ShiftLeft(IType b);
        IType ShiftRight(IType b);
        /// <summary>
        /// Comparisons and logical operators also return IType, so their results can feed further
        /// operations; Equals(IType) overloads object.Equals and yields an expression value, not a
        /// bool.
        /// </summary>
        IType Equals(IType b);
        IType NotEquals(IType b);
        IType Less(IType b);
        IType Greater(IType b);
        IType LessOrEquals(IType b);
        IType GreaterOrEquals(IType b);
        IType And(IType b);
        IType Or(IType b);
        object RealValue { get; }
    }

    /// <summary>
    /// Token kinds: End marks the end of the input, and the others name operand types, brackets and
    /// operators.
    /// </summary>
    public enum NumericExpesionOperator
    {
        End,
        Symbol,
        Numeric,
        IPv4,
        IPv6,
        Boolean,
        LBracket,
        RBracket,
        UnaryMinus,
        Not,
        Mul,
        Div,
        Mod,
        Plus,
        Minus,
        SLeft,
        SRight,
        Less,
        LessOrEqual,
        Greater,
        GreaterOrEqual,
        Equal,
        NotEqual,
        And,
        Or,
        LogicalAnd,
        LogicalOr
    }

    public interface IExpression
    {
    }

    /// <summary>
    /// Carries the expression whose boolean result changed, together with the new value.
    /// </summary>
    public delegate void ExpressionValueChanged(IExpression sender, bool value);
}

/*
 * Declares a completion callback for DbXmlTask and two access contracts: structs whose values are
 * read, written and probed by member name, and arrays whose elements are addressed by index. Array
 * indexes and length are decimal rather than int. EOperator lists the operator and token kinds
 * that only this assembly can use.
 */
using System;
using System.Windows.Forms;
using System.Xml.Xsl;
using System.Xml.XPath;
using CommonUtils;

namespace Wrapper
{
    public delegate void DbXmlTaskDone(DbXmlTask task);

    public interface IDbXmlStruct
    {
        object Get(String member);
        void Set(String member, object value);
        Boolean Has(String member);
    }

    public interface IDbXmlArray
    {
        object Get(decimal index);
        void Set(decimal index, object value);
        decimal Length { get; }
    }

    internal enum EOperator
    {
        Plus,
        Minus,
        UnaryMinus,
        Mul,
        Div,
        Mod,
        And,
        Or,
        Not,
        Len,
        Empty,
        Equals,
        NotEquals,
        Greater,
        Less,
        EGreater,
        ELess,
        Has,
        String,
        Decimal,
        Secured,
        End,
        Object,
        Array,
        Struct,
        LBracket,
        RBracket
    }
}

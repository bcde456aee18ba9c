/*
 * Holds a position and an id for one numeric expression symbol, set together by the constructor.
 */
using System;
using System.Xml.Serialization;

namespace CommonUtils.Expressions
{
    [Serializable]
    public class NumericExpresionSymbol
    {
        public int Pos;
        public int Id;
        public NumericExpresionSymbol(int a_Pos, int id)
        {
            Pos = a_Pos;
            Id = id;
        }
    }
}

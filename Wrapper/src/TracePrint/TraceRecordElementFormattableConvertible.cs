/*
 * Element whose value is kept as IFormattable, so format strings such as X8 apply to it, with the
 * same value reused for conversions.
 */
using System;
using TracePrintGenerated;
using CommonUtils.DefsGen;

namespace Wrapper.TracePrint
{
  public class TraceRecordElementFormattableConvertible : TraceRecordElementConvertible, IFormattable
  {
    IFormattable m_FormattableValue;

    public IFormattable FormattableValue
    {
      get { return m_FormattableValue; }
      set
      {
        m_FormattableValue = value;
        // A value that is not IConvertible leaves ConvertibleValue null.
        ConvertibleValue = value as IConvertible;    // default value for convertions
      }
    }

    public TraceRecordElementFormattableConvertible(ITraceRecordElementOwner Owner, BaseTypeDescriptor D,string Name)
      : base(Owner, D, Name)
    {  
    }

    #region IFormattable Members

    public virtual string ToString(string format, IFormatProvider formatProvider)
    {
      return m_FormattableValue.ToString(format, formatProvider);
    }

    #endregion
  }
}

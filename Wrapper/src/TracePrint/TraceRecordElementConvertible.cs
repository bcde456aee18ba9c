/*
 * Element that answers every IConvertible call by forwarding it to ConvertibleValue. This lets
 * parsed values pass through Convert and formatting calls as plain numbers or characters.
 * Subclasses fill ConvertibleValue while parsing: the char element sets it directly, and
 * formattable elements set it through FormattableValue. ArrayToInt in the base type reads array
 * items through ToInt32 here.
 */
using System;
using TracePrintGenerated;
using CommonUtils.DefsGen;

namespace Wrapper.TracePrint
{
  /// <summary>
  /// Vystupni typ Convertible.
  /// </summary>
  public class TraceRecordElementConvertible : TraceRecordElementBaseType, IConvertible
  {
    /// <summary>
    /// Stays null until a subclass assigns it, and every member below reads through it.
    /// </summary>
    public IConvertible ConvertibleValue;

    public TraceRecordElementConvertible(ITraceRecordElementOwner Owner, BaseTypeDescriptor D, string Name)
      : base(Owner, D, Name)
    {  
    }

    /// <summary>
    /// The element's text is the text of its value, so it prints like the number or character it
    /// holds.
    /// </summary>
    public override string ToString()
    {
      return ConvertibleValue.ToString();
    }

    #region IConvertible Members

    public System.TypeCode GetTypeCode()
    {
      return ConvertibleValue.GetTypeCode();
    }

    public bool ToBoolean(IFormatProvider provider)
    {
      return ConvertibleValue.ToBoolean(provider);
    }

    public byte ToByte(IFormatProvider provider)
    {
      return ConvertibleValue.ToByte(provider);
    }

    public char ToChar(IFormatProvider provider)
    {
      return ConvertibleValue.ToChar(provider);
    }

    public DateTime ToDateTime(IFormatProvider provider)
    {
      return ConvertibleValue.ToDateTime(provider);
    }

    public decimal ToDecimal(IFormatProvider provider)
    {
      return ConvertibleValue.ToDecimal(provider);
    }

    public double ToDouble(IFormatProvider provider)
    {
      return ConvertibleValue.ToDouble(provider);
    }

    public short ToInt16(IFormatProvider provider)
    {
      return ConvertibleValue.ToInt16(provider);
    }

    public int ToInt32(IFormatProvider provider)
    {
      return ConvertibleValue.ToInt32(provider);
    }

    public long ToInt64(IFormatProvider provider)
    {
      return ConvertibleValue.ToInt64(provider);
    }

    public sbyte ToSByte(IFormatProvider provider)
    {
      return ConvertibleValue.ToSByte(provider);
    }

    public float ToSingle(IFormatProvider provider)
    {
      return ConvertibleValue.ToSingle(provider);
    }

    /// <summary>
    /// The only virtual member here, so subclasses can change the provider-based text.
    /// </summary>
    public virtual System.String ToString(IFormatProvider provider)
    {
      return ConvertibleValue.ToString(provider);
    }

    public object ToType(Type conversionType, IFormatProvider provider)
    {
      return ConvertibleValue.ToType(conversionType, provider);
    }

    public ushort ToUInt16(IFormatProvider provider)
    {
      return ConvertibleValue.ToUInt16(provider);
    }

    public uint ToUInt32(IFormatProvider provider)
    {
      return ConvertibleValue.ToUInt32(provider);
    }

    public ulong ToUInt64(IFormatProvider provider)
    {
      return ConvertibleValue.ToUInt64(provider);
    }

    #endregion
  }
}

/*
 * Integer element that reads a signed or unsigned value of Width bytes, stores it as a long and
 * exposes it for formatting and conversion.
 */
#region Using directives


using TracePrintGenerated;
using CommonUtils.DefsGen;

#endregion

namespace Wrapper.TracePrint
{
  /// <summary>
  /// Trace record element of primitive types.
  /// </summary>
  public class TraceRecordElementOrdinal : TraceRecordElementFormattableConvertible
  {
    /// <summary>
    /// Byte count of the stored value: 1, 2, 4 or 8.
    /// </summary>
    public int Width;
    long m_Value;

    public long ValueLong { 
      get 
      { 
        return m_Value; 
      }
      set 
      {
        this.m_Value = value;
        // Subclasses get the first chance to supply a formattable value. If none is set, the boxed
        // long is used.
        SetFormatableValue();
        if (FormattableValue == null)
        {
          FormattableValue = this.m_Value;
        }
      }
    }
    /// <summary>
    /// Keeps only the low 32 bits, so 0x100000005 gives 5.
    /// </summary>
    public int ValueInt { get { return (int)m_Value; } }


    public TraceRecordElementOrdinal(ITraceRecordElementOwner Owner, BaseTypeDescriptor D, string Name, int a_Width)
      : base(Owner, D, Name)
    {
      Width = a_Width;
    }

    public override int GetHashCode()
    {
      return m_Value.GetHashCode();
    }

    /// <summary>
    /// Equality and hash use only the value, not the name or descriptor.
    /// </summary>
    public override bool Equals(object obj)
    {
      if (obj == null)
      {
        return false;
      }

      TraceRecordElementOrdinal e = obj as TraceRecordElementOrdinal;
      if (e == null)
      {
        return false;
      }

      return m_Value == e.m_Value;
    }

    /// <summary>
    /// Overriden in subclasses to set descendant's FormattableValue;
    /// </summary>
    protected virtual void SetFormatableValue()
    {
    }

    protected override void ParseTypeContents()
    {
      // A width other than 1, 2, 4 or 8 reads nothing and leaves 0.
      long value = 0;
      if (this.Desc.Signed)
      {
        switch (Width)
        {
          case 1: value = Parser.ReadSByte(); break;
          case 2: value = Parser.ReadInt16(); break;
          case 4: value = Parser.ReadInt32(); break;
          case 8: value = Parser.ReadInt64(); break;
        }
      }
      else
      {
        switch (Width)
        {
          case 1: value = Parser.ReadByte(); break;
          case 2: value = Parser.ReadUInt16(); break;
          case 4: value = Parser.ReadUInt32(); break;
          // In the default unchecked context, values above long.MaxValue wrap to negative, so
          // 0xFFFFFFFFFFFFFFFF is stored as -1.
          case 8: value = (long)Parser.ReadUInt64(); break;
        }
      }
      // Set through the property so that SetFormatableValue runs for the new value.
      ValueLong = value;
    }
  }
}

/*
 * Reads an ordinal value like its base class, then swaps the printable value for the enumeration
 * object that the type's enum descriptor gives for that number.
 */
using System;

namespace Wrapper.TracePrint
{
  /// <summary>
  /// Enumeration value, printed by its name.
  /// </summary>
  public class TraceRecordElementEnum : TraceRecordElementOrdinal
  {
    EnumDescriptor EnumDesc;

    public TraceRecordElementEnum(ITraceRecordElementOwner Owner, BaseTypeDescriptor D, string Name, int Width)
      : base(Owner, D, Name, Width)
    {
      // The enum descriptor is looked up once per element, by the type id.
      EnumDesc = Owner.Parser.Descs.GetEnumDesc(D.Id);
    }

    protected override void SetFormatableValue()
    {
      // The "as" cast leaves FormattableValue null when the descriptor's object is not
      // IFormattable.
      FormattableValue = EnumDesc.GetObject(ValueLong) as IFormattable;
    }
  }
}

/*
 * Ordinal element whose printed value is the object that its type's bitfield descriptor builds
 * from the raw number.
 */
using System;


using TracePrintGenerated;
using CommonUtils.DefsGen;

namespace Wrapper.TracePrint
{
  class TraceRecordElementBitfield : TraceRecordElementOrdinal
  {
    BitfieldDescriptor BitfieldDesc;
    public TraceRecordElementBitfield(ITraceRecordElementOwner Owner, BaseTypeDescriptor D, string Name, int Width)
      : base(Owner, D, Name, Width)
    {
      BitfieldDesc = Owner.Parser.Descs.GetBitfieldDesc(D.Id);
    }

    protected override void SetFormatableValue()
    {
      // If the descriptor's object is not IFormattable, this sets null, and the ValueLong setter
      // then falls back to the raw number.
      FormattableValue = BitfieldDesc.GetObject(ValueLong) as IFormattable;
    }

    public override TraceRecordElementBaseType GetMember(string MemberName, bool caseSensitive = true)
    {
      return base.GetMember(MemberName, caseSensitive);
    }
  }
}

using System;

namespace Wrapper.TracePrint
{
  /// <summary>
  /// Pointer value of the core's pointer width; an offset pointer's target is parsed from the record.
  /// </summary>
  public class TraceRecordElementPointer : TraceRecordElementFormattableConvertible
  {
    public int Depth;
    public ulong Value;

    public TraceRecordElementPointer(ITraceRecordElementOwner Owner, BaseTypeDescriptor D, string Name, bool a_Explicit, int a_Depth)
      : base(Owner, D, Name)
    {
      IsExplicitPointer = a_Explicit;
      Depth = a_Depth;
    }

    public override int GetTypeAlignment()
    {
      return Parser.Record.Core.PointerAlignment;
    }

    protected override void ParseTypeContents()
    {
      Value = Parser.Record.Core.PointerWidth == 8 ? Parser.ReadUInt64() : Parser.ReadUInt32();
      FormattableValue = Value;
    }

    public override void ParseOffsetPointerContent()
    {
      Parser.SetOffsetPointerPosition((int)Value);
      TraceRecordElementBaseType E = IsExplicitPointer && Depth == 1
        ? GetNewTypeElement(this, Desc.Id, Name)
        : GetNewTypeElement(this, Desc.PointerBaseId, Name);
      if (E != null)
      {
        E.Parse();
      }
    }
  }
}

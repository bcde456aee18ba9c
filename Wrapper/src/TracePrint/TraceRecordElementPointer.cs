/*
 * Reads a pointer value whose width and alignment come from the record's core: 8 bytes when the
 * core's pointer width is 8, and 4 bytes otherwise. ParseOffsetPointerContent moves the parser to
 * the position the value gives and parses the pointed-to data as a new child element.
 */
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
      TraceRecordElementBaseType E;
      // A non-explicit pointer names its target type by PointerBaseId. An explicit one reuses its
      // own descriptor and removes one level per step: a depth-2 pointer yields a depth-1 pointer
      // child, and a depth-1 pointer yields an element of type Desc.Id.
      if (!IsExplicitPointer)
      {
        E = GetNewTypeElement(this, Desc.PointerBaseId, Name);
      }
      else if (Depth > 1)
      {
        E = new TraceRecordElementPointer(this, Desc, Name, true, Depth - 1);
      }
      else
      {
        E = GetNewTypeElement(this, Desc.Id, Name);
      }
      // When the factory can't build the target type, no child is parsed.
      if (E != null)
      {
        E.Parse();
      }
    }
  }
}

using System;

using TracePrintGenerated;

namespace Wrapper.TracePrint
{
  /// <summary>
  /// Head of a message record (S_TRACE_MESS_HEAD): u16 group, u16 message id,
  /// u32 source handle, u32 destination handle; the IEs follow.
  /// </summary>
  public class TraceRecordElementMessageHead : TraceRecordElementBaseType
  {
    public KerDefinesMessGroups Group;
    public int MessId;
    public uint Source;
    public uint Dest;

    public TraceRecordElementMessageHead(TraceRecordParser Parser)
      : base(Parser, Parser.Descs[KerDefinesGeneratedTypes.S_TRACE_MESS_HEAD], "Head")
    {
    }

    protected override void ParseTypeContents()
    {
      // A fixed 12-byte head read in this order. MessId is widened from u16, so it is never
      // negative.
      Group = (KerDefinesMessGroups)Parser.ReadUInt16();
      MessId = Parser.ReadUInt16();
      Source = Parser.ReadUInt32();
      Dest = Parser.ReadUInt32();
    }
  }
}

/*
 * Raw byte block element that reads Len bytes through the parser when parsed, with -1 passed when
 * no length is given.
 */
using System;
using TracePrintGenerated;

namespace Wrapper.TracePrint
{
  class TraceRecordElementBinary : TraceRecordElementBase
  {
    public Byte[] Data;
    int Len;
    
    public TraceRecordElementBinary(ITraceRecordElementOwner Owner) : this(Owner, -1){}
    public TraceRecordElementBinary(ITraceRecordElementOwner Owner, int Len)
      : base(Owner)
    {
      this.Len = Len;
    }

    


    /// <summary>
    /// Derives from the untyped base, so no stream alignment happens before this read.
    /// </summary>
    protected override void ParseContents()
    {
      Data = Parser.ReadByteArray(Len);
    }

  }
}

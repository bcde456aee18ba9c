/*
 * Parses one information element. It reads a 4-byte signed id and a 4-byte unsigned length, then a
 * body held to that length. The id's descriptor picks how the body is parsed: as text, as nested
 * elements, as a generated type, or as raw bytes. Envelope bodies recurse into this class until
 * the bounded stream ends.
 */
using System;

using TracePrintGenerated;
using CommonUtils.DefsGen;

namespace Wrapper.TracePrint
{
  /// <summary>
  /// Information element: header Elements[0] = id (KER_T_IE_ID), Elements[1] = body length
  /// (KER_T_IE_LEN); Elements[2..] = body as the IE's descriptor says.
  /// </summary>
  public class TraceRecordElementIE : TraceRecordElementBase
  {
    public KerDefinesIEs IEId;

    public TraceRecordElementIE(ITraceRecordElementOwner Owner)
      : base(Owner)
    {
    }

    protected override void ParseContents()
    {
      TraceRecordElementOrdinal Id = new TraceRecordElementOrdinal(this, Parser.Descs[KerDefinesGeneratedTypes.KER_T_S32], "Id", 4);
      Id.Parse();
      TraceRecordElementOrdinal Len = new TraceRecordElementOrdinal(this, Parser.Descs[KerDefinesGeneratedTypes.KER_T_U32], "Len", 4);
      Len.Parse();
      IEId = (KerDefinesIEs)Id.ValueInt;
      IEDescriptor D = Parser.Descs[IEId];

      // The sub-stream limits reads to Len bytes, so body parsers stop at the element's end. The
      // finally block restores the outer stream even when a body parser throws.
      Parser.SetSubStream(Len.ValueInt);
      try
      {
        switch (D.ContentsType)
        {
          case IEContentsType.String:
            new TraceRecordElementMultiLineString(this).Parse();
            break;
          case IEContentsType.Envelope:
            // Child elements follow back to back. For example, a 20-byte body holds two children,
            // each with an 8-byte header and a 2-byte body.
            while (!Parser.EndOfStream)
            {
              new TraceRecordElementIE(this).Parse();
            }
            break;
          case IEContentsType.Generated:
            // When the factory returns null, nothing is parsed for the body before the sub-stream
            // is reset.
            TraceRecordElementBase T = TraceRecordElementBaseType.GetNewTypeElement(this, D.GenTypeId);
            if (T != null)
            {
              T.Parse();
            }
            break;
          default:
            new TraceRecordElementBinary(this).Parse();
            break;
        }
      }
      finally
      {
        Parser.ResetSubStream();
      }
    }
  }
}

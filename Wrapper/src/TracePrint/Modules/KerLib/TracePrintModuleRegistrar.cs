/*
 * Turns parsed UUID and timestamp type elements into text, and binds three formatters to their
 * type names. Each formatter gets the element of the matching type and appends its text to
 * Node.Contents. The UUID formatters read named members or raw bytes of that element, and the
 * timestamp formatter reads its first child element.
 */
namespace Wrapper.TracePrint.Modules.KerLib
{
  using System;

  public class TracePrintModuleRegistrar : ITracePrintRegistrar
  {
    /// <summary>
    /// Formats KER_T_UUID.
    /// STD_B(UUID, TIME_LOW, TIME_MID, TIME_HI_AND_VERSION, CLOCK_SEQ, NODE)
    /// </summary>
    public static void FormatUuid(
      TraceRecordPrinter Printer,
      TraceRecordElementBaseType Type,
      TraceRecordPrintNode Node,
      TracePrintFormatInfo Fmt)
    {
      TraceRecordElementOrdinal TimeLow;
      TraceRecordElementOrdinal TimeMid;
      TraceRecordElementOrdinal TimeHi;
      TraceRecordElementOrdinal ClockSeq;
      TraceRecordElementDump Node6Addr;


      // Each field is found through GetMember. The ordinal elements are passed to AppendFormat as
      // they are, so format strings such as X8 reach their stored values through IFormattable.
      TimeLow = Type.GetMember("TimeLow[-1]", true) as TraceRecordElementOrdinal;
      TimeMid = Type.GetMember("TimeMid[-1]", true) as TraceRecordElementOrdinal;
      TimeHi = Type.GetMember("TimeHiAndVersion[-1]", true) as TraceRecordElementOrdinal;
      ClockSeq = Type.GetMember("ClockSeq[-1]", true) as TraceRecordElementOrdinal;
      Node6Addr = Type.GetMember("Node[-1]", true) as TraceRecordElementDump;

      // The last twelve hex digits come from the first six bytes of the Node member's dump data,
      // two digits per byte.
      Node.Contents.AppendFormat(
        "{0:X8}-{1:X4}-{2:X4}-{3:X4}-{4:X2}{5:X2}{6:X2}{7:X2}{8:X2}{9:X2}",
        new Object[] { TimeLow, TimeMid,  TimeHi, ClockSeq,
            Node6Addr.DumpData[0], Node6Addr.DumpData[1],
            Node6Addr.DumpData[2], Node6Addr.DumpData[3],
            Node6Addr.DumpData[4], Node6Addr.DumpData[5]
         });
    }

    /// <summary>
    /// Formats KER_T_PACKED_UUID.
    /// STD_B(UUID, BYTES[16])
    /// </summary>
    public static void FormatPacketUuid(
      TraceRecordPrinter Printer,
      TraceRecordElementBaseType Type,
      TraceRecordPrintNode Node,
      TracePrintFormatInfo Fmt)
    {
      TraceRecordElementDump Packed = Type.GetMember("[-1]", true) as TraceRecordElementDump;
      // The sixteen bytes are read most significant first, so bytes 12 34 56 78 give 0x12345678.
      int ub0 = (Packed.DumpData[0] << 24) + (Packed.DumpData[1] << 16) + (Packed.DumpData[2] << 8) + (Packed.DumpData[3]);
      // The cast to short keeps each middle group at sixteen bits, so X4 prints four digits: bytes
      // AB CD give 43981, stored as -21555 and printed ABCD.
      short us1 = (short)((Packed.DumpData[4] << 8) + (Packed.DumpData[5]));
      short us2 = (short)((Packed.DumpData[6] << 8) + (Packed.DumpData[7]));
      short us3 = (short)((Packed.DumpData[8] << 8) + (Packed.DumpData[9]));
      Node.Contents.AppendFormat(
           "{0:X8}-{1:X4}-{2:X4}-{3:X4}-{4:X2}{5:X2}{6:X2}{7:X2}{8:X2}{9:X2}",
           new Object[] { ub0, us1, us2, us3,
            Packed.DumpData[10], Packed.DumpData[11],
            Packed.DumpData[12], Packed.DumpData[13],
            Packed.DumpData[14], Packed.DumpData[15] });
    }

    /// <summary>
    /// Formats KER_T_TIME_STAMP
    /// STD_B(TIME_STAMP, TIME)
    /// </summary>
    public static void FormatTimeStamp(
      TraceRecordPrinter Printer,
      TraceRecordElementBaseType Type,
      TraceRecordPrintNode Node,
      TracePrintFormatInfo Fmt)
    {
      TraceRecordElementOrdinal TimeStamp = Type.Elements[0] as TraceRecordElementOrdinal;
      long timestamp = TimeStamp.ValueLong;
      // A nonzero value within the tick range of DateTime is read as a Windows file time, counted
      // in 100-nanosecond steps from 1601 UTC, and printed as a date. Zero or any value outside
      // that range is printed as the raw number.
      if (timestamp != 0
        && timestamp >= DateTime.MinValue.Ticks
        && timestamp <= DateTime.MaxValue.Ticks)
      {
        Node.Contents.AppendFormat("{0}", DateTime.FromFileTimeUtc(timestamp));
      }
      else
      {
        Node.Contents.AppendFormat("{0}", timestamp);
      }
    }

    public void Registrar(TracePrintRegistrar R)
    {
      R.RegisterTypeFormater("KER_T_UUID", FormatUuid);
      R.RegisterTypeFormater("KER_T_PACKED_UUID", FormatPacketUuid);
      R.RegisterTypeFormater("KER_T_TIME_STAMP", FormatTimeStamp);
    }
  }
}

/*
 * Formats three kernel heap trace records: KER_HEAP_TOP, KER_HEAP_STAMP and KER_HEAP_STAMP_LIMIT.
 * Each handler takes the record's single parser element, reads its members by name and writes one
 * line that starts with "HEAP[type]: Size=…". The stamp variants add the stamp name from
 * KerDefinesMemStamps, followed by either the stamp size and count or the limit size.
 */
using System;

using CommonUtils.DefsGen;

namespace Wrapper.TracePrint.Modules.KerHeap
{
    public class TracePrintModuleRegistrar : ITracePrintRegistrar
    {

        private static void FormatHeapTop(TraceRecordPrinter Printer, TraceRecordParser Parser, TraceRecordPrintNode Node)
        {
            // Checked only in debug builds: the record must hold exactly one element, the struct
            // whose members are read below.
            System.Diagnostics.Debug.Assert(Parser.Elements.Count == 1);
            TraceRecordElementBaseType Top = Parser.Elements[0] as TraceRecordElementBaseType;
            TraceRecordElementOrdinal  Type = Top.GetMember("Type[-1]", true) as TraceRecordElementOrdinal;
            TraceRecordElementOrdinal  Size = Top.GetMember("Size[-1]", true) as TraceRecordElementOrdinal;

            // In the composite format "{1,-12:N0}", the size is left-aligned in a 12-character
            // field with group separators and no decimals. So 1234567 shows as "1,234,567" padded
            // to 12 characters in cultures that use a comma separator. The fixed width keeps
            // columns aligned across heap lines.
            Node.Contents.AppendFormat(Printer, "HEAP[{0}]: Size={1,-12:N0}", Type, Size);
        }
        private static void FormatHeapStamp(TraceRecordPrinter Printer, TraceRecordParser Parser, TraceRecordPrintNode Node)
        {
            System.Diagnostics.Debug.Assert(Parser.Elements.Count == 1);
            TraceRecordElementBaseType Top   = Parser.Elements[0] as TraceRecordElementBaseType;
            TraceRecordElementOrdinal  Type  = Top.GetMember("Type[-1]", true) as TraceRecordElementOrdinal;
            TraceRecordElementOrdinal  Size  = Top.GetMember("Size[-1]", true) as TraceRecordElementOrdinal;
            TraceRecordElementOrdinal  StampId = Top.GetMember("StampId[-1]", true) as TraceRecordElementOrdinal;
            TraceRecordElementOrdinal  StampSize = Top.GetMember("StampSize[-1]", true) as TraceRecordElementOrdinal;
            TraceRecordElementOrdinal  StampCount = Top.GetMember("StampCount[-1]", true) as TraceRecordElementOrdinal;

            // The stamp id is cast to KerDefinesMemStamps so a defined stamp prints by name,
            // padded to 32 characters by "{2,-32}".
            Node.Contents.AppendFormat(Printer, "HEAP[{0}]: Size={1,-12:N0} ({2,-32}: Size={3,-12:N0} Count={4})", Type, Size, (TracePrintGenerated.KerDefinesMemStamps)StampId.ValueInt, StampSize, StampCount);
        }
        private static void FormatHeapStampLimit(TraceRecordPrinter Printer, TraceRecordParser Parser, TraceRecordPrintNode Node)
        {
            System.Diagnostics.Debug.Assert(Parser.Elements.Count == 1);
            TraceRecordElementBaseType Top   = Parser.Elements[0] as TraceRecordElementBaseType;
            TraceRecordElementOrdinal  Type  = Top.GetMember("Type[-1]", true) as TraceRecordElementOrdinal;
            TraceRecordElementOrdinal  Size  = Top.GetMember("Size[-1]", true) as TraceRecordElementOrdinal;
            TraceRecordElementOrdinal  StampId = Top.GetMember("StampId[-1]", true) as TraceRecordElementOrdinal;
            TraceRecordElementOrdinal  StampSize = Top.GetMember("StampSize[-1]", true) as TraceRecordElementOrdinal;

            Node.Contents.AppendFormat(Printer, "HEAP[{0}]: Size={1,-12:N0} ({2,-32}: LimitSize={3,-12:N0})", Type, Size, (TracePrintGenerated.KerDefinesMemStamps)StampId.ValueInt, StampSize);
        }


        public void Registrar(TracePrintRegistrar R)
        {
            R.RegisterTraceIdFormater("KER_HEAP_TOP", new FormatRecordDelegate(FormatHeapTop));
            R.RegisterTraceIdFormater("KER_HEAP_STAMP", new FormatRecordDelegate(FormatHeapStamp));
            R.RegisterTraceIdFormater("KER_HEAP_STAMP_LIMIT", new FormatRecordDelegate(FormatHeapStampLimit));
        }

    }
}

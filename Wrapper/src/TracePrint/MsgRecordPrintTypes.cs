/*
 * Callback signatures for formatting a whole record, an information element or a base-typed value
 * into a print node, plus the time-stamp styles a trace print can use.
 */
using System;
using Wrapper.Trace;

namespace Wrapper.TracePrint
{
    public delegate void FormatRecordDelegate(TraceRecordPrinter Printer, TraceRecordParser Parser, TraceRecordPrintNode Node);

    public delegate void FormatIEDelegate(TraceRecordPrinter Printer, TraceRecordElementIE IE, TraceRecordPrintNode Node);

    public delegate void FormaterTypeDelegate(TraceRecordPrinter Printer, TraceRecordElementBaseType Type, TraceRecordPrintNode Node, TracePrintFormatInfo Fmt);
}

namespace Wrapper.Trace
{
    public enum TracePrintTimeFormat
    {
        None,
        TimeFromStart,
        DayTime,
        DateDayTime,
        Counter
    }
}

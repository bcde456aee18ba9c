/*
 * Prints CDRI_S_DATA_SEG values as one line of segment id, previous link, next link and offset,
 * each computed from packed members.
 */
using System;

using CommonUtils.DefsGen;

namespace Wrapper.TracePrint.Modules.ApiCdri
{
    public class TracePrintModuleRegistrar : ITracePrintRegistrar
    {

        public static void FormatCdriDataSeg
            (TraceRecordPrinter Printer, TraceRecordElementBaseType Type, TraceRecordPrintNode Node, TracePrintFormatInfo Fmt)
        {
            TraceRecordElementOrdinal   Offset   = Type.GetMember("Offset[-1]",true) as TraceRecordElementOrdinal;
            TraceRecordElementOrdinal   OffsetH  = Type.GetMember("OffsetHigh[-1]",true) as TraceRecordElementOrdinal;
            TraceRecordElementOrdinal   PrevId   = Type.GetMember("PrevId[-1]",true) as TraceRecordElementOrdinal;
            TraceRecordElementOrdinal   Next     = Type.GetMember("Next[-1]",true)   as TraceRecordElementOrdinal;

            // The segment id sits above the low four bits of PrevId. A low nibble of 15 in PrevId
            // or Next prints -1; otherwise the whole value prints. Example: PrevId 0x35 gives Id 3
            // and Prev 53, and Next 0x2F gives Next -1.
            int     S = PrevId.ValueInt  >> 4;
            int     N = ((Next.ValueInt & 15) < 15) ? Next.ValueInt : -1;
            int     P = ((PrevId.ValueInt & 15) < 15) ? PrevId.ValueInt : -1;
            // Offset holds the low byte and OffsetHigh the bits above it, so Offset 16 with
            // OffsetHigh 2 gives 16 + 512 = 528.
            int     O = Offset.ValueInt + ( OffsetH.ValueInt << 8 );
            Node.Contents.AppendFormat( Printer, "Id={0} Prev={1} Next={2} Offset={3}", S, P, N, O );
        }


        public void Registrar(TracePrintRegistrar R)
        {
            R.RegisterTypeFormater("CDRI_S_DATA_SEG", new FormaterTypeDelegate(FormatCdriDataSeg));
        }

    }
}

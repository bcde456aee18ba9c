/*
 * Prints MEDIA_T_TIME values as the raw count followed by a readable duration in parentheses.
 */
using System;

using CommonUtils.DefsGen;

namespace Wrapper.TracePrint.Modules.ApiMedia
{
    class TracePrintModuleRegistrar : ITracePrintRegistrar
    {

        private static void FormaMediaTime
            (TraceRecordPrinter Printer, TraceRecordElementBaseType Type, TraceRecordPrintNode Node, TracePrintFormatInfo Fmt)
        {
            TraceRecordElementOrdinal   Value = Type.GetMember("[-1]",true) as TraceRecordElementOrdinal;
            long             V = Value.ValueLong;
            Node.Contents.AppendFormat("{0} ( ", V);
            if ( V < 0 )
            {
                V = -V;
                Node.Contents.AppendFormat("- ", V);
            }
            long             M, S, Ms, H, D;
            // The raw value counts units of which 10000 make one millisecond. Each stage divides
            // the total, and the remainders are taken afterwards. Example: 36610000000 prints
            // "36610000000 ( 01:01:01.000 )". A negative value prints "- " before the magnitude,
            // and a day count is added only from 24 hours up.
            Ms      = V / 10000;
            S       = Ms / 1000;
            M       = S / 60;
            H       = M / 60;
            D       = H / 24;

            Ms      %= 1000;
            S       %= 60;
            M       %= 60;
            H       %= 24;

            if ( D != 0 )
            {
                Node.Contents.AppendFormat("Day:{0} ", D);
            }
            Node.Contents.AppendFormat("{0:D2}:{1:D2}:{2:D2}.{3:D3} )",
                H, M, S, Ms);
        }

        public void Registrar(TracePrintRegistrar R)
        {

            R.RegisterTypeFormater("MEDIA_T_TIME", new FormaterTypeDelegate(FormaMediaTime));
        }

    }
}

/*
 * Prints CONERM_RECV and CONERM_SEND records as a direction prefix followed by the terminal text
 * from the record's first element. Both wrappers write their prefix and then share
 * FormatConErmTerm. That method joins a multi-line string onto one line or appends a single string
 * as it is. If the element is neither type, only the prefix appears.
 */
using CommonUtils.DefsGen;

namespace Wrapper.TracePrint.Modules.ApiConErm
{
    public class TracePrintModuleRegistrar : ITracePrintRegistrar
    {
        private static void FormatConErmTerm(TraceRecordPrinter Printer, TraceRecordParser Parser, TraceRecordPrintNode Node)
        {
            TraceRecordElementMultiLineString   L = Parser.Elements[0] as TraceRecordElementMultiLineString;
            if ( L != null )
            {
                // Set after the first line, so the " [cr] " marker goes between lines and not
                // before the first one: lines "a" and "b" print as "a [cr] b".
                bool   RemoveCr = false;
                foreach (string S in L.Lines)
                {
                    if (RemoveCr)
                    {
                        Node.Contents.AppendFormat(Printer, " [cr] ");
                    }
                    RemoveCr = true;
                    Node.Contents.AppendFormat(Printer, "{0}", S);
                }
            }
            else
            {
                TraceRecordElementString    S = Parser.Elements[0] as TraceRecordElementString;
                if ( S != null )
                {
                    Node.Contents.AppendFormat(Printer, "{0}", S);
                }
            }
        }

        private static void FormatConErmRecv(TraceRecordPrinter Printer, TraceRecordParser Parser, TraceRecordPrintNode Node)
        {
            Node.Contents.AppendFormat(Printer, "CONERM_RECV: ");
            FormatConErmTerm(Printer, Parser, Node);
        }
        private static void FormatConErmSend(TraceRecordPrinter Printer, TraceRecordParser Parser, TraceRecordPrintNode Node)
        {
            Node.Contents.AppendFormat(Printer, "CONERM_SEND: ");
            FormatConErmTerm(Printer, Parser, Node);
        }

    
        public void Registrar(TracePrintRegistrar R)
        {
            R.RegisterTraceIdFormater("CONERM_RECV", new FormatRecordDelegate(FormatConErmRecv));
            R.RegisterTraceIdFormater("CONERM_SEND", new FormatRecordDelegate(FormatConErmSend));
        }

    }
}

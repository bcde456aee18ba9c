/*
 * Adds a direction prefix to the top line of CC address IEs and then runs the default IE
 * formatting. FormatMyIE reads the message head from the parser's first element. For CC messages
 * with id 3 or 5 it formats the "Dest" member of the IE's third element and appends "to …" or
 * "from …" to the record's top node. Registrar binds it to the CCR_IE_ADR IE name.
 */
using System.Linq;

using CommonUtils.DefsGen;

namespace Wrapper.TracePrint.Modules.ApiCc
{
    class TracePrintModuleRegistrar : ITracePrintRegistrar
    {
        
        public static void FormatMyIE(TraceRecordPrinter Printer, TraceRecordElementIE IE, TraceRecordPrintNode Node)
        {
            TraceRecordElementMessageHead MessageElement = IE.Parser.Elements[0] as TraceRecordElementMessageHead;
            if (MessageElement != null)
            {
                if (MessageElement.Group == TracePrintGenerated.KerDefinesMessGroups.CC)
                {
                    if (  (MessageElement.MessId == 3)
                        ||(MessageElement.MessId == 5)
                        )
                      {
                        TraceRecordElementStruct R = IE.Elements[2] as TraceRecordElementStruct;
                        if (  R  != null )
                        {
                            TraceRecordElementBaseType M = R .GetMember("Dest[-1]", true);
                            if (M != null)
                            {
                                string S = Printer.FormatTypeElement(M, null);
                                if (MessageElement.MessId == 3)
                                {
                                    IE.Parser.Record.TopNode.Contents.Append("to " + S );
                                }
                                else
                                {
                                    IE.Parser.Record.TopNode.Contents.Append("from " + S );
                                }
                            }
                        }
                    }
                }
            }
            // Runs for every IE, matched or not, so the prefix only adds to the normal output and
            // does not replace it.
            Printer.InvokeDefaultIEFormater(IE, Node);
        }
        

        public void Registrar(TracePrintRegistrar R)
        {
            R.RegisterIEFormater("CCR_IE_ADR", new FormatIEDelegate(FormatMyIE));
        }
    }
}

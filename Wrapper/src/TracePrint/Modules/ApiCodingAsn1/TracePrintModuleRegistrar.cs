/*
 * Prints ASN1_S_OID values in dotted form by appending each entry of the Node array as ".N", so
 * nodes 1, 2, 840 give ".1.2.840".
 */
using System;

using CommonUtils.DefsGen;

namespace Wrapper.TracePrint.Modules.ApiCodingAsn1
{
    public class TracePrintModuleRegistrar : ITracePrintRegistrar
    {

        public static void FormatAsn1Oid
            (TraceRecordPrinter Printer, TraceRecordElementBaseType Type, TraceRecordPrintNode Node, TracePrintFormatInfo Fmt)
        {
            TraceRecordElementBaseType  Depth = Type.GetMember("Depth[-1]",true);
            TraceRecordElementBaseType  Nodes = Type.GetMember("Node[-1]",true);
            // With no Node member, or no integer array behind it, nothing is appended.
            if (Nodes == null)
            {
                return;
            }
            int[] V = Nodes.GetMyArrayInt();
            if (V == null)
            {
                return;
            }

            foreach (int N in V)
            {
                Node.Contents.AppendFormat(".{0}",N);
            }
        }


        public void Registrar(TracePrintRegistrar R)
        {
            R.RegisterTypeFormater("ASN1_S_OID", new FormaterTypeDelegate(FormatAsn1Oid));
        }

    }
}

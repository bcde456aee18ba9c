/*
 * Prints CC_S_DEST values as the destination type name with the id in brackets.
 */
using System;
using System.Linq;

using CommonUtils.DefsGen;

namespace Wrapper.TracePrint.Modules.ApiTablesCc
{
    class TracePrintModuleRegistrar : ITracePrintRegistrar
    {
        public static void FormatDest
            (TraceRecordPrinter Printer, TraceRecordElementBaseType Type, TraceRecordPrintNode Node, TracePrintFormatInfo Fmt)
        {
            TraceRecordElementOrdinal   DestType = Type.GetMember("Type[-1]",true) as TraceRecordElementOrdinal;
            TraceRecordElementOrdinal   DestId = Type.GetMember("Id[-1]",true) as TraceRecordElementOrdinal;
            if (  DestType == null || DestId == null )
            {
                Node.Contents.Append("Error by printing CC_S_DEST");
                return;
            }

            // Only types 0 through 37 print as CC_E_DEST_TYPE names, so a type in range with id 12
            // gives its name followed by "[12]". Any other type prints both raw numbers: type 40
            // with id 7 gives "InvalidType[40:7]". If the Type or Id member is missing, the error
            // text is written instead.
            if ( DestType.ValueInt >= 0 && DestType.ValueInt < 38 )
            {
                Node.Contents.Append( (TracePrintGenerated.CC_E_DEST_TYPE)DestType.ValueInt);
                Node.Contents.Append("[");
                {
                    Node.Contents.Append( DestId.ValueInt );
                }
                Node.Contents.Append("]");
                return;
            }
            Node.Contents.Append( string.Format( "InvalidType[{0}:{1}]", DestType.ValueInt, DestId.ValueInt) );

        }


        public void Registrar(TracePrintRegistrar R)
        {
            R.RegisterTypeFormater("CC_S_DEST", new FormaterTypeDelegate(FormatDest));
        }

    }
}

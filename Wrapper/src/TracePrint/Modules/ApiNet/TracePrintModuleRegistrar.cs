/*
 * Formats network addresses. FormatIpAddr reads the IP version and picks the matching member of
 * the Spec union. FormatTcpUdpAddr passes its Ip struct and Port member to the printer's
 * AppendFormat, which renders both elements, and wraps version 6 addresses in brackets.
 */
using System;
using System.Linq;

using CommonUtils.DefsGen;


namespace Wrapper.TracePrint.Modules.ApiNet
{
    public class TracePrintModuleRegistrar : ITracePrintRegistrar
    {


        public static void FormatIpAddr
            (TraceRecordPrinter Printer, TraceRecordElementBaseType Type, TraceRecordPrintNode Node, TracePrintFormatInfo Fmt)
        {
            TraceRecordElementOrdinal   Version = Type.GetMember("Version[-1]",true) as TraceRecordElementOrdinal;
            TraceRecordElementUnion     Spec = Type.GetMember("Spec[-1]",true)   as TraceRecordElementUnion;

            // An unknown version prints "?". Version 4 reads the V4 member as a 32-bit unsigned
            // value, and version 6 passes the V6 dump bytes from offset 0. Any other version value
            // leaves the switch and prints "Invalid".
            switch ( (TracePrintGenerated.NET_E_IP_VERSION)  Version.ValueInt)
            {
                case TracePrintGenerated.NET_E_IP_VERSION.VERSION_UNKNOWN:
                    Node.Contents.Append(  "?" );
                    return;
                case TracePrintGenerated.NET_E_IP_VERSION.VERSION_4:
                    TraceRecordElementOrdinal       V4 = Spec.GetMember("V4[-1]",true) as TraceRecordElementOrdinal;
                    Node.Contents.Append(  NetIpAddress.Version4BodyToString( (uint)V4.ValueInt) );
                    return;
                case TracePrintGenerated.NET_E_IP_VERSION.VERSION_6:
                    TraceRecordElementDump          V6 = Spec.GetMember("V6[-1]",true)   as TraceRecordElementDump;
                    Node.Contents.Append(  NetIpAddress.Version6BodyToString( V6.DumpData, 0 ) );
                    return;
            }
            Node.Contents.Append(  "Invalid" );

        }

        public static void FormatTcpUdpAddr
            (TraceRecordPrinter Printer, TraceRecordElementBaseType Type, TraceRecordPrintNode Node, TracePrintFormatInfo Fmt)
        {
            TraceRecordElementOrdinal   Port = Type.GetMember("Port[-1]",true) as TraceRecordElementOrdinal;
            TraceRecordElementStruct    Ip = Type.GetMember("Ip[-1]",true) as TraceRecordElementStruct;
            TraceRecordElementOrdinal   Version = Ip.GetMember("Version[-1]",true) as TraceRecordElementOrdinal;
            TracePrintGenerated.NET_E_IP_VERSION        VerEnum = (TracePrintGenerated.NET_E_IP_VERSION)Version.ValueInt;

            if ( VerEnum == TracePrintGenerated.NET_E_IP_VERSION.VERSION_6 )
            {
                Node.Contents.AppendFormat(Printer, "[{0}]:{1}", Ip, Port);
                return;
            }
            Node.Contents.AppendFormat(Printer, "{0}:{1}", Ip, Port);
        }

        public void Registrar(TracePrintRegistrar R)
        {
            R.RegisterTypeFormater("NET_S_IP_ADDR", new FormaterTypeDelegate(FormatIpAddr));
            R.RegisterTypeFormater("NET_S_TCPUDP_ADDR", new FormaterTypeDelegate(FormatTcpUdpAddr));
        }


    }
}

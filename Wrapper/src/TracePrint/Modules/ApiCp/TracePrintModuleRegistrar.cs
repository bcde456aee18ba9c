/*
 * Formats call-processing types. FormatCallAddress, bound to both IE_S_CALL_ADDRESS and
 * CP_S_CALL_ADDRESS, prints a call address according to its scheme: a phone number with its type
 * and bit-packed numbering flags, a URI, or the scheme's enum name. FormatProgressInfo, bound to
 * IE_S_PORT_PROGRESS_INFO, writes one sub-node per group of progress settings. It condenses a
 * fixed table of 38 congestion tones into its most common value plus a list of the entries that
 * differ.
 */
using System;
using System.Linq;

using CommonUtils.DefsGen;

namespace Wrapper.TracePrint.Modules.ApiCp
{
    class TracePrintModuleRegistrar : ITracePrintRegistrar
    {
        public static void FormatCallAddress
            (TraceRecordPrinter Printer, TraceRecordElementBaseType Type, TraceRecordPrintNode Node, TracePrintFormatInfo Fmt)
        {
            TraceRecordElementBaseType  Attr = Type.GetMember("Attr[-1]",true);
            TraceRecordElementString    Info = Type.GetMember("Info[-1]",true) as TraceRecordElementString;
            TraceRecordElementOrdinal   Scheme = Attr.GetMember("Scheme[-1]",true) as TraceRecordElementOrdinal;
            // If any part is missing, formatting stops after a fixed error text instead of writing
            // a partial address.
            if (  Attr == null || Info == null || Scheme == null )
            {
                Node.Contents.Append("Error by printing CALL_ADDRESS");
                return;
            }

            // Scheme 0 is a phone number and 1 is a URI; other values print only the scheme name.
            if ( Scheme.ValueInt == 0 )
            {
                TraceRecordElementOrdinal TAttr  = Attr.GetMember("Type[-1]",true) as TraceRecordElementOrdinal;
                TraceRecordElementOrdinal NAttr = Attr.GetMember("Flags[-1]", true) as TraceRecordElementOrdinal;
                if ( TAttr == null || NAttr == null )
                {
                    Node.Contents.Append("Error by printing CALL_ADDRESS");
                    return;
                }
                // Flags packs three four-bit fields: bits 0-3 hold the numbering plan, bits 4-7
                // the screening indicator and bits 8-11 the presentation indicator. Example: Flags
                // 0x213 gives plan 3, screening 1 and presentation 2, each printed through its
                // enum.
                Node.Contents.Append(string.Format("PHONE_NUMBER[{0}:{1}] [NumPl:{2} Scr:{3} Pres:{4}]",
                            Printer.FormatEnum(TAttr.ValueInt, TracePrintGenerated.KerDefinesGeneratedTypes.CP_E_NUMBER_TYPE),
                            Info, Printer.FormatEnum(NAttr.ValueInt & 15, TracePrintGenerated.KerDefinesGeneratedTypes.CP_E_NUMBERING_PLAN),
                                Printer.FormatEnum((NAttr.ValueInt >> 4) & 15, TracePrintGenerated.KerDefinesGeneratedTypes.CP_E_SCREENING_IND), Printer.FormatEnum(((NAttr.ValueInt >> 8) & 15), TracePrintGenerated.KerDefinesGeneratedTypes.CP_E_PRESENTATION_IND)
                            ));
            }
            else
            if ( Scheme.ValueInt == 1 )
            {
                Node.Contents.Append( string.Format( "URI[{0}]", Info ));
            }
            else
            {
                Node.Contents.Append( Printer.FormatEnum(Scheme.ValueInt, TracePrintGenerated.KerDefinesGeneratedTypes.CP_E_SCHEME));
            }

        }

        public static void FormatProgressInfo
            (TraceRecordPrinter Printer, TraceRecordElementBaseType Type, TraceRecordPrintNode Node, TracePrintFormatInfo Fmt)
        {
            TraceRecordPrintNode          SubNode;
            TraceRecordElementOrdinal     Flags = Type.GetMember("Flags[-1]",true) as TraceRecordElementOrdinal;
            TraceRecordElementOrdinal     GTone0 = Type.GetMember("Generate[0]",true) as TraceRecordElementOrdinal;
            TraceRecordElementOrdinal     GTone1 = Type.GetMember("Generate[1]",true) as TraceRecordElementOrdinal;
            TraceRecordElementOrdinal     GTone2 = Type.GetMember("Generate[2]",true) as TraceRecordElementOrdinal;
            TraceRecordElementOrdinal     Dialtone = Type.GetMember("DialTone[-1]",true) as TraceRecordElementOrdinal;
            TraceRecordElementBase        LangId      = Type.GetMember("LanguageId[-1]",true);
            TraceRecordElementBase        CausePB = Type.GetMember("PCBeforeAlerting[-1]", true);
            TraceRecordElementBase        CauseAl = Type.GetMember("PCWhenAlerting[-1]", true);
            int                           I, J;
            // Congestion ends up as the most frequent tone. Tones and ToneCur hold each distinct
            // tone and its count in first-seen order. TonesC keeps the tone per table index for
            // the exception list.
            int                           Congestion = 0, MaxRep = 0;
            int[]                         Tones     = new int[38], 
                                          TonesC    = new int[38],
                                          ToneCur   = new int[38];
            int                           NumTones = 0;
            // All eight members must exist; otherwise only the error text is written and no
            // sub-nodes are added.
            if ( Flags == null || GTone0 == null || GTone1 == null || GTone2 == null || Dialtone == null
                || CausePB == null || CauseAl == null || LangId == null )
            {
                Node.Contents.Append("Error by printing CALL_ADDRESS");
                return;
            }
            for (I = 0; I < 38; ++I)
            {
                TraceRecordElementOrdinal   Ct = Type.GetMember("CongestionTones[" + I.ToString() + "]", true) as TraceRecordElementOrdinal;
                if (Ct != null)
                {
                    Congestion = Ct.ValueInt;
                    TonesC[I] = Congestion;
                    // Searches the distinct tones seen so far, one by one. When J reaches NumTones
                    // the tone is new.
                    for (J = 0; J < NumTones; ++J)
                    {
                        if ( Tones[J] == Congestion )
                        {
                            break;
                        }
                    }
                    if ( J == NumTones)
                    {
                        Tones[NumTones]    = Congestion;
                        ToneCur[NumTones++] = 1;
                    }
                    else
                    {
                        ++ToneCur[J]; 
                    }
                }
            }
            MaxRep = 0;
            // Picks the tone with the highest count; the strict comparison keeps the earliest-seen
            // tone on a tie. Example: tones 5, 5, 7 give counts 2 and 1, so Congestion is 5. If no
            // tone member was read, Congestion stays 0.
            for (I = 0; I < NumTones; ++I)
            {
                if (ToneCur[I] > MaxRep)
                {
                    Congestion = Tones[I];
                    MaxRep = ToneCur[I];
                }
            }

            SubNode = Node.AddNode();
            SubNode.Contents.Append(string.Format("Generate dial:{0},Generate alert:{1},Generate congestion:{2}",
                   GTone0, GTone1, GTone2));

            SubNode = Node.AddNode();
            // Flag bits 8, 16 and 32 are request dial, alert and congestion; bits 1, 2 and 4 in
            // the next line are reset alert, connect and disconnect. Example: Flags 0x0A prints
            // Request dial YES and Reset connect YES.
            SubNode.Contents.Append(string.Format("Request dial:{0},Request alert:{1},Request congestion:{2}",
                    ((Flags.ValueInt & 8) != 0 ? "YES" : "NO"),
                    ((Flags.ValueInt & 16) != 0 ? "YES" : "NO"),
                    ((Flags.ValueInt & 32) != 0 ? "YES" : "NO")));

            SubNode = Node.AddNode();
            SubNode.Contents.Append(string.Format("Reset alert:{0},Reset connect:{1},Reset disconnect:{2}",
                   ((Flags.ValueInt & 1) != 0 ? "YES" : "NO"),
                   ((Flags.ValueInt & 2) != 0 ? "YES" : "NO"),
                   ((Flags.ValueInt & 4) != 0 ? "YES" : "NO")));

            SubNode = Node.AddNode();
            SubNode.Contents.Append("DialTone:");
            SubNode.Contents.Append(Dialtone);

            SubNode = Node.AddNode();
            SubNode.Contents.Append("AlertTones(");
            // Each entry that is present is labeled with the CP_E_ALERT_TYPE value of its index.
            // The comma depends on the index, so it comes before every entry after index 0 even
            // when entry 0 was absent.
            for (I = 0; I < 3; ++I)
            {
                TraceRecordElementOrdinal   At = Type.GetMember("AlertTones[" + I.ToString() + "]", true) as TraceRecordElementOrdinal;
                if (At != null)
                {
                    if (I != 0)
                    {
                        SubNode.Contents.Append(",");
                    }
                    SubNode.Contents.Append((TracePrintGenerated.CP_E_ALERT_TYPE)I);
                    SubNode.Contents.Append(":");
                    SubNode.Contents.Append(At);
                }
            }
            SubNode.Contents.Append(")");

            SubNode = Node.AddNode();
            SubNode.Contents.Append("CongestionTone:");
            SubNode.Contents.Append(Congestion);

            // The exception list appears only when more than one distinct tone was read. It names
            // each index whose tone differs from the common one as "index:tone", so tones 5, 5, 7
            // at indexes 0-2 give "2:7". Indexes with no readable member hold 0 in TonesC and are
            // listed too when the common tone is not 0.
            if ( NumTones > 1 )
            {
                bool        RemoveComma = false;
                SubNode = Node.AddNode();
                SubNode.Contents.Append("Congestion exceptions(");
                for (I = 0; I < 38; ++I)
                {
                    if (TonesC[I] != Congestion)
                    {
                        if (RemoveComma)
                        {
                            SubNode.Contents.Append(",");
                        }
                        RemoveComma = true;
                        SubNode.Contents.Append(I);
                        SubNode.Contents.Append(":");
                        SubNode.Contents.Append(TonesC[I]);
                    }
                }
                SubNode.Contents.Append(")");
            }
            SubNode = Node.AddNode();
            SubNode.Contents.Append( string.Format("Lang:{0},ProgressCauseBeforeAlerting:{1},ProgressCauseWhenAlerting:{2}",
               LangId, CausePB, CauseAl));
        }

        public void Registrar(TracePrintRegistrar R)
        {
            R.RegisterTypeFormater("IE_S_CALL_ADDRESS", new FormaterTypeDelegate(FormatCallAddress));
            R.RegisterTypeFormater("CP_S_CALL_ADDRESS", new FormaterTypeDelegate(FormatCallAddress));
            R.RegisterTypeFormater("IE_S_PORT_PROGRESS_INFO", new FormaterTypeDelegate(FormatProgressInfo));
        }
    }


}

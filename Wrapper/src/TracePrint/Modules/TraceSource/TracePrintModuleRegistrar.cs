/*
 * Example formatters that write fixed text for a trace message, an IE and a struct type, plus type
 * formatters that print arrays and nested members. Registrar binds three of them to their trace
 * id, IE name and type name.
 */
namespace Wrapper.TracePrint.Modules.TraceSource
{
  using System;
  using System.Linq;

  public class TracePrintModuleRegistrar : ITracePrintRegistrar
  {

    private static void FormatMyMessage(TraceRecordPrinter Printer, TraceRecordParser Parser, TraceRecordPrintNode Node)
    {
      Node.Head.Append("To je muj print");
    }

    public static void FormatMyIE(TraceRecordPrinter Printer, TraceRecordElementIE IE, TraceRecordPrintNode Node)
    {
      // The default IE output goes into this subnode, so it prints between the opening node and
      // the closing node added after it. The record's top node is also tagged with an attribute.
      TraceRecordPrintNode subnode = Node.AddNode("To je muj print zacetek");
      IE.Parser.Record.TopNode.AddAtribute("My IE Present");
      Printer.InvokeDefaultIEFormater(IE, subnode); 
      Node.AddNode("To je muj print konec");
    }

    public static void FormatMyType(TraceRecordPrinter Printer, TraceRecordElementBaseType Type, TraceRecordPrintNode Node, TracePrintFormatInfo Fmt)
    {
      Node.Contents.Append("Muj typ");      
    }

    public static void FormatTestTypedef(TraceRecordPrinter Printer, TraceRecordElementBaseType Type, TraceRecordPrintNode Node, TracePrintFormatInfo Fmt)
    {
      // These calls only run SearchMemberPath over plain, indexed and nested paths. The printed
      // text comes entirely from the default struct formatter below.
      Type.SearchMemberPath("CR1");
      Type.SearchMemberPath("CR1[-1]");
      Type.SearchMemberPath("CR1[-1][-1]");
      Type.SearchMemberPath("CR1[-1][1]");
      Type.SearchMemberPath("CR1[1][-1][1][-1]");
      Type.SearchMemberPath("CR1[1][-1][1][-1][-1]");
      Type.SearchMemberPath("CR1[1][0].SM1[-1]");
            
      TraceRecordPrinter.FormaterTypeStruct(Printer, Type, Node, Fmt);
    }

    public static  void FormatT1A(TraceRecordPrinter Printer, TraceRecordElementBaseType Type, TraceRecordPrintNode Node, TracePrintFormatInfo Fmt)
    {
      TraceRecordElementBaseType ArrayItem =  Type.GetMember("[0]", true);

      // Collects the values of consecutive siblings that share item [0]'s name, from that item
      // onward, and prints them as two-digit hex separated by colons: 1, 171, 12 give 01:AB:0C.
      // Nothing is appended when the item has no array index.
      int[] Array = ArrayItem.GetMyArrayInt();
      if (Array != null)
      {
        bool first = true;
        foreach (int i in Array)
        {
          if (!first)
          {
            Node.Contents.Append(':');
          }
          first = false;
          Node.Contents.AppendFormat("{0:X02}", i);
        }
      }
    }


    public static void FormatT2A(TraceRecordPrinter Printer, TraceRecordElementBaseType Type, TraceRecordPrintNode Node, TracePrintFormatInfo Fmt)
    {
      Node.AppendContentsComma();
      Node.Contents.Append("T2A");
      // Takes the parent of each indexed member and formats both with the printer as format
      // provider.
      TraceRecordElementBaseType Item1 = (Type.GetMember("[0]", true)).ElementParent as TraceRecordElementBaseType;
      TraceRecordElementBaseType Item2 = (Type.GetMember("[1]", true)).ElementParent as TraceRecordElementBaseType;
      
      Node.Contents.AppendFormat(Printer, "prvni:{0} Druhej {1}", Item1, Item2);
    }

    public void Registrar(TracePrintRegistrar R)
    {
      R.RegisterTraceIdFormater("TRACE_SOURCE_NON_IE_MESS", FormatMyMessage);
      R.RegisterIEFormater("MUJ_DRUHEJ_IE", FormatMyIE);
      R.RegisterTypeFormater("IE_3_IN2_STRUCT", FormatMyType);
    }
  }
}

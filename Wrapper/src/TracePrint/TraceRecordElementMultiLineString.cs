using System;
using System.Text;

namespace Wrapper.TracePrint
{
  /// <summary>
  /// NUL-terminated text up to the end of the (sub)stream; '\n' separates the lines.
  /// </summary>
  public class TraceRecordElementMultiLineString : TraceRecordElementBase
  {
    public string[] Lines;

    public TraceRecordElementMultiLineString(ITraceRecordElementOwner Owner)
      : base(Owner)
    {
    }

    internal static string[] SplitText(byte[] Data)
    {
      // The text ends at the first NUL, or at the end of the array when there is none. Dropping
      // '\r' makes CRLF and LF split alike. Empty data gives one empty line.
      int Len = Array.IndexOf(Data, (byte)0);
      string Text = Encoding.Default.GetString(Data, 0, Len < 0 ? Data.Length : Len);
      return Text.Replace("\r", string.Empty).Split('\n');
    }

    protected override void ParseContents()
    {
      // -1 reads everything left in the current (sub)stream.
      Lines = SplitText(Parser.ReadByteArray(-1));
    }
  }
}

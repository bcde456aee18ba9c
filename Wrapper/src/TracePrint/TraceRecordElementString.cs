using System;

namespace Wrapper.TracePrint
{
  /// <summary>
  /// Fixed-size char array: text up to the first NUL, first line in Value, the others in AdditionalLines.
  /// </summary>
  public class TraceRecordElementString : TraceRecordElementBaseType
  {
    public string Value;
    public string[] AdditionalLines;
    int Len;

    public TraceRecordElementString(ITraceRecordElementOwner Owner, BaseTypeDescriptor D, string Name, int a_Len)
      : base(Owner, D, Name)
    {
      Len = a_Len;
    }

    protected override void ParseTypeContents()
    {
      // SplitText always returns at least one line, so Lines[0] exists. AdditionalLines can be
      // empty but is never null.
      string[] Lines = TraceRecordElementMultiLineString.SplitText(Parser.ReadByteArray(Len));
      Value = Lines[0];
      AdditionalLines = new string[Lines.Length - 1];
      Array.Copy(Lines, 1, AdditionalLines, 0, AdditionalLines.Length);
    }

    public override string ToString()
    {
      return Value;
    }
  }
}

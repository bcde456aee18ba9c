/*
 * Char element read as one byte, compared and hashed only by its character.
 */
using CommonUtils.DefsGen;
using TracePrintGenerated;


namespace Wrapper.TracePrint
{
  class TraceRecordElementChar : TraceRecordElementConvertible
  {
    public char Value;

    public TraceRecordElementChar(ITraceRecordElementOwner Owner, BaseTypeDescriptor D, string Name)
      : base(Owner, D, Name)
    {
    }

    public override int GetHashCode()
    {
      return (int)Value;
    }

    public override bool Equals(object obj)
    {
      if (obj == null)
      {
        return false;
      }

      TraceRecordElementChar e = obj as TraceRecordElementChar;
      if (e == null)
      {
        return false;
      }

      return Value == e.Value;
    }

    protected override void ParseTypeContents()
    {
      byte v = Parser.ReadByte();
      // Each byte maps to the character with the same code, so 0x41 becomes A. ConvertibleValue is
      // set so that ToString and conversions use the character.
      Value = (char)v;
      ConvertibleValue = Value;
    }
  }
}

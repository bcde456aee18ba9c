/*
 * Holds a fixed number of raw bytes read from the record and prints them as hyphen-separated hex
 * pairs, so the bytes 0x01 0xAB print as "01-AB".
 */
using System;

namespace Wrapper.TracePrint
{
  /// <summary>
  /// Fixed-size byte array, printed as a dump.
  /// </summary>
  public class TraceRecordElementDump : TraceRecordElementBaseType
  {
    byte[] m_Data;
    int Len;

    public TraceRecordElementDump(ITraceRecordElementOwner Owner, BaseTypeDescriptor D, string Name, int a_Len)
      : base(Owner, D, Name)
    {
      Len = a_Len;
    }

    public override byte[] DumpData { get { return m_Data; } }

    protected override void ParseTypeContents()
    {
      // Reads exactly Len bytes, the count fixed at construction; DumpData returns this same
      // array.
      m_Data = Parser.ReadByteArray(Len);
    }

    public override string ToString()
    {
      return BitConverter.ToString(m_Data);
    }
  }
}

/*
 * Maps a text field of a binary record onto one UTF-8 string row column. Reading stops at the
 * first zero byte, writing goes through SerializeString bounded by the column's Size, and the text
 * form passes through StringEncode and StringDecode.
 */
using System.IO;
using System.Data;
using System.Collections.Generic;
using System.Text;

namespace Wrapper
{
    public class DbTypeChar : DbBasicType
    {
        public DbTypeChar(DbDataTable table, DbColumn column) : base(column)
        {
            m_StartIndex = table.Columns.Count;
            m_EndIndex = m_StartIndex + 1;
            table.Columns.Add(new DbDataColumn(this, typeof(string)));
            Init(table);
        }

        public override void Deserialize(BinaryReader reader, DataRow row, int offset, bool map)
        {
            if (!map)
                reader.BaseStream.Position = m_DbColumn.Offset + offset;
            List<byte> list = new List<byte>();
            // The read is bounded by the zero terminator, not by Size. If no zero byte comes
            // before end of stream, ReadByte throws EndOfStreamException.
            while (true)
            {
                byte b = reader.ReadByte();
                if (b == 0) break;
                list.Add(b);
            }
            row[m_StartIndex] = Encoding.UTF8.GetString(list.ToArray());
        }
        public override void Serialize(BinaryWriter writer, DataRow row, int offset, bool map)
        {
            if (!map)
                writer.BaseStream.Position = m_DbColumn.Offset + offset;
            SerializeString(writer, row[m_StartIndex], m_DbColumn.Size);
        }
        public override bool Parse(DataRow row, string s)
        {
            row[m_StartIndex] = StringDecode(s);
            // Any decoded string is accepted, so Parse reports success unconditionally.
            return true;
        }
        public override string ToString(DataRow row)
        {
            // A DBNull value prints as an empty string, because DBNull.ToString returns one.
            return StringEncode(row[m_StartIndex].ToString());
        }
        public override void SetDefault(DataRow row)
        {
            row[m_StartIndex] = m_DbColumn.DefaultString;
        }

    }
}

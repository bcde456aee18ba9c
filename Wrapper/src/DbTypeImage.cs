using System;
using System.IO;
using System.Data;

namespace Wrapper
{
    /// <summary>
    /// Variable-length binary value: the record holds a 4-byte offset (0 = NULL) of
    /// the 4-byte length and the bytes stored behind the fixed part of the record.
    /// </summary>
    public class DbTypeImage : DbBasicType
    {
        public DbTypeImage(DbDataTable table, DbColumn column) : base(column)
        {
            m_StartIndex = table.Columns.Count;
            m_EndIndex = m_StartIndex + 1;
            table.Columns.Add(new DbDataColumn(this, typeof(byte[])));
            Init(table);
        }

        public override void Deserialize(BinaryReader reader, DataRow row, int offset, bool map)
        {
            // When SeekVariable reports no value, the row gets an empty array rather than DBNull.
            if (!SeekVariable(reader, offset, map))
            {
                SetDefault(row);
                return;
            }
            // A length prefix comes first. ReadBytes returns fewer than len bytes if the stream
            // ends early.
            int len = reader.ReadInt32();
            row[m_StartIndex] = reader.ReadBytes(len);
        }
        public override void Serialize(BinaryWriter writer, DataRow row, int offset, bool map)
        {
            // Null or DBNull is written as length 0, so it reads back as an empty array, not NULL.
            byte[] data = row[m_StartIndex] as byte[] ?? new byte[0];
            SeekVariable(writer, offset, map);
            writer.Write(data.Length);
            writer.Write(data);
        }
        public override bool Parse(DataRow row, string s)
        {
            try
            {
                // Unlike DbTypeBArray, the Base64 text is not passed through StringDecode, and
                // ToString does not apply StringEncode.
                row[m_StartIndex] = Convert.FromBase64String(s);
            }
            catch
            {
                return false;
            }
            return true;
        }
        public override string ToString(DataRow row)
        {
            byte[] data = row[m_StartIndex] as byte[];
            return data == null ? "" : Convert.ToBase64String(data);
        }
        public override void SetDefault(DataRow row)
        {
            row[m_StartIndex] = new byte[0];
        }
    }
}

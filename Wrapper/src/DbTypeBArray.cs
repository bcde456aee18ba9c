/*
 * Maps a fixed-size binary field of a record onto one byte[] column of a DataTable row, and moves
 * it between a binary stream, the row and a Base64 text form. The constructor appends the column
 * and records its index, and every other method finds the value through that index. Unless map is
 * set, reads and writes first seek to the column's offset plus the record offset. Writes emit
 * exactly Size bytes in both branches.
 */
using System.IO;
using System.Data;
using System;

namespace Wrapper
{
    public class DbTypeBArray : DbBasicType
    {
        public DbTypeBArray(DbDataTable table, DbColumn column) : base(column)
        {
            // The new column lands at the current column count, so this type owns the single-index
            // range from Count to Count+1.
            m_StartIndex = table.Columns.Count;
            m_EndIndex = m_StartIndex + 1;
            table.Columns.Add(new DbDataColumn(this, typeof(byte[])));
            Init(table);
        }

        public override void Deserialize(BinaryReader reader, DataRow row, int offset, bool map)
        {
            if (!map)
                reader.BaseStream.Position = m_DbColumn.Offset + offset;
            // ReadBytes returns fewer than Size bytes at end of stream, so the stored array can be
            // shorter than the field.
            row[m_StartIndex] = reader.ReadBytes(m_DbColumn.Size);
        }
        public override void Serialize(BinaryWriter writer, DataRow row, int offset, bool map)
        {
            if (!map)
                writer.BaseStream.Position = m_DbColumn.Offset + offset;
            if (row[m_StartIndex] != null && row[m_StartIndex].GetType() != typeof(System.DBNull))
            {
                byte[] bf = new byte[m_DbColumn.Size];
                byte[] tmp = (byte[])row[m_StartIndex];
                int len = 0;
                // Copy only the overlap. With Size 8, a 5-byte value gives its 5 bytes plus three
                // zero bytes, and a 10-byte value keeps only its first 8.
                if (bf.Length > tmp.Length)
                    len = tmp.Length;
                else
                    len = bf.Length;
                for (int i = 0; i < len; i++)
                    bf[i] = tmp[i];
                writer.Write(bf);
            }
            else
            {
                // A null or DBNull value still writes Size zero bytes, so the record keeps its
                // fixed layout.
                byte[] bf = new byte[m_DbColumn.Size];
                writer.Write(bf);
            }
        }
        public override bool Parse(DataRow row, string s)
        {
            try
            {
                byte[] tmp = Convert.FromBase64String(StringDecode(s));
                row[m_StartIndex] = tmp;
            }
            catch
            {
                // Any decode or Base64 format failure returns false and leaves the row unchanged.
                return false;
            }
            return true;
        }
        public override string ToString(DataRow row)
        {
            byte[] val = row[m_StartIndex] as byte[];
            // A null or non-byte[] value prints as Size zero bytes.
            if (val == null)
                val = new byte[m_DbColumn.Size];
            return StringEncode(Convert.ToBase64String(val));
        }
        public override void SetDefault(DataRow row)
        {
            row[m_StartIndex] = new byte[m_DbColumn.Size];
        }

    }
}

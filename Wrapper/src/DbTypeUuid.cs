/*
 * Maps a 16-byte field of a binary record onto one Guid row column, converting through Guid's
 * byte-array form and its string form. The constructor reports any other Size through DbExc.Throw.
 * Reads that cannot form a Guid store new Guid(). Writes emit Size bytes, taken either from the
 * Guid or as zeros.
 */
using System.IO;
using System.Data;
using System;

namespace Wrapper
{
    public class DbTypeUuid : DbBasicType
    {
        public DbTypeUuid(DbDataTable table, DbColumn column) : base(column)
        {
            if (column.Size != 16)
            {
                DbExc.Throw("Uuid column {0}[{1}] invalid size ({2})", table.TableName, column.Name, column.Size);
            }
            m_StartIndex = table.Columns.Count;
            m_EndIndex = m_StartIndex + 1;
            table.Columns.Add(new DbDataColumn(this, typeof(Guid)));
            Init(table);
        }

        public override void Deserialize(BinaryReader reader, DataRow row, int offset, bool map)
        {
            if (!map)
                reader.BaseStream.Position = m_DbColumn.Offset + offset;
            try
            {
                // The Guid(byte[]) constructor needs exactly 16 bytes. A short read at end of
                // stream therefore lands in the catch and stores new Guid().
                row[m_StartIndex] = new Guid(reader.ReadBytes(m_DbColumn.Size));
            }
            catch
            {
                row[m_StartIndex] = new Guid();
            }
        }
        public override void Serialize(BinaryWriter writer, DataRow row, int offset, bool map)
        {
            if (!map)
                writer.BaseStream.Position = m_DbColumn.Offset + offset;
            if (row[m_StartIndex] != null && row[m_StartIndex].GetType() != typeof(System.DBNull))
            {
                byte[] bf = new byte[m_DbColumn.Size];
                // ToByteArray uses the same byte order that Deserialize's Guid(byte[]) constructor
                // reads, so stored values round-trip. Only the overlap with Size is copied, and
                // the rest is zero-filled.
                byte[] tmp = ((Guid)row[m_StartIndex]).ToByteArray();
                int len = 0;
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
                // A null or DBNull value writes Size zero bytes, which keeps the record layout
                // fixed.
                byte[] bf = new byte[m_DbColumn.Size];
                writer.Write(bf);
            }
        }
        public override bool Parse(DataRow row, string s)
        {
            try
            {
                // Any string form the Guid constructor accepts is allowed, and a malformed one
                // returns false with the row unchanged.
                Guid guid = new Guid(StringDecode(s));
                row[m_StartIndex] = guid;
            }
            catch
            {
                return false;
            }
            return true;
        }
        public override string ToString(DataRow row)
        {
            // Guid.ToString gives the hyphenated 32-digit form, which Parse accepts back.
            return StringEncode(row[m_StartIndex].ToString());
        }
        public override void SetDefault(DataRow row)
        {
            // With AutoFill each new row gets a fresh random Guid, and otherwise it gets new
            // Guid().
            if (m_DbColumn.AutoFill)
                row[m_StartIndex] = Guid.NewGuid();
            else
                row[m_StartIndex] = new Guid();
        }

    }
}

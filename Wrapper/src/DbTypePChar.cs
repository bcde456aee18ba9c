using System.IO;
using System.Data;

namespace Wrapper
{
    /// <summary>
    /// Variable-length string: the record holds a 4-byte offset (0 = NULL) of the
    /// NUL-terminated UTF-8 text stored behind the fixed part of the record.
    /// </summary>
    public class DbTypePChar : DbTypeChar
    {
        public DbTypePChar(DbDataTable table, DbColumn column) : base(table, column)
        {
        }

        public override void Deserialize(BinaryReader reader, DataRow row, int offset, bool map)
        {
            if (!SeekVariable(reader, offset, map))
            {
                SetDefault(row);
                return;
            }
            // After the seek the stream sits on the text. Map mode makes the base read continue
            // there instead of jumping back to the fixed column offset.
            base.Deserialize(reader, row, offset, true);
        }
        public override void Serialize(BinaryWriter writer, DataRow row, int offset, bool map)
        {
            SeekVariable(writer, offset, map);
            SerializeString(writer, row[m_StartIndex], 0);
        }
        public override void SetDefault(DataRow row)
        {
            // NULL reads back as the column's default string, or "" when that is null.
            row[m_StartIndex] = m_DbColumn.DefaultString ?? "";
        }
    }
}

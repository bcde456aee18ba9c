/*
 * Maps a boolean DataTable column to a fixed-width field of m_DbColumn.Size bytes and to the
 * one-letter text forms T and F.
 */
using System.IO;
using System.Data;

namespace Wrapper
{
    // this class is visible in wrapper-async
    // no calls of external-underscore-functions allowed

	//////////////////////////////////////

	public class DbTypeBool : DbBasicType
	{
		public DbTypeBool(DbDataTable table, DbColumn column)
			: base(column)
		{
			m_StartIndex = table.Columns.Count;
			m_EndIndex   = m_StartIndex + 1;
			table.Columns.Add(new DbDataColumn(this, typeof(bool)));
			Init(table);
		}

		public override void Deserialize(BinaryReader reader, DataRow row, int offset, bool map)
		{
			if (map == false)
			{
				reader.BaseStream.Position = m_DbColumn.Offset + offset;
			}
			bool val = false;
			for (int i = 0; i < m_DbColumn.Size; i++)
			{
				// A nonzero byte anywhere in the field makes the value true.
				val = (reader.ReadByte()!=0) || val;
			}
			row[m_StartIndex] = val;
		}

		public override void Serialize(BinaryWriter writer, DataRow row, int offset, bool map)
		{
			if (map == false)
			{
				writer.BaseStream.Position = m_DbColumn.Offset + offset;
			}
			bool val = (bool)row[m_StartIndex];
			for (int i = 0; i < m_DbColumn.Size; i++)
			{
				// Only the first byte carries the flag (1 or 0); the remaining bytes are
				// zero-filled so the whole field is written.
				if (i == 0)
				{
					if (val)
					{
						writer.Write((byte)1);
					}
					else
					{
						writer.Write((byte)0);
					}
				}
				else
				{
					writer.Write((byte)0);
				}
			}
		}

		public override bool Parse(DataRow row, string s)
		{
			// Accepts exactly one character, t or f in either case; anything else leaves the cell
			// unchanged and returns false.
			if (s.Length!=1) return false;
			if (s[0]=='t' || s[0]=='T')
			{
				row[m_StartIndex] = true;
				return true;
			}
			if (s[0]=='f' || s[0]=='F')
			{
				row[m_StartIndex] = false;
				return true;
			}
			return false;
		}
		public override string ToString(DataRow row)
		{
			if ((bool)row[m_StartIndex])
			{
				return "T";
			}
			else
			{
				return "F";
			}
		}
		public override void SetDefault(DataRow row)
		{
			// Any nonzero DefaultInt gives true.
			row[m_StartIndex] = !(m_DbColumn.DefaultInt==0);
		}
	} // DbTypeBool
}

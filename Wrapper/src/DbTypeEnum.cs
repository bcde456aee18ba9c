/*
 * Shows an integer enum field as an item name from the scheme's enum, which the constructor looks
 * up by column.FormatParam, and writes names back as their integer values. Fields of 1, 2 or 4
 * bytes are read as signed integers; values with no matching item read as "__invalid".
 */
using System;

using System.IO;
using System.Data;

namespace Wrapper
{
    // this class is visible in wrapper-async
    // no calls of external-underscore-functions allowed

	//////////////////////////////////////

	public class DbTypeEnum : DbBasicType
	{
		public DbEnum m_Enum;

		public DbTypeEnum(DbDataTable table, DbColumn column)
			: base(column)
		{
            // get enum reference
            if (!table.m_DbScheme.EnumsIds.TryGetValue((uint)column.FormatParam, out m_Enum))
            {
                DbExc.Throw("Enum '{0}' not found. Table {1}.", column.FormatParam, table.TableName);
            }

			m_StartIndex = table.Columns.Count;
			m_EndIndex   = m_StartIndex + 1;
			table.Columns.Add(new DbDataColumn(this, typeof(string)));
			Init(table);
		}

		public override void Deserialize(BinaryReader reader, DataRow row, int offset, bool map)
		{
			int i = 0;
			if (map == false)
			{
				reader.BaseStream.Position = m_DbColumn.Offset + offset;
			}

			// A size outside 1, 2 and 4 leaves i at 0; Create sends 8-byte enum columns to
			// DbTypeDecimal instead.
			switch (m_DbColumn.Size)
			{
			case 1:
				i = (int)(reader.ReadSByte());
				break;
			case 2:
                i = (int)(reader.ReadInt16());
				break;
			case 4:
				i = (int)(reader.ReadInt32());
				break;
			}

            DbEnumItem x;
            if (m_Enum.ItemsValues.TryGetValue(i, out x))
            {
                row[m_StartIndex] = x.Name;
            }
			else
			{
				row[m_StartIndex] = "__invalid";
			}
		}
		public override void Serialize(BinaryWriter writer, DataRow row, int offset, bool map)
		{
			int i;
            DbEnumItem x;
			if (row[m_StartIndex].GetType() != typeof(DBNull)
                    && row[m_StartIndex] != null
                    && m_Enum.ItemsNames.TryGetValue((string)row[m_StartIndex], out x))
			{
                i = x.Value;
			}
			else
			{
				// A null or unknown name falls back to the first item, which is also written back
				// into the cell unless that DataTable column is read-only; an empty enum writes 0.
				if (m_Enum.Items.Count>0)
                {
					if (!row.Table.Columns[m_StartIndex].ReadOnly)
					{
						row[m_StartIndex] = m_Enum.Items[0].Name;
					}
					i = m_Enum.Items[0].Value;
				}
				else
				{
					i = 0;
				}
			} //if


            if (map == false)
			{
				writer.BaseStream.Position = m_DbColumn.Offset + offset;
			}
			switch (m_DbColumn.Size)
			{
			case 1:
				writer.Write((sbyte)i);
				break;
			case 2:
				writer.Write((short)i);
				break;
			case 4:
				writer.Write(i);
				break;
			}
		}

		public override bool Parse(DataRow row, string s)
		{
			// Any decoded text is accepted, even one that names no item; Serialize later replaces
			// such a name with the first item.
			row[m_StartIndex] = StringDecode(s);
			return true;
		}
		public override string ToString(DataRow row)
		{
            return StringEncode(row[m_StartIndex].ToString());
		}

		public override void SetDefault(DataRow row)
		{
            DbEnumItem i;
            string result;
			// The default is the item whose value equals DefaultInt, else the first item, else
			// "__invalid".
			if (m_Enum.ItemsValues.TryGetValue(m_DbColumn.DefaultInt, out i))
			{
				result = i.Name;
			}
            else if (m_Enum.Items.Count>0)
            {
				result = m_Enum.Items[0].Name;
			}
            else
            {
				result = "__invalid";
			}
			row[m_StartIndex] = result;
		}
	} // DbTypeEnum
}

/*
 * Stores integer columns of 1, 2, 4 or 8 bytes in a decimal DataTable column, which can hold the
 * full range of both signed and unsigned 64-bit values. Only the Default format is read and
 * written as signed; every other format (Unsigned, Bin, Hex, DateTime and 8-byte Enum) is treated
 * as unsigned. Writing clamps or wraps the decimal into the field's range, and SetDefault can
 * number new rows from the largest existing value.
 */
using System;

using System.IO;
using System.Data;

namespace Wrapper
{
    // this class is visible in wrapper-async
    // no calls of external-underscore-functions allowed

	//////////////////////////////////////

	public class DbTypeDecimal : DbBasicType
	{
		public DbTypeDecimal(DbDataTable table, DbColumn column)
			: base(column)
		{
			m_StartIndex = table.Columns.Count;
			m_EndIndex   = m_StartIndex + 1;
			table.Columns.Add(new DbDataColumn(this, typeof(decimal)));
			Init(table);
		}

		public override void Deserialize(BinaryReader reader, DataRow row, int offset, bool map)
		{
			if (map == false)
			{
				reader.BaseStream.Position = m_DbColumn.Offset + offset;
			}
			
			if (m_DbColumn.Format == EDbExternalColumnFormat.Default)
			{
				// signed numbers
				switch (m_DbColumn.Size)
				{
				case 1:
					row[m_StartIndex] = (decimal)(reader.ReadSByte());
					break;
				case 2:
					row[m_StartIndex] = (decimal)(reader.ReadInt16());
					break;
				case 4:
					row[m_StartIndex] = (decimal)(reader.ReadInt32());
					break;
				case 8:
					row[m_StartIndex] = (decimal)(reader.ReadInt64());
					break;
				}
			}
			else
			{
				// unsigned numbers
				switch (m_DbColumn.Size)
				{
				case 1:
					row[m_StartIndex] = (decimal)(reader.ReadByte());
					break;
				case 2:
					row[m_StartIndex] = (decimal)(reader.ReadUInt16());
					break;
				case 4:
					row[m_StartIndex] = (decimal)(reader.ReadUInt32());
					break;
				case 8:
					row[m_StartIndex] = (decimal)(reader.ReadUInt64());
					break;
				}
			}
		}
		public override void Serialize(BinaryWriter writer, DataRow row, int offset, bool map)
		{
			if (map == false)
			{
				writer.BaseStream.Position = m_DbColumn.Offset + offset;
			}

			decimal value = (decimal)row[m_StartIndex];
			if (m_DbColumn.Format == EDbExternalColumnFormat.Default)
			{
				// signed numbers
				switch (m_DbColumn.Size)
				{
				case 1:
					// Out-of-range values are clamped to the signed limits; the explicit
					// conversion then truncates any fraction toward zero.
					if (value > 127) value = 127;
					if (value < -128) value = -128;
					writer.Write((sbyte)value);
					break;
				case 2:
					if (value > 32767) value = 32767;
					if (value < -32768) value = -32768;
					writer.Write((short)value);
					break;
				case 4:
					if (value > int.MaxValue) value = int.MaxValue;
					if (value < int.MinValue) value = int.MinValue;
					writer.Write((int)value);
					break;
				case 8:
					if (value > long.MaxValue) value = long.MaxValue;
					if (value < long.MinValue) value = long.MinValue;
					writer.Write((long)value);
					break;
				}
			}
			else
			{
				// unsigned numbers
				switch (m_DbColumn.Size)
				{
				case 1:
					// Values above the maximum are clamped. Negative values wrap as two's
					// complement by adding 256, so -1 becomes 255 and -200 becomes 56. Anything
					// below -256 is still negative after the wrap and is written as 128.
					if (value > 255)
					{
						value = 255;
					}
					else if (value < 0)
					{
						value += byte.MaxValue;
						value++;
						if (value < 0) value = sbyte.MaxValue+1;
					}
					writer.Write((byte)value);
					break;
				case 2:
					if (value > 65535)
					{
						value = 65535;
					}
					else if (value < 0)
					{
						// Same wrap for 16 bits: -1 becomes 65535, and values below -65536 become
						// 32768.
						value += ushort.MaxValue;
						value++;
						if (value < 0) value = short.MaxValue+1;
					}
					writer.Write((ushort)value);
					break;
				case 4:
					if (value > uint.MaxValue)
					{
						value = uint.MaxValue;
					}
					else if (value < 0)
					{
						value += uint.MaxValue;
						value++;
						if (value < 0) value = (decimal)int.MaxValue+1;
					}
					writer.Write((uint)value);
					break;
				case 8:
					if (value > ulong.MaxValue)
					{
						value = ulong.MaxValue;
					}
					else if (value < 0)
					{
						value += ulong.MaxValue;
						value++;
						if (value < 0) value = (decimal)long.MaxValue+1;
					}
					writer.Write((ulong)value);
					break;
				}
			}
		}

		public override bool Parse(DataRow row, string s)
		{
			decimal result;
			bool ok;
			// On a failed parse the cell is left unchanged.
			if (ok = decimal.TryParse(s, out result)) 
			{
				row[m_StartIndex] = result;
			}
			return ok;
		}
		public override string ToString(DataRow row)
		{
			return row[m_StartIndex].ToString();
		}

		public override void SetDefault(DataRow row)
		{
            decimal def;
            // Auto-fill takes the larger of AutoFillBase and every non-deleted, non-null value in
            // the table, plus one; with base 0 and existing values 3 and 7, the new row gets 8.
            if (m_DbColumn.AutoFill)
			{
				DataTable table = row.Table;
				def = m_DbColumn.AutoFillBase;
                foreach(DataRow r in table.Rows)
                {
					if (r.RowState == DataRowState.Deleted) continue;
					if (r[m_StartIndex]==null || r[m_StartIndex].GetType()==typeof(DBNull)) continue;
					decimal val = (decimal)r[m_StartIndex];
                    if (val > def) def = val;
				}
				def++;
            }
            else
            {
				def = m_DbColumn.DefaultInt;
            }
            // A negative default in an unsigned format is stored in its wrapped form, so -1 in a
            // 2-byte column becomes 65535.
            if (m_DbColumn.Format!=EDbExternalColumnFormat.Default && def<0)
            {
				switch (m_DbColumn.Size)
				{
				case 1:
					row[m_StartIndex] = (def+1) + byte.MaxValue;
					break;
				case 2:
					row[m_StartIndex] = (def+1) + ushort.MaxValue;
					break;
				case 4:
					row[m_StartIndex] = (def+1) + uint.MaxValue;
					break;
				case 8:
					row[m_StartIndex] = (def+1) + ulong.MaxValue;
					break;
				}
            }
            else
            {
				row[m_StartIndex] = def;
			}
		}
	} // DbTypeDecimal

}

using System;
using System.Linq;

using System.IO;
using System.Data;


namespace Wrapper
{
    // this class is visible in wrapper-async
    // no calls of external-underscore-functions allowed

	//////////////////////////////////////

	public class DbTypeSecured : DbBasicType
	{
		private bool m_IsString;

		/// <summary>
		/// is_string selects string or byte-array payloads for decoding, defaults and the extra
		/// size field.
		/// </summary>
		public DbTypeSecured(DbDataTable table, DbColumn column, bool is_string)
			: base(column)
		{
			m_StartIndex = table.Columns.Count;
			m_EndIndex   = m_StartIndex + 1;
			table.Columns.Add(new DbDataColumn(this, typeof(DbSecuredColumn)));
			m_IsString = is_string;
			Init(table);
		}

		public override void Deserialize(BinaryReader reader, DataRow row, int offset, bool map)
		{
			// IMPORTANT: this function cannot be used with map                       !!!!!
			// IMPORTANT: this function cannot be used in DbRow-synchronize-functions !!!!!
			// (0=>NULL value in Secured column does not have to be detected          !!!!!
			// in the future, we should calculate the separate bitmap for NULLs in rows;
			// then reliable fixed column-deserialize should be possible)

			// in the end, we decided that DbRow.AddRow is only possible on tables msg_log, sys_log

			uint r;
			if (map == false)
			{
				// get position of the value
				reader.BaseStream.Position = m_DbColumn.Offset + offset;
				// The fixed slot holds a 4-byte absolute stream position of the encoded value, and
				// 0 means NULL.
				r = reader.ReadUInt32();
                if (r == 0)
                {
					// 0 => NULL value
					SetDefault(row);
					return;
				}
				// set stream position
				reader.BaseStream.Position = (long)r;
			} //if

			// Unless more than the 13 header bytes remain, there is no payload to decode, so the
			// default is used.
			if (reader.BaseStream.Length - reader.BaseStream.Position <= 13)
			{
				SetDefault(row);
			}
			else
			{
				// there are data in stream
				// we do not check, if the data length is equal to the expected length that follows
				// thanks to it, the system can init missing columns in old records
				// this may be handled in the future

				// try to decode header
				byte[] data = reader.ReadBytes(13);
				int len = DbExternal.SecColumnParseHeader(data);
				// The header yields the payload length. A truncated payload falls back to the
				// default instead of throwing on a short read.
				if (reader.BaseStream.Length - reader.BaseStream.Position < len)
				{
					SetDefault(row);
					return;
				}			

				// decode data
				data = reader.ReadBytes(len);
				// SecColumnGet takes no data and returns what SecColumnParseData just loaded, so
				// keep these two calls together and in this order.
				DbExternal.SecColumnParseData(data);
				row[m_StartIndex] = DbExternal.SecColumnGet(m_IsString);
			} //if
		}

		public override void Serialize(BinaryWriter writer, DataRow row, int offset, bool map)
		{
			// A null or DBNull value is replaced by the default in the row itself, so Serialize
			// also changes the row.
			if (row[m_StartIndex]==null || row[m_StartIndex].GetType()==typeof(DBNull))
			{
				SetDefault(row);
			}
			DbSecuredColumn col = (DbSecuredColumn)row[m_StartIndex];
			// SecColumnEncode takes no argument and encodes the column just passed to
			// SecColumnSet; keep the calls in this order.
			DbExternal.SecColumnSet(col);

			byte[] data = DbExternal.SecColumnEncode();
			// With map, only the encoded bytes are written at the current position, with no
			// pointer slot.
			if (map == true)
			{
				writer.Write(data);
			}
			else
			{
				writer.BaseStream.Position = m_DbColumn.Offset + offset;
				// The pointer is the current stream length because the data is appended at the
				// end, and Deserialize jumps there. Byte-array columns also store the raw value
				// length in the fixed part.
				writer.Write((int)writer.BaseStream.Length);

				// IMPORTANT: | must be here in sync with DbDataTable.DataSetSize !!! |

				if (m_IsString == false)
				{
					// save data-array size
					writer.Write(col.Value == null ? 0 : col.Value.Length);
				}
				// set position at the end of file
				writer.BaseStream.Position = writer.BaseStream.Length;
				writer.Write(data);
			}
		}

		public override bool Parse(DataRow row, string s)
		{
			try
			{
				// StringDecode, then Base64, then DataDecode. A null from DataDecode or any read
				// error returns false with the row unchanged.
				byte[] data = Convert.FromBase64String(DbBasicType.StringDecode(s));
				data = WrapperExternal.DataDecode(data);
				if (data == null) return false;

				MemoryStream ms = new MemoryStream(data);
				BinaryReader reader = new BinaryReader(ms);

				DbSecuredColumn col = new DbSecuredColumn(m_IsString);

				// The field order must mirror ToString: R, UseSharedKey, then Value and Hash, each
				// as an int length and its bytes. A length of 0 or less means null.
				col.R = reader.ReadUInt32();
				col.UseSharedKey = reader.ReadBoolean();
				int len = reader.ReadInt32();
				if (len > 0)
				{
					col.Value = reader.ReadBytes(len);
				}
				else
				{
                    col.Value = null;
				}
				len = reader.ReadInt32();
				if (len > 0)
				{
					col.Hash = reader.ReadBytes(len);
				}
				else
				{
                    col.Hash = null;
				}
				row[m_StartIndex] = col;
			}
			catch
			{
				return false;
			}
			return true;
		}
		public override string ToString(DataRow row)
		{
			MemoryStream ms = new MemoryStream();
			BinaryWriter writer = new BinaryWriter(ms);

			DbSecuredColumn col = (DbSecuredColumn)row[m_StartIndex];
			writer.Write(col.R);
			writer.Write(col.UseSharedKey);
            if (col.Value == null)
            {
				writer.Write((int)0);
            }
            else
            {
				writer.Write(col.Value.Length);
				writer.Write(col.Value);
			}
            if (col.Hash == null)
            {
				writer.Write((int)0);
			}
			else
			{
				writer.Write(col.Hash.Length);
				writer.Write(col.Hash);
			}
			// strtype D0 and D1 has equal ToString methods
			// it is important because of convertions between strtypes in db.subsystem_hvp_param_ctrl

			byte[] data = ms.ToArray();
			// This reverses Parse: DataEncode, then Base64, then StringEncode.
			data = WrapperExternal.DataEncode(data);
			return DbBasicType.StringEncode(Convert.ToBase64String(data));
		}
		public override void SetDefault(DataRow row)
		{
			// The default is an empty string or empty array, never null, so Serialize and ToString
			// can read Value directly.
			DbSecuredColumn def;
			if (m_IsString)
			{
				def = new DbSecuredColumn("");
			}
            else
            {
				def = new DbSecuredColumn(new byte[0]);
			}
			row[m_StartIndex] = def;
		}

	} // DbTypeSecured

}

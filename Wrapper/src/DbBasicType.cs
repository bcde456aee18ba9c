/*
 * Base for per-column codecs that move values between a binary record and the cells of a DataRow,
 * and between cells and an escaped text form. A subclass constructor appends its DataTable column
 * and records its index in m_StartIndex and m_EndIndex. It then calls Init, which adds the codec
 * to table.m_Types. Create chooses the subclass from the column's type, format and size. Serialize
 * and Deserialize either seek to the record offset plus m_DbColumn.Offset or, in map mode, work at
 * the stream's current position, so map callers must walk the columns in stored order.
 */
using System;
using System.Linq;
using System.Text;

using System.IO;
using System.Data;

namespace Wrapper
{
    // this class is visible in wrapper-async
    // no calls of external-underscore-functions allowed

	//////////////////////////////////////

	public class DbBasicType
	{
		/// <summary>
		/// Range of DataTable columns this codec fills; subclasses set the end one past the start,
		/// while the base class leaves the start at -1.
		/// </summary>
		public int m_StartIndex;
		public int m_EndIndex;
		public DbColumn m_DbColumn;

		public bool m_Present = false;
		public bool m_TmpFlag = false;

		public DbBasicType(DbColumn column)
		{
			// This constructor is only for subclasses, which must add their DataTable column and
			// then call Init themselves; the two-argument constructor is the one for a plain
			// DbBasicType.
			if (this.GetType() == typeof(DbBasicType))
			{
				throw new Exception("Do not use DbBasicType(DbColumn) constructor directly." +
													" Use DbBasicType(DbDataTable,DbColumn) instead.");
			}
			if (column == null)
			{
				throw new Exception("DbColumn in DbBasicType cannot be null.");
			}
			m_StartIndex = -1;
			m_DbColumn = column;
		}
		public DbBasicType(DbDataTable table, DbColumn column)
		{
			if (this.GetType() != typeof(DbBasicType))
			{
				throw new Exception("Do not call DbBasicType(DbDataTable,DbColumn) constructor in childs." +
													  " Use Init instead.");
			}
			m_StartIndex = -1;
			m_DbColumn = column;
			Init(table);
		}
		public void Init(DbDataTable table)
		{
			if (m_DbColumn == null)
			{
				throw new Exception("DbColumn in DbBasicType cannot be null.");
			}
			table.m_Types.Add(this);
		}

		/// <summary>
		/// A variable-length value: the record holds its 4-byte offset (0 = NULL), the value stands behind the
		/// fixed part of the record. Places the reader at the value (in a map it is there); false if it is NULL.
		/// </summary>
		protected bool SeekVariable(BinaryReader reader, int offset, bool map)
		{
			if (map)
				return true;
			// The stored 4-byte value is an absolute stream position; the record itself holds only
			// that pointer.
			reader.BaseStream.Position = m_DbColumn.Offset + offset;
			uint r = reader.ReadUInt32();
			if (r != 0)
				reader.BaseStream.Position = r;
			return r != 0;
		}

		/// <summary>
		/// Writes the offset of a variable-length value into the record and places the writer at the end, where the value goes.
		/// </summary>
		protected void SeekVariable(BinaryWriter writer, int offset, bool map)
		{
			if (map)
				return;
			writer.BaseStream.Position = m_DbColumn.Offset + offset;
			// The value is appended, so the current stream length is where it will start; moving
			// to the end lets the caller write it there.
			writer.Write((int)writer.BaseStream.Length);
			writer.BaseStream.Position = writer.BaseStream.Length;
		}

		public virtual void Deserialize(BinaryReader reader, DataRow row, int offset, bool map)
		{
			if (map)
			{
				// Map mode with no typed value skips this column's bytes, but does not move to or
				// past the end of the stream.
				long next = reader.BaseStream.Position + m_DbColumn.Size;
				if (next < reader.BaseStream.Length)
				{
					reader.BaseStream.Position = next;
				}
			}
		}
		public virtual void Serialize(BinaryWriter writer, DataRow row, int offset, bool map)
		{
			if (map)
			{
				long next = writer.BaseStream.Position + m_DbColumn.Size;
				if (next < writer.BaseStream.Length)
				{
					writer.BaseStream.Position = next;
				}
			}
		}

		public virtual bool Parse(DataRow row, string s)
		{
			return false;
		}
		public virtual string ToString(DataRow row)
		{
			return "";
		}
		public virtual void SetDefault(DataRow row)
		{
		}

		public void SerializeString(BinaryWriter writer, object obj, int max_len)
		{
			// max_len counts the terminating zero byte, so one byte is reserved for it; a max_len
			// of 1 leaves room only for the terminator, and 0 becomes -1, which turns off the
			// length limit below.
			max_len--;
			if (max_len==0 || obj==null || obj.GetType()==typeof(DBNull))
			{
				writer.Write((byte)0);
				return;
			}
			string s = (string)obj;
			if (s.Length == 0)
			{
				writer.Write((byte)0);
				return;
			}
			byte[] data8 = Encoding.UTF8.GetBytes(s);
			if (max_len > 0 && max_len < data8.Length)
			{
				char[] ch = new char[1];
				int sum_len = 0;
				// Truncation adds whole characters by their UTF-8 byte count so no multi-byte
				// sequence is cut; with max_len 4 there are 3 data bytes, and "aéb" (1+2+1 bytes)
				// is written as "aé" plus the terminator.
				for (int i = 0; i < s.Length; i++)
				{
					ch[0] = s[i];
					int len = Encoding.UTF8.GetByteCount(ch);
					if (sum_len+len > max_len)
					{
						break;
					}
					sum_len += len;
				} //for
				writer.Write(data8, 0, sum_len);
			}
			else
			{
				writer.Write(data8);
			}
			writer.Write((byte)0);
		}

		public static void AppendSelect(StringBuilder str, object obj)
		{
			// Renders a value as an SQL literal: strings are quoted with embedded single quotes
			// doubled, so it's becomes 'it''s'; other values use ToString, and obj must not be
			// null.
			if (obj.GetType() == typeof(string))
			{
				str.Append("'");
				str.Append(((string)obj).Replace("'", "''"));
				str.Append("'");
				return;
			}
			str.Append(obj.ToString());
		}

		public static string StringEncode(string s)
		{
			int i;
			int len = s.Length;

			for (i = 0; i < len; i++)
			{
				if (s[i] < ' ' || s[i] == ',' || s[i] == '\\') break;
			}
			if (len == i) return s;

			StringBuilder sb = new StringBuilder();
			sb.Append(s.Substring(0, i));
			for (; i < len; i++)
			{
				// Control characters other than CR, LF and tab become a backslash and two decimal
				// digits, so char 1 becomes \01; commas become \c, so the result holds no raw
				// commas.
				if (s[i] < ' ')
				{
					switch (s[i])
					{
					case '\r':
						sb.Append("\\r");
						break;
					case '\n':
						sb.Append("\\n");
						break;
					case '\t':
						sb.Append("\\t");
						break;
					default:
						sb.Append(string.Format("\\{0:D2}", (int)s[i]));
						break;
					}
				}
				else
				{
					switch (s[i])
					{
					case ',':
						sb.Append("\\c");
						break;
					case '\\':
						sb.Append("\\\\");
						break;
					default:
						sb.Append(s[i]);
						break;
					}
				}
			}
			return sb.ToString();
		}

		public static string StringDecode(string s)
		{
			int i;
			int len = s.Length;

			for (i = 0; i < len; i++)
			{
				if (s[i] == '\\') break;
			}
			if (len == i) return s;

			StringBuilder sb = new StringBuilder();
			sb.Append(s.Substring(0, i));
			for (; i < len; i++)
			{
				// Each escape is consumed with the characters after it: two digits give the
				// character with that decimal code; r, n, t, c and backslash give CR, LF, tab,
				// comma and backslash; any other letter produces no output.
				if (s[i] == '\\')
				{
					i++;
					if (i >= len) break;
					if (char.IsDigit(s[i]))
					{
						i++;
						if (i < len)
						{
							if (char.IsDigit(s[i]))
							{
								int ch = ((int)s[i - 1] - (int)'0')*10 + ((int)s[i] - (int)'0');
								sb.Append((char)ch);
							}
						}
					}
					else
					{
						switch (s[i])
						{
						case 'r':
							sb.Append('\r');
							break;
						case 'n':
							sb.Append('\n');
							break;
						case 't':
							sb.Append('\t');
							break;
						case 'c':
							sb.Append(',');
							break;
						case '\\':
							sb.Append('\\');
							break;
						}
					}
				}
				else
				{
					sb.Append(s[i]);
				}
			}
			return sb.ToString();
		}


		public static DbBasicType Create(DbDataTable table, DbColumn column)
		{
			// Secured columns are checked before the plain type dispatch; the flag tells
			// DbTypeSecured whether the value is text (PChar) or binary (Image).
			if (column.Secured == true)
			{
				switch (column.Type)
				{
				case EDbExternalColumnType.PChar:
					return new DbTypeSecured(table, column, true);
				case EDbExternalColumnType.Image:
					return new DbTypeSecured(table, column, false);
				default:
					// not expected
					DbExc.Throw("Secured column invalid type '{0}' in {1}[{2}]", column.Type, table.TableName, column.Name);
					return null; // not-reachable
				}
			}

			switch (column.Type)
			{
			case EDbExternalColumnType.Char:
				// Char columns holding hex, IP or MAC addresses are handled as byte arrays, other
				// Char columns as text.
				if (column.Format == EDbExternalColumnFormat.Hex
					 || column.Format == EDbExternalColumnFormat.IpAddr
					 || column.Format == EDbExternalColumnFormat.MacAddr)
				{
					return new DbTypeBArray(table, column);
				}
				return new DbTypeChar(table, column);

			case EDbExternalColumnType.PChar:
				return new DbTypePChar(table, column);

			case EDbExternalColumnType.Image:
				return new DbTypeImage(table, column);

			case EDbExternalColumnType.TimeStamp:
				return new DbTypeTimeStamp(table, column);

			case EDbExternalColumnType.DateTime:
				return new DbTypeDateTime(table, column);

			case EDbExternalColumnType.Uuid:
				return new DbTypeUuid(table, column);

			case EDbExternalColumnType.Integer:
				switch (column.Size)
				{
				case 1:
				case 2:
				case 4:
				case 8:
					break;
				default:
					// not expected
					DbExc.Throw("Invalid integer size ({0}) in {1}[{2}]", column.Size, table.TableName, column.Name);
					return null; // not-reachable
				}
				// Formats not listed here leave the switch and reach the unknown-type report after
				// the outer switch.
				switch (column.Format)
				{
				case EDbExternalColumnFormat.Default:
				case EDbExternalColumnFormat.Unsigned:
				case EDbExternalColumnFormat.Bin:
				case EDbExternalColumnFormat.Hex:
				case EDbExternalColumnFormat.DateTime:
					return new DbTypeDecimal(table, column);

				case EDbExternalColumnFormat.Enum:
					if (column.Size == 8)
					{
						// does not fit into int32 -> use decimal
						return new DbTypeDecimal(table, column);
					}
					else
					{
						return new DbTypeEnum(table, column);
					}

				case EDbExternalColumnFormat.BitField:
					return new DbTypeBitField(table, column);

				case EDbExternalColumnFormat.Bool:
                    return new DbTypeBool(table, column);

				}
				break;
			}
			// unknown or not implemented Type
			DbExc.Throw("Unknown column type '{0}' in {1}[{2}]", column.Type, table.TableName, column.Name);
			return null; // not-reachable
		}

	} // DbBasicType
}

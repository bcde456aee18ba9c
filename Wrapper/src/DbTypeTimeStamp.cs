/*
 * Keeps 8-byte Windows file times (100-nanosecond ticks, UTC) as DateTime cells, clamping stored
 * values into the range DateTime can hold. The text form is the sortable date and time, then a dot
 * and a seven-digit sub-second tick count; Parse accepts that form and also a plain date string.
 */
using System;

using System.IO;
using System.Data;

namespace Wrapper
{
    // this class is visible in wrapper-async
    // no calls of external-underscore-functions allowed

	//////////////////////////////////////

	public class DbTypeTimeStamp : DbBasicType
	{
		/// <summary>
		/// File time of DateTime.MaxValue, set once by the static constructor and used as the upper
		/// clamp.
		/// </summary>
		static long MaxValue;

		public virtual void CheckType(DbDataTable table, DbColumn column)
		{
			if (column.Size != 8)
			{
				DbExc.Throw("Invalid time-stamp column {0}.{1} size {2}.", table.TableName, column.Name, column.Size);
			}
		}

		public DbTypeTimeStamp(DbDataTable table, DbColumn column)
			: base(column)
		{
			CheckType(table, column);
			m_StartIndex = table.Columns.Count;
			m_EndIndex   = m_StartIndex + 1;
			table.Columns.Add(new DbDataColumn(this, typeof(DateTime)));
			Init(table);
		}

		public override void Deserialize(BinaryReader reader, DataRow row, int offset, bool map)
		{
			if (map == false)
			{
                reader.BaseStream.Position = m_DbColumn.Offset + offset;
			}
			long t = reader.ReadInt64();
			// Negative values become 0 and values past MaxValue are capped; a value that still
			// fails conversion becomes file time 0.
			if (t > MaxValue)
			{
				t = MaxValue;
			}
			else if (t < 0)
			{
				t = 0;
			}
			try
			{
				row[m_StartIndex] = DateTime.FromFileTimeUtc(t);
			}
			catch
			{
				row[m_StartIndex] = DateTime.FromFileTimeUtc(0);
			}
		}
		public override void Serialize(BinaryWriter writer, DataRow row, int offset, bool map)
		{
			if (map == false)
			{
				writer.BaseStream.Position = (long)(m_DbColumn.Offset + offset);
			}
			writer.Write(((DateTime)row[m_StartIndex]).ToFileTimeUtc());
		}


		public override bool Parse(DataRow row, string s)
		{
			try
			{
				string[] sa = s.Split(new char[1]{'.'});
				if (sa.Length > 1)
				{
					try
					{
						DateTime dt = DateTime.Parse(sa[0]);
						// The date part is parsed with whole seconds, and the digits after the dot
						// are added as raw ticks, so a suffix of 0000005 adds 500 nanoseconds.
						long t = long.Parse(sa[1]) + dt.ToFileTimeUtc();
						if (t > MaxValue)
						{
							t = MaxValue;
						}
						else if (t < 0)
						{
							t = 0;
						}
						row[m_StartIndex] = DateTime.FromFileTimeUtc(t);
					}
					catch
					{
						row[m_StartIndex] = DateTime.FromFileTimeUtc(0);
					}
				}
				else
				{
					row[m_StartIndex] = DateTime.Parse(s);
				}
			}
			catch
			{
				return false;
			}
			return true;
		}
		public override string ToString(DataRow row)
		{
            DateTime dt = (DateTime)row[m_StartIndex];
			long t = dt.ToFileTimeUtc();
			t %= 10000000; // us part
			string ds = dt.ToString("s");
			DateTime dt2 = DateTime.Parse(ds);
			// The seven digits carry the sub-second ticks that the s format drops, matching what
			// Parse adds back.
			return ds + "." + t.ToString("D7");
		}
		public override void SetDefault(DataRow row)
		{
			if (m_DbColumn.AutoFill)
			{
				// AutoFill stamps the current local time; otherwise the default is file time 0.
				row[m_StartIndex] = DateTime.Now;
			}
			else
			{
				row[m_StartIndex] = DateTime.FromFileTimeUtc(0);
			}
		}

		static DbTypeTimeStamp()
		{
			DateTime dt = DateTime.MaxValue;
			MaxValue = dt.ToFileTimeUtc();
		}
    } //DbTypeTimeStamp
}

/*
 * Creates a row in a DbDataTable from a comma- or semicolon-separated key string and optional
 * column fills, obtaining an auto primary key from the server when one is needed. The constructor
 * checks the key count, decides whether a key must be generated, and then either inserts at once
 * or starts a DbInsertReq. RequestDone continues a deferred request by inserting or recording the
 * error, then calling the virtual Done. Finished turns true once a row or an error exists.
 */
using System;
using System.Data;
using System.IO;

namespace Wrapper
{
	public class DbInsert
	{
		private static char[] m_Sep = new char[] { ',', ';' };

		private DbInsertReq m_Request;
		public DbDataTable m_Table;
		public string m_Error;
		public DataRow m_NewRow;

		private string[] m_Keys;
		private bool m_NeedPk;
		private DbColFill[] m_Fills;
		private decimal m_AssignedAutoPk;	// assigned Autopk from/to generator
		public bool Finished { get { return m_NewRow != null || m_Error != null; } }

		/// <summary>
		/// Expected key count: m_PkCount, minus one for an auto key, plus one when m_TcIndex is
		/// set. Example: m_PkCount 2 with an auto key gives 1, so "7" needs a generated key, "7;8"
		/// supplies it, and "" is an error.
		/// </summary>
		public DbInsert(DbDataTable table, string keys, params DbColFill[] fills)
		{
			m_Table = table;
			m_AssignedAutoPk = -1;

			int pk_count = table.m_PkCount;
			if (table.m_PkAuto)
				pk_count--;
			if (table.m_TcIndex != -1)
				pk_count++;

			if (keys == null || keys.Length == 0)
			{
				if (pk_count != 0)
				{
					m_Error = "Invalid pk count specified";
					return;
				}
				m_NeedPk = table.m_PkAuto;
			}
			else
			{
				m_Keys = keys.Split(m_Sep);
				if (table.m_PkAuto)
				{
					if (m_Keys.Length == pk_count)
						m_NeedPk = true;
					else if (m_Keys.Length == pk_count + 1)
						m_NeedPk = false;
					else
					{
						m_Error = "Invalid pk count specified";
						return;
					}
				}
				else
				{
					if (m_Keys.Length != pk_count)
					{
						m_Error = "Invalid pk count specified";
						return;
					}
					m_NeedPk = false;
				}
			}

			// Fills are stored by column index. Unknown names are dropped, and a later fill for
			// the same column replaces an earlier one.
			if (fills != null && fills.Length > 0)
			{
				m_Fills = new DbColFill[table.Columns.Count];

				foreach (DbColFill fill in fills)
				{
					int ind = table.Columns.IndexOf(fill.m_Column);
					if (ind >= 0 && ind < m_Fills.Length)
						m_Fills[ind] = fill;
				}
			}

			m_Request = new DbInsertReq(this);
			if (DbMain.m_State != DbState.Connected)
				Insert();
			else if (m_NeedPk)
			{
				// Registers DbConst.Insert with DbExternal for the table and marks it partly
				// loaded, so this happens only once per table.
				if (table.m_LoadState == EDbLoadState.None && table.m_Con == null)
				{
					DbExternal.Subscribe(table.m_LocalDb, DbConst.Insert, table.GetDbId());
					table.m_LoadState = EDbLoadState.Some;
				}
				// Uses a key left from an earlier multi-key ReadPk batch if any remain. Otherwise
				// it requests m_AssignedAutoPkNeeded keys, at least one, and resets that count.
				if (table.m_AssignedAutoPkRemains > 0)
				{
					table.m_AssignedAutoPkRemains--;
					if (table.m_AssignedAutoPkNeeded > 0)
						table.m_AssignedAutoPkNeeded--;
					m_AssignedAutoPk = table.m_AssignedAutoPk++;
					Insert();
				}
				else
				{
					m_AssignedAutoPk = -1;
					m_Request.ReadPk(m_Table, table.m_AssignedAutoPkNeeded > 1 ? table.m_AssignedAutoPkNeeded : 1);
					table.m_AssignedAutoPkNeeded = 0;
				}
			}
			else
			{
				// When no key is generated, the table's columns are read first; the insert happens
				// here only if that read finishes synchronously.
				m_Request = new DbInsertReq(this);
				m_Request.ReadColumns(table.TableName, "");
				if (m_Request.Finished)
				{
					if (m_Request.m_Error != null)
						m_Error = "Insert failed: " + m_Request.m_Error;
					else
						Insert();
				}
			}
		}

		/// <summary>
		/// Walks m_Types in order, parsing the given keys into primary key columns. The primary key
		/// column reached when keys_count equals pk_count - 1 receives the generated key when one
		/// is needed; when not connected it gets its default instead.
		/// </summary>
		public void Insert()
		{
			m_NewRow = m_Table.NewRow();

			int pk_count = m_Table.m_PkCount;
			int keys_count = 0;
			foreach (DbBasicType col in m_Table.m_Types)
			{
				if (col.m_DbColumn.PrimaryKey)
				{
					if (keys_count == pk_count - 1 && m_NeedPk)
					{
						if (DbMain.m_State == DbState.Connected)
						{
							if (m_AssignedAutoPk >= 0 && col is DbTypeDecimal)
								m_NewRow[col.m_StartIndex] = m_AssignedAutoPk;
							else
							{
								if (m_Request != null && m_Request.m_Pk != null)
								{
									MemoryStream ms = new MemoryStream(m_Request.m_Pk);
									BinaryReader br = new BinaryReader(ms);
									col.Deserialize(br, m_NewRow, 0, true);

									// For a multi-key reply, the first key goes to this row and
									// the rest are kept on the table. Example: start 100 with
									// m_PkCount 5 gives this row 100, next key 101, 4 remaining,
									// OrigKey 104 and OrigCount 5.
									if (m_Request.m_PkCount > 1 && col is DbTypeDecimal)
									{
										m_Table.m_AssignedAutoPk = (decimal)m_NewRow[col.m_StartIndex];
										m_Table.m_AssignedAutoPkOrigKey = m_Request.m_PkCount + (int)m_Table.m_AssignedAutoPk - 1;
										m_Table.m_AssignedAutoPkOrigCount = m_Request.m_PkCount;
										m_Table.m_AssignedAutoPk++;
										m_Table.m_AssignedAutoPkRemains = m_Request.m_PkCount - 1;
									}
									else
									{
										m_Table.m_AssignedAutoPkRemains = 0;
									}
									ms.Dispose();
								}
								else
								{
									m_Error = "Internal error";
									return;
								}
							}
						}
						else
							col.SetDefault(m_NewRow);
					}
					else
					{
						col.Parse(m_NewRow, m_Keys[keys_count]);
						keys_count++;
					}
				}
				else if (m_Fills != null && col.m_StartIndex >= 0 && col.m_StartIndex < m_Fills.Length &&
						m_Fills[col.m_StartIndex] != null && col.m_StartIndex == col.m_EndIndex - 1)
				{
					// Only columns occupying a single slot are filled here. The fill is cleared so
					// the pass below does not write it again.
					m_NewRow[col.m_StartIndex] = m_Fills[col.m_StartIndex].m_Value;
					m_Fills[col.m_StartIndex] = null;
				}
				else
					col.SetDefault(m_NewRow);
			}

			int i;
			// Applies any fills still left by column index, covering columns that the type loop
			// did not set directly.
			if (m_Fills != null)
			{
				i = 0;
				foreach (DbColFill fill in m_Fills)
				{
					if (fill != null)
						m_NewRow[i] = fill.m_Value;
					i++;
				}
			}

			// The extra m_TcIndex key follows the primary key values in the key string, and its
			// value is also copied into m_TcOrigIndex.
			if (m_Table.m_TcIndex != -1)
			{
				DbDataColumn dbcol = (DbDataColumn)m_Table.Columns[m_Table.m_TcIndex];
				if (dbcol.m_DbType != null)
					dbcol.m_DbType.Parse(m_NewRow, m_Keys[keys_count]);
				m_NewRow[m_Table.m_TcOrigIndex] = m_NewRow[m_Table.m_TcIndex];
			}

			int ppind = m_NewRow.Table.Columns.IndexOf("__pp");
			if (ppind >= 0)
			{
				if (m_Table.m_LoadState == EDbLoadState.Some)
					m_NewRow[ppind] = m_Table.m_PkCount;
				else
					m_NewRow[ppind] = 0;
			}
			// The row is added only after every value is set, so the table's row events see a
			// complete row.
			m_Table.Rows.Add(m_NewRow);
		}

		public virtual void Done() { }

		/// <summary>
		/// Continuation for a deferred request. It either inserts or records the error, and in both
		/// cases calls Done so subclasses can report the result.
		/// </summary>
		public void RequestDone()
		{
			if (m_Request.m_Error != null)
				m_Error = "Insert failed: " + m_Request.m_Error;
			else
				Insert();
			Done();
		}
	}
}

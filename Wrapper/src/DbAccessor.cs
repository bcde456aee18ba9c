/*
 * Groups database reads, inserts and deletes between Begin and End, and reports when every
 * asynchronous request has completed. Each operation builds a request object. If that object has
 * finished at once, its error is printed or stored here; otherwise m_ReqCount is raised, and the
 * nested request classes call ReqDone from their completion callbacks to lower it again.
 * WrapperMain.Activate(true) runs when the count leaves zero and Activate(false) when it falls
 * back to zero or below. The done delegate runs from End when nothing is pending, and from ReqDone
 * whenever the count reaches zero. Key strings may hold Par(...) or Slf(...) placeholders, which
 * FormatParam resolves through the view.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;

namespace Wrapper
{
	public class DbAccessor
	{
		/// <summary>
		/// Completion for a deferred insert. It copies any error into the accessor's m_LastError,
		/// printing it only when output was requested, and then passes the new row to ReqDone,
		/// which raises the insert callback only when the row is non-null.
		/// </summary>
		class DbAccessorInsert : DbInsert
		{
			private DbAccessor m_Accessor;
			private bool m_Output;

			internal DbAccessorInsert(DbAccessor accessor, DbDataTable table, string keys, bool output,
										DbColFill[] fill)
				: base(table, keys, fill)
			{
				m_Accessor = accessor;
				m_Output = output;
			}

			public override void Done()
			{
				if (m_Error != null)
				{
					m_Accessor.m_LastError = m_Error;
					if (m_Output)
						WrapperMain.OutDebug(WrapperOutputType.Error, m_Error);
				}
				m_Accessor.ReqDone(m_NewRow);
			}
		}

		/// <summary>
		/// Completion for a deferred delete. It passes no row, so only the pending count is lowered
		/// and on_insert is not raised.
		/// </summary>
		class DbAccessorDelete : DbDelete
		{
			private DbAccessor m_Accessor;

			internal DbAccessorDelete(DbAccessor accessor, DataRow row)
				: base(row)
			{
				m_Accessor = accessor;
			}

			public override void Done()
			{
				m_Accessor.ReqDone(null);
			}
		}

		/// <summary>
		/// Completion for a read started by ReadRows or ReadColumns. Like the delete completion, it
		/// only lowers the pending count.
		/// </summary>
		class DbAccessorReq : DbRequest
		{
			private DbAccessor m_Accessor;

			internal DbAccessorReq(DbAccessor accessor)
			{
				m_Accessor = accessor;
			}

			public override void Done(long time)
			{
				m_Accessor.ReqDone(null);
			}
		}

		public DataRow m_LastInserted;
		public string m_LastError;
		protected IDbCommonView m_View;
		protected bool m_Update;
		/// <summary>
		/// Counts requests that have started but not yet completed. Begin refuses to open a new
		/// batch while this is above zero.
		/// </summary>
		protected int m_ReqCount;
		protected WrapperVoidDel m_Done;
		protected WrapperDataRowDel m_OnInsert;

		/// <summary>
		/// The view is needed only by FormatParam. An accessor built with the parameterless
		/// constructor has a null view and throws as soon as a key contains Par( or Slf(.
		/// </summary>
		public DbAccessor(IDbCommonView view)
		{
			if (view == null)
				throw new SystemException("View object cannot be null");
			m_View = view;
		}

		public DbAccessor()
		{
		}

		public bool IsProcessing()
		{
			return m_ReqCount > 0;
		}

		/// <summary>
		/// Opens a batch. It throws if a batch is already open or requests are still pending. It
		/// resets the last error and the last inserted row, then stores the callbacks used by End,
		/// ReqDone and InsertInt.
		/// </summary>
		public void Begin(WrapperVoidDel done, WrapperDataRowDel on_insert)
		{
			if (m_Update)
				throw new SystemException("Update already started");
			if (m_ReqCount > 0)
				throw new Exception("DbAccessor is processing a request!");
			m_LastError = null;
			m_Update = true;
			m_LastInserted = null;
			m_Done = done;
			m_OnInsert = on_insert;
		}

		public void Begin(WrapperVoidDel done)
		{
			Begin(done, null);
		}

		/// <summary>
		/// Closes the batch. If nothing is pending, done is called here; otherwise the ReqDone that
		/// brings the count to zero calls it.
		/// </summary>
		public void End()
		{
			if (!m_Update)
				throw new SystemException("Update not started");
			m_Update = false;
			if (m_ReqCount == 0 && m_Done != null)
				m_Done();
		}

		/// <summary>
		/// Example with two pending inserts: the first call lowers the count from 2 to 1 and only
		/// records the row. The second lowers it from 1 to 0, calls Activate(false) and then done.
		/// </summary>
		public void ReqDone(DataRow row)
		{
			if (row != null)
			{
				m_LastInserted = row;
				if (m_OnInsert != null)
					m_OnInsert(row);
			}

			m_ReqCount--;
			if (m_ReqCount <= 0)
				WrapperMain.Activate(false);
			if (m_ReqCount <= 0 && m_Done != null)
				m_Done();
		}

		public DbDataTable GetTable(string tabname)
		{
			return DbMain.GetTable(tabname);
		}

		/// <summary>
		/// Does nothing when not connected. If FormatParam returns null because a placeholder value
		/// is missing, the read is skipped without error.
		/// </summary>
		public void ReadRows(string table_name, string keys)
		{
			if (!m_Update)
				throw new Exception("First call Begin function!");
			if (WrapperMain.IsConnected)
			{
				DbAccessorReq req = new DbAccessorReq(this);
				string k = FormatParam(keys);
				if (k == null)
					return;
				req.ReadRows(table_name, k);
				if (req.Finished)
				{
					if (req.m_Error != null)
						WrapperMain.OutDebug(WrapperOutputType.Error, req.m_Error);
				}
				else
				{
					if (m_ReqCount == 0)
						WrapperMain.Activate(true);
					m_ReqCount++;
				}
			}
		}

		/// <summary>
		/// Unlike ReadRows, the column list is passed through unchanged, without placeholder
		/// substitution.
		/// </summary>
		public void ReadColumns(string table_name, string columns)
		{
			if (!m_Update)
				throw new Exception("First call Begin function!");
			if (WrapperMain.IsConnected)
			{
				DbAccessorReq req = new DbAccessorReq(this);
				req.ReadColumns(table_name, columns);

				if (req.Finished)
				{
					if (req.m_Error != null)
						WrapperMain.OutDebug(WrapperOutputType.Error, req.m_Error);
				}
				else
				{
					if (m_ReqCount == 0)
						WrapperMain.Activate(true);
					m_ReqCount++;
				}
			}
		}

		/// <summary>
		/// The DbInsert base constructor starts the insert. When it has not finished, the result
		/// arrives later through DbAccessorInsert.Done. Otherwise it is handled here: the error is
		/// stored (and printed only if output is true), or the row is recorded and on_insert is
		/// invoked.
		/// </summary>
		private void InsertInt(string tabname, string key, bool output, params DbColFill[] def)
		{
			if (!m_Update)
				throw new Exception("First call Begin function!");
			DbDataTable t = GetTable(tabname);
			if (t == null)
				return;
			string k = FormatParam(key);
			if (k == null)
				return;

			DbAccessorInsert insert = new DbAccessorInsert(this, t, k, output, def);
			if (!insert.Finished)
			{
				if (m_ReqCount == 0)
					WrapperMain.Activate(true);
				m_ReqCount++;
				return;
			}

			if (output && insert.m_Error != null)
				WrapperMain.OutDebug(WrapperOutputType.Error, insert.m_Error);
			if (insert.m_Error != null)
				m_LastError = insert.m_Error;
			else
			{
				m_LastInserted = insert.m_NewRow;
				if (m_OnInsert != null)
					m_OnInsert(m_LastInserted);
			}
		}

		public void Insert(string table, string key, params DbColFill[] def)
		{
			InsertInt(table, key, true, def);
		}

		public void InsertNoOutput(string table, string key, params DbColFill[] def)
		{
			InsertInt(table, key, false, def);
		}

		/// <summary>
		/// Splits on commas and semicolons into a set of names. Duplicates collapse into one entry,
		/// and no trimming is done, so in "a, b" the second name keeps its leading space.
		/// </summary>
		private static Dictionary<string, bool> ParsePKKeys(string keys)
		{
			string[] skeys = keys.Split(new char[] { ',', ';' });
			Dictionary<string, bool> keysDic = new Dictionary<string, bool>(skeys.Length);

			foreach (string key in skeys)
				keysDic[key] = true;
			return keysDic;
		}

		/// <summary>
		/// Inserts a copy of a row into the same table, leaving out the named columns. The number
		/// of copied columns is the column count minus the omitted names minus one, and columns are
		/// taken left to right. Example: columns id, name, qty, __pp with omitKeys "id" give 4 - 1
		/// - 1 = 2, so name and qty are copied. The insert uses an empty key string.
		/// </summary>
		public void CloneRow(DataRow dataRow, String omitKeys)
		{
			if (dataRow == null || String.IsNullOrEmpty(omitKeys))
				return;
			Dictionary<string, bool> keysDic = ParsePKKeys(omitKeys);

			int cols = dataRow.Table.Columns.Count - keysDic.Count - 1;
			DbColFill[] fills = new DbColFill[cols];

			String keyName;
			DbDataTable t = GetTable(dataRow.Table.TableName);
			if (t == null)
				return;

			int dataRowIndex = 0;
			for (int index = 0; index < cols; index++)
			{
				keyName = dataRow.Table.Columns[dataRowIndex].ColumnName;

				// Steps past any run of omitted columns so that fills[index] always takes the next
				// column that is kept.
				while (keysDic.ContainsKey(keyName))
				{
					dataRowIndex++;
					keyName = dataRow.Table.Columns[dataRowIndex].ColumnName;
				}

				fills[index] = new DbColFill(keyName, dataRow[dataRowIndex]);
				dataRowIndex++;
			}

			InsertInt(t.TableName, "", true, fills);
		}

		/// <summary>
		/// Unlike the reads, a delete is started without checking the connection.
		/// </summary>
		public void Delete(DataRow row)
		{
			if (!m_Update)
				throw new Exception("First call Begin function!");

			DbAccessorDelete del = new DbAccessorDelete(this, row);
			if (!del.Finished)
			{
				if (m_ReqCount == 0)
					WrapperMain.Activate(true);
				m_ReqCount++;
				return;
			}
			if (del.m_Error != null)
				WrapperMain.OutDebug(WrapperOutputType.Error, del.m_Error);
		}

		/// <summary>
		/// Copies the string and replaces each Par(name) with the parent view's provided value and
		/// each Slf(name) with this view's own value; spaces inside the parentheses are dropped.
		/// Example: "Par(id);5" with the parent's id = 12 gives "12;5". The method returns null
		/// when the parent view or the value is missing, and callers then skip the operation. An
		/// unclosed parenthesis throws.
		/// </summary>
		public string FormatParam(string orig)
		{
			StringBuilder sb = new StringBuilder();
			StringBuilder sbn = new StringBuilder();

			if (orig == null)
				return null;

			for (int i = 0; i < orig.Length; i++)
			{
				// Because of the i + 4 < Length test, a marker that starts in the last four
				// characters is copied literally.
				if (i + 4 < orig.Length &&
					(orig.IndexOf("Par(", i, 4) >= 0 || orig.IndexOf("Slf(", i, 4) >= 0))
				{
					bool self = orig.IndexOf("Slf(", i, 4) >= 0;
					if (m_View == null)
						throw new SystemException("Provided par found in accessor without view");
					i += 4;
					sbn.Length = 0;
					for (; i < orig.Length; i++)
					{
						if (orig[i] == ')')
							break;
						if (orig[i] != ' ')
							sbn.Append(orig[i]);
					}

					if (i >= orig.Length)
						throw new SystemException("Bad param syntax");

					object o;
					if (!self)
					{
						IDbCommonView p = m_View.GetParentView();
						if (p == null)
							return null;
						o = p.GetProvidedPar(sbn.ToString());
						if (o == null)
							return null;
					}
					else
					{
						o = m_View.GetProvidedPar(sbn.ToString());
						if (o == null)
							return null;
					}
					sb.Append(o.ToString());
				}
				else
					sb.Append(orig[i]);
			}
			return sb.ToString();
		}

		/// <summary>
		/// Wraps the text in single quotes and doubles any quote inside it, so it's becomes
		/// 'it''s'.
		/// </summary>
		public static string FormatSelectString(string orig)
		{
			StringBuilder sb = new StringBuilder();

			sb.Append('\'');
			for (int i = 0; i < orig.Length; i++)
			{
				if (orig[i] == '\'')
					sb.Append('\'');
				sb.Append(orig[i]);
			}
			sb.Append('\'');
			return sb.ToString();
		}

		public DbEnum GetEnumByName(string name)
		{
			return DbMain.GetEnumByName(name);
		}

		public DbBitField GetBitFieldByName(string name)
		{
			return DbMain.GetBitFieldByName(name);
		}
	}
}

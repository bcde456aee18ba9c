/*
 * Extends an ADO.NET DataTable with the device-table metadata that the rest of the wrapper reads
 * and writes through public fields: scheme types, load state, primary-key layout in column and
 * byte terms, time-condition column indexes, pending commands and relations. It also keeps lookup
 * indexes built on demand from column lists. FindByIndex serves them until XMLCleanup drops them
 * all. A ColumnChanged handler sends each edit of an auto-update column straight to the device.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;

namespace Wrapper
{
    /// <summary>
    /// One device table in a DbDataSet: the ADO.NET table plus its scheme, load state,
    /// primary key layout, pending commands and relations.
    /// </summary>
    public class DbDataTable : DataTable
    {
        public List<DbBasicType> m_Types = new List<DbBasicType>();
        public EDbLoadState m_LoadState;
        public DbTable m_DbTable;
        public DbScheme m_DbScheme;
        public bool m_LocalDb;
        public DbCon m_Con;
        public List<DbCmd> m_Cmds = new List<DbCmd>();
        public List<DbDataRelation> m_Relations = new List<DbDataRelation>();
        public Dictionary<string, int> m_EmptyKeys = new Dictionary<string, int>();
        /// <summary>
        /// -1 means the table has no time-condition column. m_TcOrigIndex likewise holds the column
        /// that keeps the time condition as last read from the device, or -1.
        /// </summary>
        public int m_TcIndex = -1;
        public int m_TcOrigIndex = -1;
        public int m_PkCount;
        public int m_PkStartIndex;
        public int m_PkOffset;
        public int m_PkSize;
        public int m_DelTmp;
        public bool m_PkAuto;
        public DbDataTable m_PkAutoRefTable;
        public DbDeleteItem[] m_DeleteItems;
        public decimal m_AssignedAutoPk;
        public int m_AssignedAutoPkNeeded;
        public int m_AssignedAutoPkRemains;
        public int m_AssignedAutoPkOrigKey;
        public int m_AssignedAutoPkOrigCount;

        // indexes created by XML scripts (column list -> key -> rows), dropped by XMLCleanup
        private Dictionary<string, Dictionary<string, List<DataRow>>> m_Indexes =
            new Dictionary<string, Dictionary<string, List<DataRow>>>();

        public DbDataTable(string name)
            : base(name)
        {
        }

        public int GetDbId()
        {
            return m_DbTable.Id;
        }

        public int GetIndex()
        {
            return DataSet.Tables.IndexOf(this);
        }

        static string IndexKey(object[] vals)
        {
            StringBuilder sb = new StringBuilder();
            foreach (object o in vals)
            {
                sb.Append(o == null ? "" : o.ToString());
                sb.Append('\u0001');
            }
            return sb.ToString();
        }

        /// <summary>
        /// idx is a comma-separated column list such as "A, B", and names are trimmed before
        /// lookup. Rows deleted at build time are skipped, and rows added later are absent until
        /// the index is rebuilt. Rebuilding under the same idx string replaces the old index, and
        /// an unknown column name makes the row indexer throw.
        /// </summary>
        public void CreateIndex(string idx)
        {
            string[] cols = idx.Split(',');
            Dictionary<string, List<DataRow>> index = new Dictionary<string, List<DataRow>>();
            foreach (DataRow row in Rows)
            {
                if (row.RowState == DataRowState.Deleted)
                    continue;
                object[] vals = new object[cols.Length];
                for (int i = 0; i < cols.Length; i++)
                    vals[i] = row[cols[i].Trim()];
                string key = IndexKey(vals);
                List<DataRow> list;
                if (!index.TryGetValue(key, out list))
                    index.Add(key, list = new List<DataRow>());
                list.Add(row);
            }
            m_Indexes[idx] = index;
        }

        public bool HasIndex(string idx)
        {
            return m_Indexes.ContainsKey(idx);
        }

        /// <summary>
        /// Returns null when no index exists for this exact idx string (spaces included), which is
        /// distinct from the empty array for a missing key. Rows deleted or detached since the
        /// build are filtered out at lookup time.
        /// </summary>
        public DataRow[] FindByIndex(string idx, object[] vals)
        {
            Dictionary<string, List<DataRow>> index;
            if (!m_Indexes.TryGetValue(idx, out index))
                return null;
            List<DataRow> list;
            if (!index.TryGetValue(IndexKey(vals), out list))
                return new DataRow[0];
            return list.FindAll(r => r.RowState != DataRowState.Deleted && r.RowState != DataRowState.Detached).ToArray();
        }

        public void XMLCleanup()
        {
            m_Indexes.Clear();
        }

        public void AsignAutoPk(int count)
        {
            m_AssignedAutoPkNeeded = count;
        }

        /// <summary>
        /// True while auto primary keys are requested through AsignAutoPk or are still left from an
        /// earlier assignment.
        /// </summary>
        public bool HasAutoPk()
        {
            return m_AssignedAutoPkRemains > 0 || m_AssignedAutoPkNeeded > 0;
        }

        /// <summary>
        /// Doubles single quotes, so O'Neil becomes O''Neil, as quoted string literals in filter
        /// expressions require.
        /// </summary>
        public static string EscapeSpecialCharacters(string s)
        {
            return s.Replace("'", "''");
        }

        // sends a change of an auto-update column to the device at once
        public void tab_ColumnChanged(object sender, DataColumnChangeEventArgs e)
        {
            // Nothing is sent for plain columns, for columns without a scheme type, or while
            // changes are locked (DbSaveItem.Create locks them while it restores a deleted row).
            // Nothing is sent for rows not in the Modified state either, nor when the device is
            // disconnected and the table is not local.
            DbDataColumn col = e.Column as DbDataColumn;
            if (col == null || !col.m_AutoUpdate || col.m_DbType == null || DbMain.m_ChangesLocked ||
                e.Row.RowState != DataRowState.Modified || (DbMain.m_State != DbState.Connected && !m_LocalDb))
                return;
            // The orig column holds the time condition as a boxed decimal, so it is unboxed before
            // being narrowed to int.
            int tc = m_TcOrigIndex != -1 ? (int)(decimal)e.Row[m_TcOrigIndex] : -1;
            // Only the changed column is sent: its device order number, plus the row serialized
            // for just that type's position in m_Types.
            DbExternal.Update(m_LocalDb, DbConst.AutoUpdate, -1, GetDbId(), tc, DbPrimaryKey.SerializeKey(e.Row),
                new int[] { col.m_DbType.m_DbColumn.Order }, DbMain.Serialize(e.Row, new int[] { m_Types.IndexOf(col.m_DbType) }));
        }
    }
}

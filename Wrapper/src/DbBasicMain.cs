/*
 * Cascades the deletion of a row through its table's relations, and tracks groups of asynchronous
 * load commands. DbDelete first loads, through a DbDeleteReq, the columns listed in the table's
 * m_DeleteItems, which PrepareDelete builds. Delete then marks the row deleted and, for each
 * relation, deletes the matching rows, sets columns on them, or starts a child DbDelete. Children
 * report back through ChildDone, and Done propagates to the parent once nothing is pending.
 * DbRequest counts the commands queued by ReadRows, ReadColumns and ReadPk, and calls the virtual
 * Done with the elapsed ticks when CommandDone brings the count to zero.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Data.Common;
using CommonUtils;

namespace Wrapper
{
    public class DbDelete
    {
        static char[] m_Sep = new char[] { ',', ';' };
        /// <summary>
        /// Generation counter raised by each PrepareDelete; a table whose m_DelTmp equals it was
        /// already visited in the current preparation and is not entered again.
        /// </summary>
        static int m_ActRef = 0;

        public class DbDelPrep
        {
            public Dictionary<string, int> Keys;
        }

        public DbDeleteReq m_Request;
        public string m_Error;
        public DataRow m_Row;
        public int m_ChildsCount;
        public DbDelete m_Parent;

        public bool Finished
        {
            get
            {
                // True when no load request is outstanding (or the request failed) and no child
                // deletion is unfinished.
                return (m_Request == null || m_Error != null) && m_ChildsCount == 0;
            }
        }

        /// <summary>
        /// When the table has delete items, the required columns are requested first. If every load
        /// was already satisfied, Delete runs at once; otherwise it runs later from RequestDone.
        /// </summary>
        void Start()
        {
            DbDataTable dtable = (DbDataTable)(m_Row.Table);
            if (dtable.m_DeleteItems != null && dtable.m_DeleteItems.Length > 0)
            {
                m_Request = new DbDeleteReq(this);
                foreach (DbDeleteItem item in dtable.m_DeleteItems)
                    m_Request.ReadColumns(item.m_Table, item.m_Columns);
                if (m_Request.Finished)
                {
                    m_Request = null;
                    Delete();
                }
            }
            else
                Delete();
        }

        public DbDelete(DataRow row)
        {
            m_Row = row;
            Start();
        }

        public DbDelete(DataRow row, DbDelete parent)
        {
            m_Row = row;
            m_Parent = parent;
            // The parent count is raised before Start; a child that finishes synchronously undoes
            // it here, because no ChildDone will arrive for it.
            parent.m_ChildsCount++;
            Start();
            if (Finished)
                parent.m_ChildsCount--;
        }

        public void Delete()
        {
            StringBuilder sel_str = new StringBuilder(1000);
            DbDataTable dtable = (DbDataTable)(m_Row.Table);
            DataRowVersion ver = DataRowVersion.Original;
            // Delete on an Added row detaches it and its values can no longer be read, so a
            // detached copy keeps them and the Default version is used. Other rows are read
            // through the Original version, the only one a deleted row keeps.
            if (m_Row.RowState == DataRowState.Added)
            {
                DataRow crow = dtable.NewRow();
                for (int i = 0; i < dtable.Columns.Count; i++)
                    crow[i] = m_Row[i];
                m_Row.Delete();
                m_Row = crow;
                ver = DataRowVersion.Default;
            }
            else
                m_Row.Delete();
            foreach (DbDataRelation rel in dtable.m_Relations)
            {
                sel_str.Length = 0;
                // Builds an AND filter over the relation's selects, skipping columns without
                // m_DbType. Index -1 takes a constant, any other index a value of the deleted row;
                // two selects give "ColA=x AND ColB=y".
                foreach (DbRelSelect select in rel.Select)
                {
                    DbDataColumn column = (DbDataColumn)rel.Table.Columns[select.RefIndex];
                    if (column.m_DbType == null)
                        continue;
                    if (sel_str.Length > 0)
                        sel_str.Append(" AND ");
                    sel_str.Append(column.ColumnName);
                    sel_str.Append('=');
                    if (select.Index == -1)
                        DbBasicType.AppendSelect(sel_str, select.Value);
                    else
                        DbBasicType.AppendSelect(sel_str, m_Row[select.Index, ver]);
                }

                DataRow[] drows = rel.Table.Select(sel_str.ToString());
                if (drows == null || drows.Length == 0)
                    continue;

                // Related tables that have no relations of their own, and relations with Set
                // lists, are handled in place: rows are deleted or have the Set columns assigned.
                // All other related rows are deleted recursively through child DbDelete objects.
                if (rel.Table.m_Relations == null || rel.Table.m_Relations.Count == 0 || rel.Set != null)
                {
                    // no update or delete of related records, only set to value
                    if (rel.Set == null)
                    {
                        // delete
                        foreach (DataRow drow in drows)
                            drow.Delete();
                    }
                    else
                    {
                        foreach (DataRow drow in drows)
                        {
                            foreach (DbRelSet set in rel.Set)
                                drow[set.Index] = set.Value;
                        }
                    }
                }
                else
                {
                    foreach (DataRow drow in drows)
                        new DbDelete(drow, this);
                }
            }
        }

        public virtual void Done()
        {
            if (m_Parent != null)
                m_Parent.ChildDone(m_Error);
        }

        /// <summary>
        /// Keeps the first error reported; when the last child finishes, this node's Done runs and
        /// notifies its own parent.
        /// </summary>
        void ChildDone(string error)
        {
            if (m_Error == null)
                m_Error = error;
            m_ChildsCount--;
            if (m_ChildsCount <= 0)
                Done();
        }

        /// <summary>
        /// A failed load stores the error and skips the deletion. Done runs at once only if no
        /// children are pending; otherwise the last ChildDone triggers it.
        /// </summary>
        public void RequestDone()
        {
            if (m_Request.m_Error != null)
                m_Error = "Select failed: " + m_Request.m_Error;
            else
            {
                m_Request = null;
                Delete();
            }
            if (m_ChildsCount <= 0)
                Done();
        }

        /// <summary>
        /// For each related table, collects the non-primary-key columns used in Select or Set. New
        /// tables are added only at the top level; deeper levels only add columns to tables already
        /// collected.
        /// </summary>
        static void PrepareRecurse(Dictionary<string, DbDelPrep> tables, DbDataTable table, bool first)
        {
            table.m_DelTmp = m_ActRef;
            if (table.m_Relations == null)
                return;

            foreach (DbDataRelation rel in table.m_Relations)
            {
                DbDelPrep del_keys;
                if (!tables.TryGetValue(rel.Table.TableName, out del_keys))
                {
                    if (!first)
                        continue;

                    del_keys = new DbDelPrep();
                    del_keys.Keys = new Dictionary<string, int>();
                    tables.Add(rel.Table.TableName, del_keys);
                }

                if (rel.Select != null)
                {
                    foreach (DbRelSelect sel in rel.Select)
                    {
                        DbDataColumn column = (DbDataColumn)rel.Table.Columns[sel.RefIndex];
                        if (!column.m_Pk && !del_keys.Keys.ContainsKey(column.ColumnName))
                            del_keys.Keys.Add(column.ColumnName, 0);
                    }
                }
                if (rel.Set != null)
                {
                    foreach (DbRelSet set in rel.Set)
                    {
                        DbDataColumn column = (DbDataColumn)rel.Table.Columns[set.Index];
                        if (!column.m_Pk && !del_keys.Keys.ContainsKey(column.ColumnName))
                            del_keys.Keys.Add(column.ColumnName, 0);
                    }
                }
            }

            // Recursion follows only relations without Set, into tables not yet marked with the
            // current m_ActRef.
            foreach (DbDataRelation rel in table.m_Relations)
            {
                // already set relations have priority
                if (rel.Set == null && rel.Table.m_DelTmp != m_ActRef)
                    PrepareRecurse(tables, rel.Table, false);
            }
        }

        /// <summary>
        /// Produces one DbDeleteItem per collected table, with its column names joined by commas,
        /// for example "Owner,Kind"; m_Columns stays null when no column was collected.
        /// </summary>
        public static void PrepareDelete(DbDataTable table)
        {
            if (table.m_Relations == null || table.m_Relations.Count == 0)
                return;              // no relations, no delete

            m_ActRef++;

            Dictionary<string, DbDelPrep> del_tables = new Dictionary<string, DbDelPrep>();
            PrepareRecurse(del_tables, table, true);

            if (del_tables.Count > 0)
            {
                table.m_DeleteItems = new DbDeleteItem[del_tables.Count];

                int num = 0;
                foreach (KeyValuePair<string, DbDelPrep> pair in del_tables)
                {
                    DbDeleteItem item = new DbDeleteItem();
                    StringBuilder str = new StringBuilder();
                    foreach (KeyValuePair<string, int> key in pair.Value.Keys)
                    {
                        if (str.Length != 0)
                            str.Append(",");
                        str.Append(key.Key);
                    }
                    item.m_Table = pair.Key;
                    if (str.Length > 0)
                        item.m_Columns = str.ToString();

                    table.m_DeleteItems[num++] = item;
                }
            }
        }
    }

    public class DbRequest
    {
        /// <summary>
        /// Number of commands counted as outstanding; each CommandDone lowers it.
        /// </summary>
        int m_CmdCount;

        public bool Finished
        {
            get
            {
                return m_CmdCount <= 0;
            }
        }

        public DateTime m_StartTime;
        public byte[] m_Pk;
        public int m_PkCount;
        public string m_Error;

        public DbRequest()
        {
            m_CmdCount = 0;
            m_StartTime = System.DateTime.Now;
        }

        /// <summary>
        /// Keeps the first error. When the count reaches zero, Done receives the elapsed time in
        /// DateTime ticks (100 ns units).
        /// </summary>
        public void CommandDone(string error)
        {
            m_CmdCount--;
            if (m_Error == null)
                m_Error = error;
            if (m_CmdCount <= 0)
                Done(System.DateTime.Now.Ticks - m_StartTime.Ticks);
        }

        public virtual void Done(long time)
        {
        }

        public void ReadRows(string table_name, string keys)
        {
            DbDataTable dtable = DbMain.GetTable(table_name);

            if (dtable == null)
                return;

            // Tables loaded in full or marked External are never requested.
            if (dtable.m_LoadState == EDbLoadState.All ||
                dtable.m_LoadState == EDbLoadState.External)
                return;

            DbPrimaryKey pk = new DbPrimaryKey(dtable, keys);


            // For keys that are not fully affected, rows already present can make the request
            // unnecessary. For Some, that is an original __pp at most m_PartialCount, or a key
            // cached in m_EmptyKeys. For Partial, it is no matching row with __pp=1.
            if (pk.m_Affect != EDbPkAffect.All)
            {
                switch (dtable.m_LoadState)
                {
                    case EDbLoadState.Some:
                        DataRow[] erows = dtable.Select(pk.m_Select, "", DataViewRowState.Unchanged | DataViewRowState.Added | DataViewRowState.Deleted | DataViewRowState.ModifiedCurrent);
                        if (erows.Length > 0 && erows[0].HasVersion(DataRowVersion.Original))
                        {
                            byte orig = (byte)erows[0]["__pp", DataRowVersion.Original];
                            if (orig <= pk.m_PartialCount)
                                return;    // already loaded
                        }
                        if (dtable.m_EmptyKeys.ContainsKey(pk.m_Def))
                            return;      // already loaded as empty
                        break;
                    case EDbLoadState.Partial:
                        // if respective key not found, then nothing is loaded, or partial nothing was found
                        DataRow[] drows = dtable.Select(pk.m_Select + " AND __pp=1", "", DataViewRowState.Unchanged | DataViewRowState.Added | DataViewRowState.Deleted | DataViewRowState.ModifiedCurrent);
                        if (drows.Length == 0)
                            return;                 // already loaded
                        break;
                }
            }

            DbCmd cmd = new DbCmd(this, DbCmdType.ReadRows);
            cmd.m_Pk = pk;
            // Without a connection, ProcessCommand handles the command directly, and it is counted
            // only if the table has a connection afterwards; with a connection, the command is
            // queued on m_Cmds and counted.
            if (dtable.m_Con == null)
            {
                DbMain.ProcessCommand(dtable, cmd);
                if (dtable.m_Con != null)
                    m_CmdCount++;
                return;
            }
            else
            {
                dtable.m_Cmds.Add(cmd);
                m_CmdCount++;
            }
        }  // ReadRows

        public void ReadColumns(string table_name, string columns)
        {
            DbDataTable dtable = DbMain.GetTable(table_name);

            // no load for following types
            if (dtable == null)
                return;

            if (dtable.m_LoadState == EDbLoadState.All ||
                dtable.m_LoadState == EDbLoadState.External)
                return;

            DbMap map = new DbMap(dtable, columns);
            if (!map.m_NeedLoad)
                return;

            DbCmd cmd = new DbCmd(this, DbCmdType.ReadColumns);
            cmd.m_Map = map;
            if (dtable.m_Con == null)
            {
                DbMain.ProcessCommand(dtable, cmd);
                if (dtable.m_Con != null)
                    m_CmdCount++;
                return;
            }

            dtable.m_Cmds.Add(cmd);
            m_CmdCount++;
        } // ReadColumns

        public void ReadPk(DbDataTable table, int count)
        {
            DbCmd cmd = new DbCmd(this, DbCmdType.ReadPk);

            cmd.m_PkCount = count;
            // Unlike ReadRows and ReadColumns, ReadPk always counts its command, whether it is
            // processed now or queued.
            m_CmdCount++;

            if (table.m_Con == null)
                DbMain.ProcessCommand(table, cmd);
            else
                table.m_Cmds.Add(cmd);

        }

    }
}

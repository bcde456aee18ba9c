/*
 * Holds the working types of the data layer. DbMap chooses which scheme types of a table take part
 * in a load or a write, DbDataRelation links tables through parsed column or value conditions, and
 * DbSaveItem with DbSave turn the pending changes of a data set into device requests inside one
 * transaction. DbTable, DbColumn and DbEnumItem describe the scheme as XML-serializable data.
 * DbMap marks types through the m_TmpFlag field shared on each DbBasicType and then packs the
 * marked ones into parallel arrays, so one map must be finished before another map of the same
 * table is built. DbSave is a state machine driven by ProcessEvent, which runs once per device
 * reply and matches DbExternal.m_Ref against the references of its outstanding requests.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Xml.Serialization;

namespace Wrapper {
    /// <summary>
    /// m_Ids holds indexes into table.m_Types and m_Orders holds the device column order of the
    /// same types, position for position. m_NeedLoad tells whether the map asks for anything beyond
    /// what is already loaded.
    /// </summary>
    public class DbMap {
        public int[] m_Orders;
        public int[] m_Ids;
        public bool m_NeedLoad;

        static char[] m_Sep = { ',', ';' };

        /// <summary>
        /// def lists column names separated by commas or semicolons, and primary-key and
        /// time-condition types are always flagged. Under a partial load a named column is flagged
        /// only if it is not yet present, and when nothing new is needed the constructor returns
        /// with m_Orders and m_Ids left null. Example: the key type K is present and def is "A;B",
        /// with A present and B not. Only B is added, and the arrays hold K, any time-condition
        /// type, and B.
        /// </summary>
        public DbMap(DbDataTable table, string def) {
            m_NeedLoad = false;

            foreach (DbBasicType type in table.m_Types) {
                type.m_TmpFlag = type.m_DbColumn.PrimaryKey ||
                    type.m_DbColumn.TimeCond;
            }

            if (def != null && def.Length > 0) {
                string[] strings = def.Split(m_Sep);
                foreach (string s in strings) {
                    // Names that are not columns of the table are skipped without error, and names
                    // are not trimmed.
                    int i = table.Columns.IndexOf(s);
                    if (i >= 0) {
                        DbDataColumn column = (DbDataColumn)table.Columns[i];
                        if (column.m_DbType != null) { // not TC
                            if (table.m_LoadState != EDbLoadState.Partial ||
                                !column.m_DbType.m_Present) {
                                column.m_DbType.m_TmpFlag = true;
                                m_NeedLoad = true;
                            }
                        }
                    }
                }
            }

            // Outside a partial load the map always loads and builds arrays, even when def named
            // nothing, so at least the key and time-condition types are fetched.
            if (table.m_LoadState == EDbLoadState.Partial && !m_NeedLoad) {
                return;
            }
            m_NeedLoad = true;
            CreateArrays(table);
        }

        /// <summary>
        /// Flags each non-key type that has columns (m_StartIndex &gt;= 0) and has a value worth
        /// writing. With orig that is any column whose current value differs from its Original
        /// version, and without orig it is any non-DBNull column. Key and time-condition types are
        /// not flagged here, unlike the table constructor. The Modified check matters because
        /// reading the Original version of an Added row throws.
        /// </summary>
        public DbMap(DataRow row, bool orig) {
            if (orig && row.RowState != DataRowState.Modified) {
                throw new Exception("When creating map from DataRow, " +
                    "it's state has to be set to Modified.");
            }

            m_NeedLoad = false;

            DbDataTable table = (DbDataTable)row.Table;

            foreach (DbBasicType type in table.m_Types) {
                type.m_TmpFlag = false;
                if (!type.m_DbColumn.PrimaryKey &&
                    type.m_StartIndex >= 0) {
                    if (orig) {
                        for (int i = type.m_StartIndex; i < type.m_EndIndex;
                            i++) {
                            if (!row[i, DataRowVersion.Original].Equals(row[i])){
                                type.m_TmpFlag = true;
                                m_NeedLoad = true;
                                break;
                            }
                        }
                    } else {
                        for (int i = type.m_StartIndex; i < type.m_EndIndex;
                            i++) {
                            if (row[i].GetType() != typeof(System.DBNull)) {
                                type.m_TmpFlag = true;
                                m_NeedLoad = true;
                                break;
                            }
                        }
                    }
                }
            }
            CreateArrays(table);
        }

        /// <summary>
        /// Flags each non-key type whose current values differ between the two rows. Key types are
        /// never flagged, so the arrays cover only data columns.
        /// </summary>
        public DbMap(DataRow old_row, DataRow new_row) {
            if (old_row.Table != new_row.Table) {
                throw new Exception("When creating map from 2 DataRows, " +
                    "it has to have the same table.");
            }

            m_NeedLoad = false;

            DbDataTable table = (DbDataTable)old_row.Table;

            foreach (DbBasicType type in table.m_Types) {
                type.m_TmpFlag = false;
                if (!type.m_DbColumn.PrimaryKey) {
                    for (int i = type.m_StartIndex; i < type.m_EndIndex; i++) {
                        if (!old_row[i].Equals(new_row[i])) {
                            type.m_TmpFlag = true;
                            m_NeedLoad = true;
                            break;
                        }
                    }
                }
            }
            CreateArrays(table);
        }

        /// <summary>
        /// Needs m_Ids to be built: the early-return path of the first constructor leaves it null.
        /// Key and time-condition types are always flagged, together with each listed type that is
        /// still missing (or every listed type outside a partial load). The arrays are rebuilt only
        /// when some listed data type is already present and must drop out; otherwise the old
        /// arrays stay. Example, under a partial load with ids [K, A, B], A present and B not: A
        /// sets create_arrays, B sets m_NeedLoad, and the new arrays hold K, the time-condition
        /// type and B.
        /// </summary>
        public void UpdateArrays(DbDataTable table) {
            bool create_arrays = false;

            m_NeedLoad = false;
            foreach (DbBasicType type in table.m_Types) {
                type.m_TmpFlag = type.m_DbColumn.PrimaryKey ||
                    type.m_DbColumn.TimeCond;
            }
            foreach (int i in m_Ids) {
                if (i >= 0 && i < table.m_Types.Count) {
                    DbBasicType type = table.m_Types[i];
                    if (table.m_LoadState != EDbLoadState.Partial ||
                        !type.m_Present) {
                        type.m_TmpFlag = true;
                        m_NeedLoad = true;
                    } else if (!type.m_DbColumn.PrimaryKey &&
                        !type.m_DbColumn.TimeCond) {
                        create_arrays = true;
                    }
                }
            }
            if (table.m_LoadState == EDbLoadState.Partial && !m_NeedLoad) {
                return ;
            }
            m_NeedLoad = true;
            if (create_arrays) {
                CreateArrays(table);
            }
        }

        /// <summary>
        /// Two passes over m_Types: the first counts flagged types to size the arrays, and the
        /// second fills them in m_Types order, so m_Ids ascends.
        /// </summary>
        private void CreateArrays(DbDataTable table) {
            int count = 0;
            foreach (DbBasicType type in table.m_Types) {
                if (type.m_TmpFlag) {
                    count++;
                }
            }
            m_Orders = new int[count];
            m_Ids = new int[count];

            count = 0;
            int i = 0;
            foreach (DbBasicType type in table.m_Types) {
                if (type.m_TmpFlag) {
                    m_Ids[count] = i;
                    m_Orders[count] = type.m_DbColumn.Order;
                    count++;
                }
                i++;
            }
        }

        /// <summary>
        /// After a load, marks each mapped type present, and switches the table to EDbLoadState.All
        /// once every type is present. Nothing here ever moves the state back.
        /// </summary>
        public void UpdatePresent(DbDataTable table) {
            foreach (int i in m_Ids) {
                if (i>=0 && i<table.Columns.Count) {
                    table.m_Types[i].m_Present = true;
                }
            }

            bool all = true;
            foreach (DbBasicType type in table.m_Types) {
                if (!type.m_Present) {
                    all = false;
                    break;
                }
            }

            if (all) {
                table.m_LoadState = EDbLoadState.All;
            }
        }

    }

    /// <summary>
    /// A relation held in the owning table's m_Relations that points to Table. Each Select entry
    /// pairs a column RefIndex of Table with either a column of the owning table (Index) or a fixed
    /// Value (Index -1). Each Set entry gives a value for a column of Table.
    /// </summary>
    public class DbDataRelation {
        public DbDataTable Table;
        public List<DbRelSelect> Select;
        public List<DbRelSet> Set;

        /// <summary>
        /// Set stays null until a value is added, so readers must expect a null Set.
        /// </summary>
        public DbDataRelation() {
            Select = new List<DbRelSelect>();
        }

        /// <summary>
        /// Unknown column names are ignored, and nothing is added for them.
        /// </summary>
        public void SetVal(string col, string val) {
            int index = Table.Columns.IndexOf(col);
            if (index < 0) {
                return ;
            }
            DbRelSet rel_set = new DbRelSet();

            rel_set.Index = index;
            rel_set.Value = val;

            if (Set == null) {
                Set = new List<DbRelSet>();
            }
            Set.Add(rel_set);
        }

        /// <summary>
        /// Only relations with exactly one select condition can be returned, whose own column is
        /// col and whose referenced column is ref_col. A missing table or column gives null.
        /// </summary>
        public static DbDataRelation FindRel(DbDataSet data_set, string table,
            string ref_table, string col, string ref_col) {
            DbDataTable tab = data_set.FindTable(table);
            if (tab == null) {
                return null;
            }
            int index = tab.Columns.IndexOf(col);
            if (index < 0) {
                return null;
            }
            foreach (DbDataRelation rel in tab.m_Relations) {
                if (rel.Table.TableName == ref_table &&
                    rel.Select.Count == 1 && rel.Select[0].Index == index) {
                    int i = rel.Table.Columns.IndexOf(ref_col);
                    if (i == rel.Select[0].RefIndex) {
                        return rel;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// All three separators split alike, so "c:A=RA;v:5=RB" gives the triples (c, A, RA) and
        /// (v, 5, RB).
        /// </summary>
        static char[] m_Sep ={ ':', '=', ';' };

        /// <summary>
        /// select holds triples of kind, own column or literal value, and referenced column: "c"
        /// takes a column of table and "v" takes a fixed value. set holds column-value pairs for
        /// tab_ref. A part count not divisible by three (or two for set), or an unknown kind,
        /// throws. An unknown table or column name returns quietly, and then no relation is added,
        /// since the add happens only at the end. Example: "c:Id=ParentId" sets RefIndex to
        /// ParentId's index in tab_ref and Index to Id's index in table.
        /// </summary>
        public static void New(DbDataSet data_set, string table,
            string tab_ref, string select, string set) {
            DbDataTable tab = data_set.FindTable(table);
            DbDataTable tab_r = data_set.FindTable(tab_ref);
            if (tab == null || tab_r == null) {
                return;
            }

            DbDataRelation rel = new DbDataRelation();
            rel.Table = tab_r;

            string[] strs;
            strs = select.Split(m_Sep);
            if (strs.Length % 3 != 0) {
                throw new Exception("Bad relation format");
            }

            for (int ii = 0; ii < strs.Length;ii+=3) {
                bool value;
                if (strs[ii] == "c") {
                    value = false;
                } else if (strs[ii] == "v") {
                    value = true;
                } else {
                    throw new Exception("Bad relation format");
                }

                int i = tab_r.Columns.IndexOf(strs[ii + 2]);
                if (i < 0) {
                    return;
                }

                DbRelSelect rel_select = new DbRelSelect();

                rel_select.RefIndex = i;

                if (value) {
                    rel_select.Index = -1;
                    rel_select.Value = strs[ii + 1];
                } else {
                    rel_select.Index = tab.Columns.IndexOf(strs[ii + 1]);
                    if (rel_select.Index < 0) {
                        return;
                    }
                }
                rel.Select.Add(rel_select);
            }

            // An empty set string leaves Set null.
            if (set.Length > 0) {
                rel.Set = new List<DbRelSet>();
                strs = set.Split(m_Sep);
                if (strs.Length % 2 != 0) {
                    throw new Exception("Bad relation format");
                }

                for (int ii = 0; ii < strs.Length; ii += 2) {
                    int i = tab_r.Columns.IndexOf(strs[ii]);
                    if (i < 0) {
                        return;
                    }

                    DbRelSet rel_set = new DbRelSet();

                    rel_set.Index = i;
                    rel_set.Value = strs[ii + 1];

                    rel.Set.Add(rel_set);
                }
            }

            tab.m_Relations.Add(rel);
        }
    }

    /// <summary>
    /// One pending request of a table, with its command type, key, column map and collected
    /// notification payloads.
    /// </summary>
    public class DbCmd {
        public DbCmdType m_Type;
        public DbPrimaryKey m_Pk;
        public DbRequest m_Request;
        public DbMap m_Map;
        public List<byte[]> m_NotifyList;
        public int m_PkCount;

        public DbCmd(DbRequest req, DbCmdType type) {
            m_Request = req;
            m_Type = type;
        }
    }

    public class DbCon {
        public int m_ActWrapRef;
        public DbConState m_State;
        public DbCmd m_Cmd;
    }

    /// <summary>
    /// One row change ready to send: the action, the serialized key and record, the device column
    /// orders for updates, and the time condition read from the orig column (-1 when the table has
    /// none).
    /// </summary>
    public class DbSaveItem {
        public DbSaveAction m_Action;
        public byte[] m_Key;
        public byte[] m_Rec;
        public int[] m_Orders;
        public int m_TableId;
        public int m_Timecond;
        public bool m_SetTc;
        public bool m_LocalDb;

        /// <summary>
        /// Added rows become an Insert carrying the whole record, Deleted rows a Delete carrying
        /// the key and original time condition, and Modified rows an Update carrying only the
        /// changed types. Returns null for unchanged rows and for updates that serialize to
        /// nothing, and SendCommand skips those. m_SetTc records that the time-condition column was
        /// changed locally, so DbSave copies it into the orig column after the commit.
        /// </summary>
        public static DbSaveItem Create(DataRow row) {
            if (row.RowState == DataRowState.Unchanged ||
                row.RowState == DataRowState.Unchanged) {
                return null;
            }

            DbSaveItem item = new DbSaveItem();
            DbDataTable table = (DbDataTable)row.Table;

            item.m_SetTc = false;
            item.m_TableId = table.m_DbTable.Id;
            item.m_Timecond = -1;
            item.m_LocalDb = table.m_LocalDb;

            switch (row.RowState) {
                case DataRowState.Added:
                    item.m_Action = DbSaveAction.Insert;
                    item.m_Rec = DbMain.Serialize(row, null);
                    if (table.m_TcIndex!=-1 && !row[table.m_TcIndex].Equals(
                        row[table.m_TcOrigIndex])) {
                        item.m_SetTc = true;
                    }
                    break;

                case DataRowState.Deleted:
                    // A deleted row has no current values, so the delete is undone to read the
                    // key, then done again. The lock keeps tab_ColumnChanged from sending
                    // auto-updates while the row is restored.
                    DbMain.m_ChangesLocked = true;
                    item.m_Action = DbSaveAction.Delete;

                    row.RejectChanges();
                    item.m_Key = DbPrimaryKey.SerializeKey(row);
                    if (table.m_TcOrigIndex != -1) {
                        // The orig column stores the time condition as a boxed decimal, so it is
                        // unboxed before being narrowed.
                        item.m_Timecond = (int)(decimal)row[
                            table.m_TcOrigIndex];
                    }
                    // Temporarily mask the row removal for the ADO.NET,
                    // because the server does it automatically via notify.
                    row.Delete();
                    DbMain.m_ChangesLocked = false;
                    break;

                case DataRowState.Modified:
                    item.m_Action = DbSaveAction.Update;
                    item.m_Key = DbPrimaryKey.SerializeKey(row);
                    // With orig set, only types whose current values differ from Original are
                    // serialized, so unchanged columns are not resent.
                    DbMap map = new DbMap(row, true);
                    item.m_Rec = DbMain.Serialize(row, map.m_Ids);
                    if (item.m_Rec != null && item.m_Rec.Length > 0) {
                        if (table.m_TcOrigIndex != -1) {
                            item.m_Timecond = (int)(decimal)row[
                                table.m_TcOrigIndex];
                        }
                        item.m_Orders = map.m_Orders;
                        if (table.m_TcIndex != -1 && !row[table.m_TcIndex].Equals(
                            row[table.m_TcOrigIndex])) {
                            item.m_SetTc = true;
                        }
                    } else {
                        item = null;
                    }
                    break;
            }
            return item;
        }

        /// <summary>
        /// Issues the matching device call inside transaction tran and returns the request
        /// reference that DbSave later compares with DbExternal.m_Ref. An action outside the three
        /// cases returns 0.
        /// </summary>
        public int SendReq(int tran) {
            switch (m_Action) {
                case DbSaveAction.Insert:
                    return DbExternal.Insert(m_LocalDb, DbConst.Save, tran,
                        m_TableId, m_Rec);

                case DbSaveAction.Delete:
                    return DbExternal.Delete(m_LocalDb, DbConst.Save, tran, m_TableId,
                        m_Timecond, m_Key);

                case DbSaveAction.Update:
                    return DbExternal.Update(m_LocalDb, DbConst.Save, tran,
                        m_TableId, m_Timecond, m_Key, m_Orders, m_Rec);

                default:
                    return 0;
            }
        }
    }

    /// <summary>
    /// Writes every pending change of the active or local data set in one device transaction, with
    /// up to MAX_CMD requests in flight. BeginTran waits for the transaction and Send (the default
    /// branch) refills each slot as its reply arrives. WaitCommands drains the remaining slots,
    /// EndTran waits for the commit reply, and then the save is Finished. m_ActTab and m_ActRow
    /// form the cursor over tables and rows, and m_Refs holds each slot's request reference, with
    /// -1 for a free slot.
    /// </summary>
    public class DbSave {
        public const int MAX_CMD = 10;
        public DbSaveState m_State;
        public string m_Error;
        public int m_Tran;
        public List<DataRow> m_SetTc;
        public int m_ActTab;
        public int m_ActRow;
        public int[] m_Refs;
        public WrapperVoidDel m_Done;
        public bool m_LocalDb;

        /// Control functions
        private WrapperIntDel m_SetProgressBarValue;
        private WrapperIntDel m_SetProgressBarMaximum;
        private WrapperRetIntDel m_GetProgressBarValue;
        private WrapperRetIntDel m_GetProgressBarMaximum;
        private WrapperVoidDel m_IncProgressBarValue;

        public bool Finished {
            get {
                return this.m_State == DbSaveState.Finished;
            }
        }

        /// <summary>
        /// Every progress callback must be non-null, while done may be null. When the chosen data
        /// set is null or has no changes, the save is Finished at once and no transaction starts.
        /// Otherwise BeginTran is requested and its reference is kept in slot 0.
        /// </summary>
        public DbSave(bool local_db, WrapperVoidDel done,
            WrapperIntDel setProgressBarValue,
            WrapperIntDel setProgressBarMaximum,
            WrapperRetIntDel getProgressBarValue,
            WrapperRetIntDel getProgressBarMaximum,
            WrapperVoidDel incProgressBarValue) {

            /// Check input
            CommonUtils.Utils.CheckNullParameters(new CommonUtils.Utils.
                ParamDef("setProgressBarValue", setProgressBarValue));
            CommonUtils.Utils.CheckNullParameters(new CommonUtils.Utils.
                ParamDef("setProgressBarMaximum", setProgressBarMaximum));
            CommonUtils.Utils.CheckNullParameters(new CommonUtils.Utils.
                ParamDef("getProgressBarValue", getProgressBarValue));
            CommonUtils.Utils.CheckNullParameters(new CommonUtils.Utils.
                ParamDef("getProgressBarMaximum", getProgressBarMaximum));
            CommonUtils.Utils.CheckNullParameters(new CommonUtils.Utils.
                ParamDef("incProgressBarValue", incProgressBarValue));

            this.m_IncProgressBarValue = incProgressBarValue;
            this.m_GetProgressBarValue = getProgressBarValue;
            this.m_GetProgressBarMaximum = getProgressBarMaximum;
            this.m_SetProgressBarMaximum = setProgressBarMaximum;
            this.m_SetProgressBarValue = setProgressBarValue;
            this.m_SetProgressBarValue(0);
            this.m_Done = done;

            this.m_LocalDb = local_db;

            if (local_db) {
                if (DbMain.m_LocalDb == null ||
                    !DbMain.m_LocalDb.HasChanges()) {
                    this.m_State = DbSaveState.Finished;
                    return;
                }
            } else {
                if (DbMain.m_ActDb == null || !DbMain.m_ActDb.HasChanges()) {
                    this.m_State = DbSaveState.Finished;
                    return;
                }
            }

            this.m_Tran = -1;
            this.m_SetTc = new List<DataRow>();
            this.m_Refs = new int[MAX_CMD];
            this.m_Refs[0] = DbExternal.BeginTran(m_LocalDb, DbConst.Save);
            this.m_State = DbSaveState.BeginTran;
        }

        /// <summary>
        /// Used on error paths and after the commit reply. A transaction whose end has not yet been
        /// requested (m_Tran still set) is ended with the true flag, then the state becomes
        /// Finished and done is called.
        /// </summary>
        public void Finish() {
            if (this.m_Tran != -1) {
                DbExternal.EndTran(m_LocalDb, DbConst.Save, this.m_Tran, true);
                this.m_Tran = -1;
            }
            this.m_State = DbSaveState.Finished;
            if (this.m_Done != null) {
                this.m_Done();
            }
        }

        /// <summary>
        /// Moves the cursor on until a row yields a save item, sends it with its reference stored
        /// in slot index, and returns true. The row index is advanced before Create, so each row is
        /// visited once. Past the last table it switches to WaitCommands and returns false, and
        /// every later call returns false at once.
        /// </summary>
        public bool SendCommand(int index) {
            DbDataSet data_set = DbMain.GetDataSet(this.m_LocalDb);
            while (m_ActTab < data_set.Tables.Count) {
                DbDataTable table = (DbDataTable)data_set.Tables[m_ActTab];
                while (m_ActRow < table.Rows.Count) {
                    DataRow row = table.Rows[m_ActRow++];
                    DbSaveItem item = DbSaveItem.Create(row);
                    if (item != null) {
                        if (item.m_SetTc) {
                            m_SetTc.Add(row);
                        }
                        m_Refs[index] = item.SendReq(m_Tran);
                        return true;
                    }
                }
                m_ActRow = 0;
                m_ActTab++;
            }
            this.m_State = DbSaveState.WaitCommands;
            return false;
        }

        public void ProcessEvent() {
            switch (this.m_State) {
                // Replies with other references are ignored until the BeginTran reply arrives.
                case DbSaveState.BeginTran:
                    if (DbExternal.m_Ref == this.m_Refs[0]) {
                        if (DbExternal.m_Error != null) {
                            this.m_Error = "BeginTran failed: " +
                                DbExternal.m_Error;
                            this.Finish();
                            return;
                        }
                        this.m_Tran = DbExternal.m_Tran;

                        int cnt;
                        DbDataSet data_set;

                        data_set = DbMain.GetDataSet(this.m_LocalDb);
                        // Every row that is not Unchanged counts toward the progress maximum,
                        // including updates that later prove to have nothing to send.
                        cnt = 0;

                        foreach (DbDataTable table in data_set.Tables) {
                            foreach (DataRow row in table.Rows) {
                                if (row.RowState != DataRowState.Unchanged) {
                                    cnt++;
                                }
                            }
                        }
                        this.m_State = DbSaveState.Send;
                        this.m_ActTab = 0;
                        this.m_ActRow = 0;
                        this.m_SetProgressBarMaximum(cnt);
                        this.m_SetProgressBarValue(0);
                        int i = 0;
                        // Fills up to MAX_CMD slots and stops early when rows run out. Example:
                        // with three pending rows, slots 0 to 2 are filled, the fourth call
                        // returns false, and i ends at 3.
                        for (; i < MAX_CMD; i++) {
                            this.m_Refs[i] = -1;
                        }
                        for (i = 0; i < MAX_CMD; i++) {
                            if (!this.SendCommand(i)) {
                                break;
                            }
                        }
                        // When no row produced a request, the transaction end is requested at once
                        // with the true flag. The EndTran reply then runs the same accept path as
                        // a normal commit.
                        if (i == 0 && this.m_State ==
                            DbSaveState.WaitCommands) {
                            this.m_Refs[0] = DbExternal.EndTran(m_LocalDb,
                                -1, this.m_Tran, true);
                            this.m_Tran = -1;
                            this.m_State = DbSaveState.EndTran;
                        }
                    }
                    break;

                case DbSaveState.EndTran:
                    if (this.m_Refs[0] == DbExternal.m_Ref) {
                        // An earlier error is kept, and a commit failure leaves the local changes
                        // pending. On success each row's time condition is copied into the
                        // read-only orig column, with ReadOnly lifted just for the write.
                        // AcceptChanges then clears the row states and removes rows held as
                        // Deleted.
                        if (this.m_Error == null && DbExternal.m_Error != null) {
                            this.m_Error = "EndTran failed: " +
                                DbExternal.m_Error;
                        } else {
                            foreach (DataRow row in this.m_SetTc) {
                                DbDataTable table = (DbDataTable)row.Table;
                                table.Columns[table.m_TcOrigIndex].
                                    ReadOnly = false;
                                row[table.m_TcOrigIndex] = row[
                                    table.m_TcIndex];
                                table.Columns[table.m_TcOrigIndex].
                                    ReadOnly = true;
                            }

                            if (this.m_LocalDb) {
                                DbMain.m_LocalDb.AcceptChanges();
                            } else {
                                DbMain.m_ActDb.AcceptChanges();
                            }
                        }
                        this.Finish();
                    }
                    break;

                case DbSaveState.WaitCommands:
                    // Any error reply while draining ends the save through Finish, which also ends
                    // the still-open transaction.
                    if (this.m_Error == null && DbExternal.m_Error != null) {
                        this.m_Error = "Command failed: " + DbExternal.m_Error;
                        this.Finish();
                        break;
                    }
                    // Frees the replying slot, advances progress, and sets wait to false if any
                    // other slot is still busy. wait stays true only when every slot is free.
                    bool wait = true;
                    int j;
                    for (j = 0; j < MAX_CMD; j++) {
                        if (this.m_Refs[j] == DbExternal.m_Ref) {
                            this.m_Refs[j] = -1;
                            if (this.m_GetProgressBarValue() <
                                this.m_GetProgressBarMaximum()) {
                                this.m_IncProgressBarValue();
                            }
                            if (wait) {
                                continue;
                            }
                            break;
                        }
                        if (this.m_Refs[j] != -1) {
                            wait = false;
                        }
                    }
                    // After the last reply the commit is requested with the false flag, and its
                    // reference goes to slot 0, which the EndTran branch matches.
                    if (wait) {
                        if (this.m_Error == null) {
                            this.m_Refs[0] = DbExternal.EndTran(m_LocalDb,
                                -1, this.m_Tran, false);
                            this.m_Tran = -1;
                            this.m_State = DbSaveState.EndTran;
                        } else {
                            this.Finish();
                        }
                    }
                    break;

                default:
                    // Send state: each matching reply frees its slot, and SendCommand refills that
                    // same slot, so no more than MAX_CMD requests are ever outstanding. When rows
                    // run out the state becomes WaitCommands, and the remaining replies are
                    // handled there.
                    if (this.m_Error == null && DbExternal.m_Error != null) {
                        this.m_Error = "Command failed: " + DbExternal.m_Error;
                        this.Finish();
                        break;
                    }
                    for (int i = 0; i < MAX_CMD; i++) {
                        if (this.m_Refs[i] == DbExternal.m_Ref) {
                            this.m_Refs[i] = -1;
                            if (this.m_GetProgressBarValue() <
                                this.m_GetProgressBarMaximum()) {
                                this.m_IncProgressBarValue();
                            }
                            this.SendCommand(i);
                        }
                    }
                    break;
            }
        }
    }

    /// Describes definition of table. The name and the Id is taken from
    /// SQL server.
    [Serializable]
    public class DbTable {
        [System.Xml.Serialization.XmlAttribute]
        public String Name;

        [System.Xml.Serialization.XmlAttribute]
        public int Id;

        [System.Xml.Serialization.XmlAttribute]
        public Int32 RecordSize;

        [System.Xml.Serialization.XmlAttribute]
        public bool ReadOnly;

        [System.Xml.Serialization.XmlAttribute]
        public bool Volatile;

        [System.Xml.Serialization.XmlAttribute]
        public EDbStorageType Storage;

        public List<DbColumn> Columns;
        /// <summary>
        /// Being internal, it is skipped by XmlSerializer, so after deserialization it holds only
        /// what other code adds.
        /// </summary>
        internal Dictionary<string, DbColumn> ColumnsNames;
        public List<DbRelation> Relations;

        public DbTable()
            : base() {
            Columns = new List<DbColumn>();
            ColumnsNames = new Dictionary<string, DbColumn>();
            Relations = new List<DbRelation>();
        }
    }

    /// Describes column of table
    [Serializable]
    public class DbColumn {
        /// Column name
        [System.Xml.Serialization.XmlAttribute]
        public String Name;

        /// Value passed to FillType funcion
        [System.Xml.Serialization.XmlAttribute]
        public int Order;

        /// Column offset
        [System.Xml.Serialization.XmlAttribute]
        public int Offset;

        /// Column size
        [System.Xml.Serialization.XmlAttribute]
        public int Size;

        /// DB Type.
        [System.Xml.Serialization.XmlAttribute]
        public EDbExternalColumnType Type;

        [System.Xml.Serialization.XmlAttribute]
        public EDbExternalColumnFormat Format;

        [System.Xml.Serialization.XmlAttribute]
        public bool Secured;

        [System.Xml.Serialization.XmlAttribute]
        public int FormatParam;

        [System.Xml.Serialization.XmlAttribute]
        public bool PrimaryKey;

        [System.Xml.Serialization.XmlAttribute]
        public bool TimeCond;

        [System.Xml.Serialization.XmlAttribute]
        public bool AutoFill;

        [System.Xml.Serialization.XmlAttribute]
        public int AutoFillBase;

        [System.Xml.Serialization.XmlAttribute]
        public int DefaultInt;

        [System.Xml.Serialization.XmlAttribute]
        public String DefaultString;

        [System.Xml.Serialization.XmlAttribute]
        public int Group;

        public DbColumn()
            : base() {
        }

        /// <summary>
        /// Compares every scheme field except FormatParam. Group counts only as zero versus
        /// non-zero, so groups 1 and 2 are equal. This is an overload rather than an override of
        /// object.Equals, and a null col throws.
        /// </summary>
        public bool Equals(DbColumn col) {
            if (this.Name != col.Name) {
                return false;
            }
            if (this.Order != col.Order) {
                return false;
            }
            if (this.Offset != col.Offset) {
                return false;
            }
            if (this.Size != col.Size) {
                return false;
            }
            if (this.Type != col.Type) {
                return false;
            }
            if (this.Format != col.Format) {
                return false;
            }
            if (this.PrimaryKey != col.PrimaryKey) {
                return false;
            }
            if (this.TimeCond != col.TimeCond) {
                return false;
            }
            if (this.AutoFill != col.AutoFill) {
                return false;
            }
            if (this.AutoFillBase != col.AutoFillBase) {
                return false;
            }
            if (this.DefaultInt != col.DefaultInt) {
                return false;
            }
            if (this.DefaultString != col.DefaultString) {
                return false;
            }
            if (this.Group == 0 && col.Group != 0 ||
                this.Group != 0 && col.Group == 0) {
                return false;
            }
            if (this.Secured != col.Secured) {
                return false;
            }
            return true;
        }
    }

    /// Class to describe one item of enumeration
    [Serializable]
    public class DbEnumItem {
        [System.Xml.Serialization.XmlAttribute]
        public String Name;

        [System.Xml.Serialization.XmlAttribute]
        public int Value;

        public DbEnumItem()
            :base(){
        }
    }
}

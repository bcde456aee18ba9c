/*
 * Converts between DataRows and the binary primary-key form used with the device, finds rows by
 * key and time condition, and parses textual key definitions. A parsed definition yields a binary
 * key, a filter expression and a scope. Key columns are the m_PkCount consecutive columns starting
 * at m_PkStartIndex, and each of their types is serialized and deserialized with the offset
 * -m_PkOffset.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;

namespace Wrapper {
    /// <summary>
    /// m_Affect tells whether a definition selects one row, some or all, and m_PartialCount how
    /// many leading key columns it fixes. m_Select is the filter expression and m_Def the trimmed
    /// definition rejoined with commas.
    /// </summary>
    public class DbPrimaryKey {
        public EDbPkAffect m_Affect;
        public byte[] m_Bin;
        public int m_PartialCount;
        public string m_Select;
        public string m_Def;

        static char[] m_Sep = { ',', ';' };

        public DbPrimaryKey(DbDataTable table, string def) {
            this.Create(table, def, true, true);
        }

        public DbPrimaryKey(DbDataTable table, string def, bool bin,
            bool select) {
            this.Create(table, def, bin, select);
        }

        public static byte[] SerializeKey(DataRow row) {
            DbDataTable table = (DbDataTable)row.Table;

            // The stream is sized to m_PkSize up front, so the result is at least m_PkSize bytes,
            // zero-filled where types write nothing.
            System.IO.MemoryStream ms = new System.IO.MemoryStream(
                table.m_PkSize);
            System.IO.BinaryWriter wr = new System.IO.BinaryWriter(ms);

            ms.SetLength(table.m_PkSize);
            for (int i = 0; i < table.m_PkCount; i++) {
                DbDataColumn column = (DbDataColumn)table.Columns[
                    i + table.m_PkStartIndex];
                column.m_DbType.Serialize(wr, row, -(table.m_PkOffset), false);
            }
            byte[] res = ms.ToArray();

            wr.Close();
            ms.Close();

            return res;
        }

        /// <summary>
        /// Reads the key columns from pk into row. For tables with a time condition it then decodes
        /// tc as a little-endian unsigned 32-bit value and writes it to the time-condition column
        /// and its orig copy. Returns false if any type throws or if tc is not exactly 4 bytes; on
        /// that early return the key columns are already written. Example: {1,0,0,0} gives 1 and
        /// {0,1,0,0} gives 256.
        /// </summary>
        public static bool DeserializeKey(DataRow row, byte[] pk, byte[] tc) {
            DbDataTable table = (DbDataTable)row.Table;

            System.IO.MemoryStream ms = new System.IO.MemoryStream(pk);
            System.IO.BinaryReader rd = new System.IO.BinaryReader(ms);
            bool res = true;

            try {

                for (int i = 0; i < table.m_PkCount; i++) {
                    DbDataColumn column = (DbDataColumn)table.Columns[
                        i + table.m_PkStartIndex];
                    column.m_DbType.Deserialize(rd, row,
                        -(table.m_PkOffset), false);
                }
                if (table.m_TcIndex >= 0) {
                    if (tc == null || tc.Length != 4) {
                        return false;
                    }
                    uint tmp0 = tc[0];
                    uint tmp1 = tc[1];
                    uint tmp2 = tc[2];
                    uint tmp3 = tc[3];
                    uint tmp = (tmp0) + (tmp1 << 8) +
                        (tmp2 << 16) + (tmp3 << 24);
                    row[table.m_TcIndex] = tmp;
                    if (table.m_TcOrigIndex >= 0) {
                        row[table.m_TcOrigIndex] = row[table.m_TcIndex];
                    }
                }
            } catch {
                res = false;
            }
            ms.Close();
            ms.Dispose();

            return res;
        }

        public static DataRow FindRow(DataRow row, bool want_deleted) {
            return FindRow((DbDataTable)row.Table, row, want_deleted);
        }

        /// <summary>
        /// Matches row's current key values against each candidate. Modified and Deleted candidates
        /// are compared through their Original version, so a locally edited key still matches. With
        /// a time condition, that must match too, read from the orig column when there is one. An
        /// Added match is returned at once unless want_deleted is set; then the scan goes on,
        /// prefers any other matching row and returns the Added one only as a fallback. row may
        /// come from another table, which throws when table has a time condition and row's table
        /// has none.
        /// </summary>
        public static DataRow FindRow(DbDataTable table, DataRow row,
            bool want_deleted) {
            DataRow res = null;

            int time_index_orig = -1;
            int time_index_row = -1;

            if (table.m_TcOrigIndex != -1) {
                time_index_orig = table.m_TcOrigIndex;
            } else {
                time_index_orig = table.m_TcIndex;
            }

            if (time_index_orig != -1) {
                DbDataTable row_table = (DbDataTable)row.Table;
                if (row_table.m_TcOrigIndex != -1) {
                    time_index_row = row_table.m_TcOrigIndex;
                } else if (row_table.m_TcIndex != -1) {
                    time_index_row = row_table.m_TcIndex;
                } else {
                    throw new SystemException(
                        "Invalid time condition definition!");
                }
            }

            foreach (DataRow r in table.Rows) {
                if (want_deleted || r.RowState != DataRowState.Deleted) {
                    int end = table.m_PkStartIndex + table.m_PkCount;
                    int i = table.m_PkStartIndex;
                    for (; i < end; i++) {
                        if (r.RowState == DataRowState.Modified ||
                            r.RowState == DataRowState.Deleted) {
                            bool eq = row[i].Equals(r[i,
                                DataRowVersion.Original]);
                            if (eq) {
                                continue;
                            } else {
                                break;
                            }
                        } else {
                            bool eq = row[i].Equals(r[i]);
                            if (!eq) {
                                break;
                            }
                        }
                    }
                    if (i == end) {
                        if (time_index_orig != -1) {
                            bool eq;
                            if (r.RowState == DataRowState.Modified ||
                                r.RowState == DataRowState.Deleted) {
                                eq = row[time_index_row].Equals(r[
                                    time_index_orig, DataRowVersion.Original]);
                            } else {
                                eq = row[time_index_row].Equals(
                                    r[time_index_orig]);
                            }
                            if (!eq) {
                                continue;
                            }

                            if (r.RowState == DataRowState.Added &&
                                want_deleted) {
                                res = r;
                            } else {
                                return r;
                            }
                        } else {
                            if (r.RowState == DataRowState.Added) {
                                if (want_deleted != false) {
                                    res = r;
                                } else {
                                    return r;
                                }
                            } else {
                                return r;
                            }
                        }
                    }
                }
            }
            return res;
        }

        /// <summary>
        /// Copies key columns, and the time condition when dst's table has an orig column, from
        /// version ver of src into dst.
        /// </summary>
        public static void CopyPk(DataRow dst, DataRow src,
            DataRowVersion ver) {
            DbDataTable table = (DbDataTable)dst.Table;

            int end = table.m_PkStartIndex + table.m_PkCount;
            for (int i = table.m_PkStartIndex; i < end; i++) {
                dst[i] = src[i, ver];
            }
            if (table.m_TcOrigIndex != -1) {
                DbDataTable src_table = (DbDataTable)src.Table;
                dst[table.m_TcOrigIndex] = src[src_table.m_TcOrigIndex, ver];
                dst[table.m_TcIndex] = src[src_table.m_TcIndex, ver];
            }
        }

        /// <summary>
        /// def lists key values in key-column order, separated by commas or semicolons, and an
        /// empty def selects all rows. Values beyond m_PkCount are ignored, and fewer values fix a
        /// leading part of the key. Each value is parsed into a scratch row by its column's type,
        /// appended to the filter as Col=value joined by AND, and serialized into m_Bin. A value
        /// that fails to parse makes the key select all rows, with no binary or filter. Example for
        /// key (A,B) on a table without a time condition: "5" gives m_PartialCount 1 and Some,
        /// while "5;7" gives One.
        /// </summary>
        public void Create(DbDataTable table, string def, bool bin,
            bool select) {
            if (def.Length == 0) {
                this.m_Affect = EDbPkAffect.All;
                return;
            }

            int i=0;
            StringBuilder select_builder = null;
            System.IO.MemoryStream ms=null;
            System.IO.BinaryWriter wr=null;
            string[] strings;
            bool error=false;
            bool need_and=false;
            // This row is never added to the table and only holds the parsed values.
            DataRow row = table.NewRow();

            if (bin) {
                this.m_Bin = new byte[table.m_PkSize];
                ms = new System.IO.MemoryStream(this.m_Bin);
                wr = new System.IO.BinaryWriter(ms);
            }

            select_builder = new StringBuilder();
            strings = def.Split(DbPrimaryKey.m_Sep);
            for (i = 0; i < table.m_PkCount && i < strings.Length; i++) {
                strings[i] = strings[i].Trim();
                if (select_builder.Length > 0) {
                    select_builder.Append(',');
                }
                select_builder.Append(strings[i]);
            }
            this.m_Def = select_builder.ToString();
            select_builder.Length = 0;

            for (i = 0; i < table.m_PkCount && i < strings.Length; i++) {
                DbDataColumn column = (DbDataColumn)table.Columns[
                    i + table.m_PkStartIndex];
                if (!column.m_DbType.Parse(row, strings[i])) {
                    error = true;
                    break;
                }

                if (select) {
                    if (need_and) {
                        select_builder.Append(" AND ");
                    } else {
                        need_and = true;
                    }
                    select_builder.Append(column.ColumnName);
                    select_builder.Append('=');
                    DbBasicType.AppendSelect(select_builder,
                        row[column.m_DbType.m_StartIndex]);
                }

                if (bin) {
                    column.m_DbType.Serialize(wr, row, -table.m_PkOffset, false);
                }
            }

            if (bin) {
                ms.Dispose();
            }

            if (error) {
                this.m_Affect = EDbPkAffect.All;
                this.m_Bin = null;
                this.m_PartialCount = 0;
                this.m_Select = null;
                return;
            }

            // A full key gives One only when the table has no time condition, since FindRow also
            // tells rows apart by time condition.
            if (i == table.m_PkCount && table.m_TcIndex == -1) {
                this.m_Affect = EDbPkAffect.One;
            } else {
                this.m_Affect = EDbPkAffect.Some;
            }

            this.m_PartialCount = i;

            if (select) {
                this.m_Select = select_builder.ToString();
            }
        }
    }
}

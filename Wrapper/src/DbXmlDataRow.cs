/*
 * Wraps either one DataRow or an array of rows from a table, so script expressions can read them
 * as a structure by column name or as an array by index. Member access by name works on the first
 * row, index access returns cached single-row wrappers, and MinMax folds a column over the rows.
 * The two constructors fill separate fields: the single-row form sets only m_DataRow, and the
 * array form sets only m_DataRows and m_Table. Most members test those fields to tell the two
 * forms apart.
 */
using System;
using System.Data;

namespace Wrapper
{
    public class DbXmlDataRow : IDbXmlArray, IDbXmlStruct
    {
        DataRow m_DataRow;
        DataRow[] m_DataRows;
        /// <summary>
        /// Wrappers for single rows of m_DataRows, created on first access by Get(decimal) so that
        /// repeated reads of one index return the same object.
        /// </summary>
        DbXmlDataRow[] m_Cache;
        DataTable m_Table;

        public DbXmlDataRow(DataRow data_row)
        {
            m_DataRow = data_row;
        }

        public DbXmlDataRow(DataTable table, DataRow[] data_rows)
        {
            m_DataRows = data_rows;
            m_Table = table;
        }

        /// <summary>
        /// Null for a wrapper built from a single row.
        /// </summary>
        public DataTable Table
        {
            get
            {
                return m_Table;
            }
        }

        /// <summary>
        /// The single-row form returns its row for any index; the array form returns null past the
        /// end, so GetRow(0) on an empty selection is null.
        /// </summary>
        public DataRow GetRow(int index)
        {
            if (m_DataRow != null)
                return m_DataRow;

            if (m_DataRows != null && index < m_DataRows.Length)
                return m_DataRows[index];

            return null;
        }

        /// <summary>
        /// Gives the first row for member access; an empty array fails here, while a wrapper with
        /// neither a row nor an array returns null.
        /// </summary>
        DataRow GetRow()
        {
            if (m_DataRows != null)
            {
                if (m_DataRows.Length <= 0)
                    DbXmlExc.Throw("Index out of bounds");
                return m_DataRows[0];
            }

            return m_DataRow;
        }

        /// <summary>
        /// Reads a column by name from the first row; a missing column fails rather than returning
        /// null.
        /// </summary>
        public object Get(string member)
        {
            DataRow row = GetRow();
            if (row == null)
                DbXmlExc.Throw("Database indexer is empty");
            int col_index = row.Table.Columns.IndexOf(member);
            if (col_index < 0)
                DbXmlExc.Throw("Column '{0}' not defined in table '{1}'", member, row.Table.TableName);
            return row[col_index];
        }

        public void Set(string member, object value)
        {
            DataRow row = GetRow();
            int col_index = row.Table.Columns.IndexOf(member);
            if (col_index < 0)
                DbXmlExc.Throw("Column '{0}' not defined in table '{1}'", member, row.Table.TableName);
            DataColumn col = row.Table.Columns[col_index];
            // Key columns, read-only columns and values whose type differs from the column type
            // are rejected before the write.
            if(col is DbDataColumn && ((DbDataColumn)col).m_Pk)
                DbXmlExc.Throw("Could not set primary key column '{0}'", col.ColumnName);
            if(col.ReadOnly)
                DbXmlExc.Throw("Could not set read-only column '{0}'", col.ColumnName);
            if (value.GetType() != row.Table.Columns[col_index].DataType)
                DbXmlExc.Throw("Differnt types in column '{0}'. Column is '{1}' and value is '{2}'", row.Table.Columns[col_index].ColumnName, row.Table.Columns[col_index].DataType, value.GetType());

            row[col_index] = value;
            row.EndEdit();
        }

        public bool Has(string member)
        {
            DataRow row = GetRow();
            return row.Table.Columns.IndexOf(member) >= 0;
        }

        /// <summary>
        /// The bounds check uses the decimal before truncation, so 1.5 passes and reads row 1. A
        /// single-row wrapper accepts only 0 and returns itself.
        /// </summary>
        public object Get(decimal index)
        {
            if (m_DataRows != null)
            {
                if (index < 0 || index >= m_DataRows.Length)
                    DbXmlExc.Throw("Index out of bounds");
                if (m_Cache == null)
                    m_Cache = new DbXmlDataRow[m_DataRows.Length];
                int int_index = (int)index;
                if (m_Cache[int_index] == null)
                    m_Cache[int_index] = new DbXmlDataRow(m_DataRows[int_index]);
                return m_Cache[int_index];
            }
            if (index != 0)
                DbXmlExc.Throw("Index out of bounds");
            return this;
        }

        public void Set(decimal index, object value)
        {
            DbXmlExc.Throw("Could not set DbXmlDataRow");
        }

        /// <summary>
        /// Gives 0 when the wrapper holds neither a row nor an array, as after a failed select.
        /// </summary>
        public decimal Length
        {
            get
            {
                if (m_DataRows != null)
                    return m_DataRows.Length;
                if (m_DataRow != null)
                    return 1;
                return 0;
            }
        }

        public override string ToString()
        {
            if (m_DataRows != null)
                return string.Format("{0} row(s) form '{1}'", m_DataRows.Length, m_Table.TableName);
            return string.Format("1 row form '{0}'", m_DataRow.Table.TableName);
        }

        /// <summary>
        /// In array form, checks the column and that def has exactly its type, returns def when
        /// there are no rows, and otherwise compares the values. A single-row wrapper just returns
        /// its own cell and ignores def and min.
        /// </summary>
        public object MinMax(string column, object def, bool min)
        {
            if (m_Table != null)
            {
                int i = m_Table.Columns.IndexOf(column);
                if (i < 0)
                    DbXmlExc.Throw("Column '{0}' does not belong to the table '{1}'", column, m_Table.TableName);
                Type type = m_Table.Columns[i].DataType;

                if (def.GetType() != type)
                    DbXmlExc.Throw("Differnt types in Default and Column. Column is '{0}' and Default is '{1}'", type, def.GetType());
                if (m_DataRows.Length == 0)
                    return def;

                // Strings are compared with String.CompareTo, which is culture sensitive; a null
                // cell reads as an empty string and takes part as "".
                if (m_Table.Columns[i].DataType == typeof(string))
                {
                    string sel_val = null;
                    if (min)
                    {
                        foreach (DataRow row in m_DataRows)
                        {
                            string val = row[i].ToString();
                            if (sel_val == null)
                                sel_val = val;
                            else if (val.CompareTo(sel_val) < 0)
                                sel_val = val;
                        }
                    }
                    else
                    {
                        foreach (DataRow row in m_DataRows)
                        {
                            string val = row[i].ToString();
                            if (sel_val == null)
                                sel_val = val;
                            else if (val.CompareTo(sel_val) > 0)
                                sel_val = val;
                        }
                    }
                    return sel_val;
                }
                else if (m_Table.Columns[i].DataType == typeof(decimal))
                {
                    // Null cells are skipped, and if every cell is null the start value is
                    // returned: decimal.MaxValue for min and decimal.MinValue for max. Values 4,
                    // null and 9 give 4 for min and 9 for max.
                    decimal sel_val;
                    if (min)
                    {
                        sel_val = decimal.MaxValue;
                        foreach (DataRow row in m_DataRows)
                        {
                            if (row.IsNull(i))
                                continue;
                            decimal val = (decimal)row[i];
                            if (val < sel_val)
                                sel_val = val;
                        }

                    }
                    else
                    {
                        sel_val = decimal.MinValue;
                        foreach (DataRow row in m_DataRows)
                        {
                            if (row.IsNull(i))
                                continue;
                            decimal val = (decimal)row[i];
                            if (val > sel_val)
                                sel_val = val;
                        }
                    }
                    return sel_val;
                }
                else
                    DbXmlExc.Throw("Column '{0}' is '{1}', support is only for 'decimal' and 'string'", column, m_Table.Columns[i].DataType);
            }
            else
            {
                // With one row there is nothing to compare, so that row's cell is the result.
                int i = m_DataRow.Table.Columns.IndexOf(column);
                if (i < 0)
                    DbXmlExc.Throw("Column '{0}' does not belong to the table '{1}'", column, m_DataRow.Table.TableName);
                return m_DataRow[i];
            }
            DbXmlExc.Throw("Internal error in DbXmlDataRow.MinMax");
            return null;
        }
    }
}

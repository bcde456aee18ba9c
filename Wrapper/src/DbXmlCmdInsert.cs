/*
 * Inserts one row into a named table. Execute gathers the table's primary key columns into a Pk
 * array, plus its tc column when m_TcIndex is set, and fills them and the other columns from
 * attributes of child col elements. It then joins the key values into a comma-separated string and
 * passes it with the column fills to InsertNoOutput between Begin and End. OnInsertDone stores the
 * inserted row in Var or records the error. The safe variant ignores a duplicate-key error, and
 * DbXmlCmdDef describes a command's attribute lists and creates its command object.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Wrapper
{
    public class DbXmlCmdInsert : DbXmlCmd
    {
        /// <summary>
        /// Holds one key column's name, type and supplied value. Needed marks a column that must be
        /// given in the col elements.
        /// </summary>
        struct Pk
        {
            public string Name;
            public Type Type;
            public object Value;
            public bool Needed;
        }

        string m_Var;
        /// <summary>
        /// Set only by DbXmlCmdInsertSafe; when true, OnInsertDone treats a "Key already exists"
        /// error as a quiet abort.
        /// </summary>
        protected bool m_Safe;

        public override int MaxDebugLevel
        {
            get
            {
                return 1;
            }
        }

        public override void Execute()
        {
            string table_name = (string)m_Task.GetAttrAsExp(m_Node, "Table", true, typeof(string));
            DbDataTable table = m_Task.GetTable(table_name);
            if (table == null)
                DbXmlExc.Throw(m_Task, "Table '{0}' not found", table_name);
            int pks = table.m_PkCount;
            int tcs = 0;
            if (table.m_TcIndex != -1)
                tcs++;
            List<DbColFill> cols = new List<DbColFill>();
            // Key slots come first in column order, with the tc column in the last slot. A table
            // with two key columns and a tc column gets three slots, with the tc in slot 2.
            Pk[] src_keys = new Pk[pks+tcs];
            for (int i = 0; i < pks; i++)
            {
                src_keys[i].Name = table.Columns[i + table.m_PkStartIndex].ColumnName;
                src_keys[i].Type = table.Columns[i + table.m_PkStartIndex].DataType;
                src_keys[i].Needed = true;
                src_keys[i].Value = null;
            }
            // With m_PkAuto the last key slot may stay empty; the check below then skips it
            // instead of failing.
            if(table.m_PkAuto)
                src_keys[pks-1].Needed = false;
            if (tcs > 0)
            {
                src_keys[pks].Name = table.Columns[table.m_TcIndex].ColumnName;
                src_keys[pks].Type = table.Columns[table.m_TcIndex].DataType;
                src_keys[pks].Needed = true;
                src_keys[pks].Value = null;
            }

            if (m_Node.m_Nodes != null)
            {
                // Each col element may carry several attributes, each one naming a column and
                // giving an expression for its value.
                foreach (DbXmlNode attr_node in m_Node.m_Nodes)
                {
                    if (attr_node.m_Name != "col")
                        DbXmlExc.Throw(m_Task, "Unknown element name '{0}'. Only 'col' permitted", attr_node.m_Name);
                    if (attr_node.m_Attrs != null)
                    {
                        foreach (KeyValuePair<string, string> attr in attr_node.m_Attrs)
                        {
                            int i=0;
                            for (; i < src_keys.Length; i++)
                            {
                                if (src_keys[i].Name == attr.Key)
                                {
                                    src_keys[i].Value = m_Task.GetExpression(attr.Value);
                                    // Key values must match the column type exactly, with no
                                    // conversion, so a decimal column given a string fails here.
                                    if (src_keys[i].Value.GetType() != src_keys[i].Type)
                                        DbXmlExc.Throw(m_Task, "Differnt types in primary/tc key '{0}'. Column is '{1}' and value is '{2}'", attr.Key, src_keys[i].Type, src_keys[i].Value.GetType());
                                    break;
                                }
                            }

                            // The loop ran to the end without a match, so the attribute names an
                            // ordinary column.
                            if(i == src_keys.Length)
                            {
                                int col_index = table.Columns.IndexOf(attr.Key);
                                // Unknown columns, and below them values of the wrong type, are
                                // dropped with a warning shown only in debug mode, not an error.
                                if (col_index < 0)
                                {
                                    if (m_Task.m_Debug)
                                        m_Task.OutputText(WrapperOutputType.Warning, string.Format("Column '{0}' not found in table '{1}'", attr.Key, table_name));
                                }
                                else
                                {
                                    object val = m_Task.GetExpression(attr.Value);
                                    if (val.GetType() != table.Columns[col_index].DataType)
                                    {
                                        if (m_Task.m_Debug)
                                            m_Task.OutputText(WrapperOutputType.Warning, string.Format("Differnt types in column '{0}'. Column is '{1}' and value is '{2}'", attr.Key, table.Columns[col_index].DataType, val.GetType()));
                                    }
                                    else
                                    {
                                        // The expression is evaluated a second time here for the
                                        // stored value.
                                        DbColFill fill = new DbColFill(attr.Key, m_Task.GetExpression(attr.Value));
                                        cols.Add(fill);
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // Copies the list into the array form that InsertNoOutput takes.
            DbColFill[] cols_array = new DbColFill[cols.Count];
            {
                for (int i = 0; i < cols.Count; i++)
                {
                    cols_array[i] = cols[i];
                }

                m_Var = m_Task.GetAttr(m_Node, "Var", false);

                // check primary keys
                StringBuilder key_values = new StringBuilder();
                for (int i = 0; i < src_keys.Length; i++)
                {
                    // A missing key is an error unless it is the auto key slot, which is left out
                    // of key_values; an OptimizeHint is issued when the table has no reserved auto
                    // key.
                    if (src_keys[i].Value == null)
                    {
                        if (src_keys[i].Needed)
                            DbXmlExc.Throw(m_Task, "Primary/tc key column '{0}' was not specified", src_keys[i].Name);
                        else
                        {
                            if (table.HasAutoPk())
                                continue;
                            OptimizeHint("Table '{0}' has no primary auto key reserved.", table.TableName);
                            continue;
                        }
                    }

                    // Values are joined in slot order with commas and no quoting. Keys 7 and 3
                    // with a tc of 1 give "7,3,1"; a skipped auto key adds nothing.
                    if (key_values.Length != 0)
                        key_values.Append(',');
                    key_values.Append(src_keys[i].Value.ToString());
                }

                //debug output
                if(m_Task.m_Debug)
                {
                    StringBuilder s = new StringBuilder();
                    if(m_Var != null)
                    {
                        s.Append(m_Var);
                        s.Append('=');
                    }
                    s.Append("insert into");
                    s.Append(" '");
                    s.Append(table.TableName);
                    s.Append('\'');
                    // Keys without a value, that is the omitted auto key, print as AUTO.
                    for (int i = 0; i < src_keys.Length; i++)
                    {
                        if (src_keys[i].Value == null)
                        {
                            s.Append(' ');
                            s.Append(src_keys[i].Name);
                            s.Append('=');
                            s.Append("AUTO");
                        }
                        else
                        {
                            s.Append(' ');
                            s.Append(src_keys[i].Name);
                            s.Append('=');
                            s.Append(m_Task.FormatObject(src_keys[i].Value));
                        }
                    }
                    for (int i = 0; i < cols_array.Length; i++)
                    {
                        s.Append(' ');
                        s.Append(cols_array[i].m_Column);
                        s.Append('=');
                        s.Append(m_Task.FormatObject(cols_array[i].m_Value));
                    }
                    m_Task.OutputText(WrapperOutputType.Debug, s.ToString());
                }

                // OnInsertDone, given to Begin, is where the result of InsertNoOutput is read and
                // where Done is called.
                m_Task.Begin(new WrapperVoidDel(OnInsertDone));
                m_Task.InsertNoOutput(table.TableName, key_values.ToString(), cols_array);
                m_Task.End();
            }
        }

        void OnInsertDone()
        {
            if (m_Task.m_LastError != null)
            {
                // In safe mode a duplicate key is not an error, and Var is left unset.
                if (m_Safe && m_Task.m_LastError.StartsWith("Key already exists"))
                {
                    if (m_Task.m_Debug)
                        m_Task.OutputText(WrapperOutputType.Debug, "Key already in DB, insert aborted");
                }
                else
                    Error = m_Task.m_LastError;
            }
            else if (m_Task.m_LastInserted != null)
            {
                if(m_Var != null)
                    m_Task.SetExpression(m_Var, new DbXmlDataRow(m_Task.m_LastInserted));
            }
            else
                Error = "Internal error in insert";

            Done();
        }

    }

    /// <summary>
    /// Describes one kind of command by its attribute name lists and a flag, and creates a fresh
    /// command object through CreateCmd.
    /// </summary>
    public abstract class DbXmlCmdDef
    {
        public string[] m_Command;
        public string[] m_CompAttr;
        public string[] m_OptAttr;
        public bool m_AnyAttrs;

        public abstract DbXmlCmd CreateCmd();
    }

    public abstract class DbXmlCmdDefInsert : DbXmlCmdDef
    {
        /// <summary>
        /// Sets Table as the command attribute, Var in m_CompAttr and m_AnyAttrs to false;
        /// m_OptAttr stays null.
        /// </summary>
        public DbXmlCmdDefInsert()
        {
            m_Command = new string[] { "Table" };
            m_CompAttr = new string[] { "Var" };
            m_AnyAttrs = false;
        }

        /// <summary>
        /// Returns the plain insert, never DbXmlCmdInsertSafe.
        /// </summary>
        public override DbXmlCmd CreateCmd()
        {
            return new DbXmlCmdInsert();
        }
    }

    /// <summary>
    /// An insert whose duplicate-key failure is logged in debug mode and otherwise ignored.
    /// </summary>
    public class DbXmlCmdInsertSafe : DbXmlCmdInsert
    {
        public DbXmlCmdInsertSafe()
        {
            m_Safe = true;
        }
    }


}

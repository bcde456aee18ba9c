/*
 * Selects rows of a named table into the variable Var. Execute checks and evaluates the
 * attributes, keeps the table, filter, index name and index values in fields, and asks the task to
 * read the table by key values, by columns or in full between Begin and End. OnCacheDone, the
 * callback given to Begin, then picks rows from m_Table by index, by filter or all of them, wraps
 * them in a DbXmlDataRow and calls Done. Where, WhereAsExp and Index exclude one another, as do Pk
 * and Columns or ColumnsAsExp.
 */
using System;
using System.Text;

namespace Wrapper
{
    public class DbXmlCmdSelect : DbXmlCmd
    {
        /// <summary>
        /// These fields carry Execute's results into OnCacheDone.
        /// </summary>
        DbDataTable m_Table;
        string m_Where;
        string m_Var;
        string m_Index;
        object[] m_Values;

        public override void Execute()
        {
            string table_name = (string)m_Task.GetAttrAsExp(m_Node, "Table", true, typeof(string));
            m_Table = m_Task.GetTable(table_name);
            if (m_Table == null)
                DbXmlExc.Throw(m_Task, "Table '{0}' not found", table_name);
            string wh_val = m_Task.GetAttr(m_Node, "Where", false);
            // WhereAsExp is evaluated as a string expression, while Where is taken as written;
            // both then go through FormatExpressions.
            object wheasexp = m_Task.GetAttrAsExp(m_Node, "WhereAsExp", false, typeof(string));
            string wh_val_as_exp = wheasexp == null ? null : wheasexp.ToString();
            if (wh_val != null && wh_val_as_exp != null)
                DbXmlExc.Throw(m_Task, "Attributes 'Where' and 'WhereAsExp' cannot co-exist");
            if(wh_val != null)
                m_Where = m_Task.FormatExpressions(wh_val, true);
            if(wh_val_as_exp != null)
                m_Where = m_Task.FormatExpressions(wh_val_as_exp, true);
            m_Index = m_Task.GetAttr(m_Node, "Index", false);
            // An index lookup replaces a filter, so Index is rejected when a Where form was given.
            if (m_Index != null)
            {
                if (m_Where != null)
                    DbXmlExc.Throw(m_Task, "Attributes 'Where' and 'Index' cannot co-exist");

                // parse the index list
                int lenght = 1;
                for (int i = 0; i < m_Index.Length; i++)
                {
                    if (m_Index[i] == ',')
                        lenght++;
                }
                m_Values = new object[lenght];

                // The hint check runs only when hints are enabled.
                if (DbXmlExecutor.m_OptimizeHints != null)
                {
                    if (!m_Table.HasIndex(m_Index))
                        OptimizeHint("Index '{0}' not found in table '{1}'.", m_Index, m_Table.TableName);
                }

                for (int i = 0; i < lenght; i++)
                {
                    // Values are evaluated now and handed to FindByIndex in OnCacheDone.
                    string param = m_Task.GetAttr(m_Node, "Par" + i.ToString(), true);
                    object value = m_Task.GetExpression(param);
                    m_Values[i] = value;
                }

            }
            m_Var = m_Task.GetAttr(m_Node, "Var", true);
            string pk = m_Task.GetAttr(m_Node, "Pk", false);
            string cols = m_Task.GetAttr(m_Node, "Columns", false);
            object colsasexp = m_Task.GetAttrAsExp(m_Node, "ColumnsAsExp", false, typeof(string));
            string cols_val_as_exp = colsasexp == null ? null : colsasexp.ToString();
            if (cols != null && cols_val_as_exp != null)
                DbXmlExc.Throw(m_Task, "Attributes 'Columns' and 'ColumnsAsExp' cannot co-exist");
            // Once evaluated, ColumnsAsExp is handled the same way as Columns from here on.
            if(cols_val_as_exp != null)
                cols = cols_val_as_exp;

            if (pk != null && cols != null)
                DbXmlExc.Throw(m_Task, "Attributes 'Columns/ColumnsAsExp'  and 'Pk' cannot co-exist");
            else if (pk != null)
            {
                StringBuilder new_pk = new StringBuilder();
                // Key values may be separated by commas or semicolons and may cover only the first
                // key columns; each must match the type of the key column at the same position. Pk
                // "a;b", with a and b giving 1 and 2, becomes "1,2".
                string[] pk_par = pk.Split(new char[]{',',';'});
                if(pk_par.Length > m_Table.m_PkCount)
                    DbXmlExc.Throw(m_Task, "Too many primary keys in atribute 'Pk'");

                for(int i=0; i < pk_par.Length; i+=1)
                {
                    if(new_pk.Length != 0)
                        new_pk.Append(',');
                    object pk_val = m_Task.GetExpression(pk_par[i]);
                    if (pk_val.GetType() != m_Table.Columns[i+m_Table.m_PkStartIndex].DataType)
                        DbXmlExc.Throw(m_Task, "Differnt types in atribute 'Pk' for primary column '{0}'. Column is '{1}' and value is '{2}'", m_Table.Columns[i+m_Table.m_PkStartIndex].ColumnName, m_Table.Columns[i+m_Table.m_PkStartIndex].DataType, pk_val.GetType());
                    new_pk.Append(pk_val.ToString());
                }
                pk = new_pk.ToString();
                m_Task.Begin(new WrapperVoidDel(OnCacheDone));
                m_Task.ReadRows(table_name, pk);
                m_Task.End();
            }
            else if (cols != null)
            {
                if (m_Task.m_Debug)
                {
                    // The column check only warns, and only in debug mode; the list goes to
                    // ReadColumns unchanged.
                    string[] col_list = cols.Split(new char[] { ',', ';' });
                    foreach (string col in col_list)
                    {
                        if (m_Table.Columns.IndexOf(col) < 0)
                            m_Task.OutputText(WrapperOutputType.Warning, string.Format("Column '{0}' not defined in table '{1}'", col, table_name));
                    }
                }
                m_Task.Begin(new WrapperVoidDel(OnCacheDone));
                m_Task.ReadColumns(table_name, cols);
                m_Task.End();
            }
            else
            {
                m_Task.Begin(new WrapperVoidDel(OnCacheDone));
                // An empty key string is passed when neither Pk nor Columns is given.
                m_Task.ReadRows(table_name, "");
                m_Task.End();
            }

            //debug output
            if(m_Task.m_Debug)
            {
                StringBuilder s = new StringBuilder();
                s.Append(m_Var);
                s.Append('=');
                s.Append("select from");
                s.Append(" '");
                s.Append(m_Table.TableName);
                s.Append("' ");
                if (cols != null)
                {
                    s.Append("columns");
                    s.Append(" '");
                    s.Append(cols);
                    s.Append("' ");
                }
                if (pk != null)
                {
                    s.Append("pk");
                    s.Append(" '");
                    s.Append(pk);
                    s.Append("' ");
                }
                if (m_Where != null)
                {
                    s.Append("where");
                    s.Append(" '");
                    s.Append(m_Where);
                    s.Append('\'');
                }
                m_Task.OutputText(WrapperOutputType.Debug, s.ToString());
            }
        }

        void OnCacheDone()
        {
            System.Data.DataRow[] selected = null;
            // Index takes precedence; a failed lookup is logged and leaves selected null.
            if (m_Index != null)
            {
                selected = m_Table.FindByIndex(m_Index, m_Values);
                if (selected == null)
                    WrapperMain.OutDebug(WrapperOutputType.Error, string.Format("{0}, line:{1}, FindByIndex failed (\"{2}\").", m_Node.m_Source, m_Node.m_Line, m_Index));
            }
            else
            {
                if (m_Where == null)
                {
                    // Without Index or Where, every row that m_Table holds is selected, also when
                    // Pk or Columns drove the read.
                    selected = m_Table.Select();
                }
                else
                {
                    OptimizeHint("Selecting without index in table '{0}'.", m_Table.TableName);
                    // An invalid filter expression makes DataTable.Select throw; the message is
                    // logged and the result is treated as no rows.
                    try
                    {
                        selected = m_Table.Select(m_Where);
                    }
                    catch (System.SystemException ex)
                    {
                        WrapperMain.OutDebug(WrapperOutputType.Error, string.Format("ADO.NET select(\"{0}\") {1}", m_Where, ex.Message));
                        selected = null;
                    }
                }
            }

            // A null array still yields a variable, with Length 0.
            m_Task.SetExpression(m_Var, new DbXmlDataRow(m_Table, selected));
            Done();
        }
    }
}

/*
 * Finds the largest value of a column among the rows in a row variable and stores it in Var;
 * DbXmlCmdMin runs the same code with m_Min set to get the smallest. Column must evaluate to a
 * string and From to a DbXmlDataRow. Default supplies the result for an empty selection through
 * DbXmlDataRow.MinMax.
 */
namespace Wrapper
{
    public class DbXmlCmdMax : DbXmlCmd
    {
        protected bool m_Min;
        
        public override void Execute()
        {
            string var_name = m_Task.GetAttr(m_Node, "Var", true);
            object column = m_Task.GetExpression(m_Task.GetAttr(m_Node, "Column", true));
            string col_name = column as string;
            if(col_name == null)
                DbXmlExc.Throw(m_Task, "Max/min supports only 'string' in Column atribute, but Column is '{0}'", column.GetType());
            object value = m_Task.GetExpression(m_Task.GetAttr(m_Node, "From", true));
            DbXmlDataRow row = value as DbXmlDataRow;
            if(row == null)
                DbXmlExc.Throw(m_Task, "Max/min supports only 'DbXmlDataRow' in From atribute, but From is '{0}'", value.GetType());
            object def_val = m_Task.GetExpression(m_Task.GetAttr(m_Node, "Default", true));
            m_Task.SetExpression(var_name, row.MinMax(col_name, def_val, m_Min));
            Done();
        }
    }

    public class DbXmlCmdMin : DbXmlCmdMax
    {
        public DbXmlCmdMin()
        {
            m_Min = true;
        }
    }
}

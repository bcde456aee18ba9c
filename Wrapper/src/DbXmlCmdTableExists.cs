/*
 * Stores in Var whether a table with the evaluated name exists, and prints the answer in debug
 * mode. The lookup goes through the static DbMain.GetTable, not through the task's GetTable used
 * by the other table commands.
 */
using System;

namespace Wrapper
{
    public class DbXmlCmdTableExists : DbXmlCmd
    {
        public override void Execute()
        {
            string table_name = (string)m_Task.GetAttrAsExp(m_Node, "Table", true, typeof(string));
            string var_name = m_Task.GetAttr(m_Node, "Var", true);
            DbDataTable table = DbMain.GetTable(table_name);
            bool exists = table == null ? false : true;

            m_Task.SetExpression(var_name, exists);

            //debug output
            if(m_Task.m_Debug)
            {
                string s = String.Format("table_exists Var={0}", exists.ToString());
                m_Task.OutputText(WrapperOutputType.Debug, s);
            }

            Done();
        }
    }
}

/*
 * Builds an index on a named table. The table name is evaluated as an expression, the Index
 * attribute is passed to CreateIndex as written, and the command completes before Execute returns.
 */
using System;

namespace Wrapper
{
    public class DbXmlCmdCreateIndex : DbXmlCmd
    {
        public override void Execute()
        {
            string table_name = (string)m_Task.GetAttrAsExp(m_Node, "Table", true, typeof(string));
            DbDataTable table = m_Task.GetTable(table_name);
            if (table == null)
                DbXmlExc.Throw(m_Task, "Table '{0}' not found", table_name);
            string index = m_Task.GetAttr(m_Node, "Index", true);
            table.CreateIndex(index);
            Done();
        }
    }
}

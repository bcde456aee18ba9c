/*
 * Passes a count to the named table's AsignAutoPk. Count is evaluated as a decimal and cast to
 * int, which drops any fraction, so 3.9 becomes 3.
 */
namespace Wrapper
{
    public class DbXmlCmdReservePk : DbXmlCmd
    {
        public override void Execute()
        {
            string table_name = (string)m_Task.GetAttrAsExp(m_Node, "Table", true, typeof(string));
            DbDataTable table = m_Task.GetTable(table_name);
            if (table == null)
                DbXmlExc.Throw(m_Task, "Table '{0}' not found", table_name);
            decimal count = (decimal)m_Task.GetAttrAsExp(m_Node, "Count", true, typeof(decimal));
            table.AsignAutoPk((int)count);
            Done();
        }
    }
}

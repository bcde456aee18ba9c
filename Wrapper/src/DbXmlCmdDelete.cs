/*
 * Deletes every row held in a row variable through the task, skipping rows already detached from
 * their table. Done is handed to Begin as the completion callback rather than called directly.
 */
namespace Wrapper
{
    public class DbXmlCmdDelete : DbXmlCmd
    {
        public override void Execute()
        {
            object exp = m_Task.GetExpression(m_Task.GetAttr(m_Node, "Var", true));
            DbXmlDataRow row = exp as DbXmlDataRow;
            if (row == null)
                DbXmlExc.Throw(m_Task, "Var in delete must be of type 'DbXmlDataRow', but is '{0}'", exp.GetType());

            m_Task.Begin(new WrapperVoidDel(Done));
            for (int i = 0; i < row.Length; i++)
            {
                System.Data.DataRow one = row.GetRow(i);
                // Detached rows belong to no table and are skipped.
                if (one.RowState == System.Data.DataRowState.Detached)
                    continue;
 
                m_Task.Delete(one);
            }
            m_Task.End();
            if (m_Task.m_Debug)
                m_Task.OutputText(WrapperOutputType.Debug, row.Length.ToString() + " row(s) deleted");
        }
    }
}

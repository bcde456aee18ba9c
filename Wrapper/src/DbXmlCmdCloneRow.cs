/*
 * Copies one row through the task's CloneRow, leaving out the columns named in OmitCollumns, and
 * can store the new row in a variable. Execute reads the attributes and starts the clone between
 * Begin and End. OnCloneDone, which is handed to Begin, reads the task's last error or last
 * inserted row and calls Done.
 */
using System.Data;

namespace Wrapper
{
    public class DbXmlCmdCloneRow : DbXmlCmd 
    {
        string m_Var;

        public override void Execute()
        {
            DbXmlDataRow srcRow = (DbXmlDataRow)m_Task.GetAttrAsExp(m_Node, "Src", true, typeof(DbXmlDataRow));
            string skip = m_Task.GetAttr(m_Node, "OmitCollumns", true);
            // Kept in a field because OnCloneDone reads it, not Execute.
            m_Var = m_Task.GetAttr(m_Node, "Var", false);
            // GetRow(0) gives null when Src holds an empty selection, which is rejected here.
            DataRow src = srcRow.GetRow(0);
            if (src == null)
                DbXmlExc.Throw(m_Task, "Source row '{0}' is null", srcRow.ToString());

            if (m_Task.m_Debug)
            {
                string s = string.Format("clone_row one row '{0}' copied ", src.Table.ToString());
                m_Task.OutputText(WrapperOutputType.Debug, s);
            }

            m_Task.Begin(new WrapperVoidDel(OnCloneDone));
            m_Task.CloneRow(src, skip);
            m_Task.End();
        }

        void OnCloneDone()
        {
            if (m_Task.m_LastError != null)
            {
                Error = m_Task.m_LastError;
            }
            else if (m_Task.m_LastInserted != null)
            {
                if (m_Var != null)
                    m_Task.SetExpression(m_Var, new DbXmlDataRow(m_Task.m_LastInserted));
            }
            else
                Error = "Internal error in insert";

            Done();
        }

    }
}

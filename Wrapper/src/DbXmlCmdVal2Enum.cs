/*
 * Maps a decimal to the name of the enum item with that value and stores the name in Var. A value
 * with no item yields the name "__invalid"; the optional Exists variable is then set to false, or,
 * without Exists, a warning is printed in debug mode.
 */
using System;

namespace Wrapper
{
    public class DbXmlCmdVal2Enum : DbXmlCmd 
    {
        public override void Execute()
        {
            string enum_name = m_Task.GetAttr(m_Node, "EnumName", true);
            string var_name = m_Task.GetAttr(m_Node, "Var", true);
            object val = m_Task.GetExpression(m_Task.GetAttr(m_Node, "Exp", true));
            string exists = m_Task.GetAttr(m_Node, "Exists", false);
            // Only decimal values are accepted, so numbers coming from expressions must already be
            // decimal.
            if (!(val is decimal))
                DbXmlExc.Throw(m_Task, "Val2Enum Exp must be 'decimal', but is '{0}'", val.GetType());
            DbEnum en = m_Task.GetEnumByName(enum_name);
            if (en == null)
                DbXmlExc.Throw(m_Task, "Enum '{0}' not found", enum_name);
            string name = en.GetName((decimal)val);

            if (name == null)
            {
                name = "__invalid";
                if (exists != null)
                    m_Task.SetExpression(exists, false);
                else if (m_Task.m_Debug)
                    m_Task.OutputText(WrapperOutputType.Warning, string.Format("Value '{0}' not defined in enum '{1}'", val, enum_name));
            }
            else if (exists != null)
                m_Task.SetExpression(exists, true);

            m_Task.SetExpression(var_name, name);
            Done();
        }
    }
}

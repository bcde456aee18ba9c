/*
 * Looks up an enum item by its name and stores the item's decimal value in Var. An unknown name
 * does not fail: Var gets the first item's value. The optional Exists variable is then set to
 * false, or, when Exists is absent, a warning is printed in debug mode.
 */
using System;
using System.Collections.Generic;

namespace Wrapper
{
    public class DbXmlCmdEnum2Val : DbXmlCmd 
    {
        public override void Execute()
        {
            string enum_name = m_Task.GetAttr(m_Node, "EnumName", true);
            string var_name = m_Task.GetAttr(m_Node, "Var", true);
            object val = m_Task.GetExpression(m_Task.GetAttr(m_Node, "Exp", true));
            string exists = m_Task.GetAttr(m_Node, "Exists", false);
            if(!(val is string))
                DbXmlExc.Throw(m_Task, "Enum2Val Exp must be 'string', but is '{0}'", val.GetType());
            DbEnum en = m_Task.GetEnumByName(enum_name);
            if (en == null)
                DbXmlExc.Throw(m_Task, "Enum '{0}' not found", enum_name);
            decimal dec;
            // Exists, when named, is set on both the found and the not-found path, so a script can
            // test it instead of comparing the value.
            if(!en.GetValue((string)val, out dec))
            {
                List<DbEnumItem> items = en.GetItems();
                if(items.Count <= 0)
                    DbXmlExc.Throw(m_Task, "Enum '{0}' is empty", enum_name);
                dec = items[0].Value;
                if (exists != null)
                    m_Task.SetExpression(exists, false);
                else if (m_Task.m_Debug)
                    m_Task.OutputText(WrapperOutputType.Warning, string.Format("Item '{0}' not defined in enum '{1}'", val, enum_name));
            }
            else if(exists != null)
                m_Task.SetExpression(exists, true);
            
            m_Task.SetExpression(var_name, dec);
            Done();
        }
    }
}

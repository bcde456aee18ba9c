using System;

namespace Wrapper
{
  /// <summary>
  /// array_new Var=: a new empty array in the variable.
  /// </summary>
  class DbXmlCmdArrayNew : DbXmlCmd
  {
    public override void Execute()
    {
      string var = m_Task.GetAttr(m_Node, "Var", true);
      // Overwrites whatever the variable held, array or not.
      m_Task.SetExpression(var, new DbXmlArray());
      if (m_Task.m_Debug)
        m_Task.OutputText(WrapperOutputType.Debug, var + "=[]");
      Done();
    }
  }

  /// <summary>
  /// Base of the array commands: the array named by Var=.
  /// </summary>
  abstract class DbXmlCmdArray : DbXmlCmd
  {
    protected string m_Var;

    protected DbXmlArray GetArray()
    {
      // Also sets m_Var, which the commands use afterwards for debug output and reassignment, so
      // GetArray must run first.
      m_Var = m_Task.GetAttr(m_Node, "Var", true);
      DbXmlArray arr = m_Task.GetExpression(m_Var) as DbXmlArray;
      if (arr == null)
        DbXmlExc.Throw(m_Task, "'{0}' is not an array", m_Var);
      return arr;
    }
  }

  /// <summary>
  /// array_add Var= Exp=: appends the value of the expression.
  /// </summary>
  class DbXmlCmdArrayAdd : DbXmlCmdArray
  {
    public override void Execute()
    {
      DbXmlArray arr = GetArray();
      object val = m_Task.GetExpression(m_Task.GetAttr(m_Node, "Exp", true));
      arr.Add(val);
      if (m_Task.m_Debug)
        m_Task.OutputText(WrapperOutputType.Debug, string.Format("{0}.add({1})", m_Var, m_Task.FormatObject(val)));
      Done();
    }
  }

  /// <summary>
  /// array_addrange Var= Exp=: appends all items of another array (or table).
  /// </summary>
  class DbXmlCmdArrayAddRange : DbXmlCmdArray
  {
    public override void Execute()
    {
      DbXmlArray arr = GetArray();
      string exp = m_Task.GetAttr(m_Node, "Exp", true);
      // The source may be any IDbXmlArray, such as an array or a table. The target must be a
      // DbXmlArray.
      IDbXmlArray src = m_Task.GetExpression(exp) as IDbXmlArray;
      if (src == null)
        DbXmlExc.Throw(m_Task, "'{0}' is not an array", exp);
      // Length is read once before the loop. Adding an array to itself therefore copies it once: 3
      // items become 6, with no endless loop.
      decimal count = src.Length;
      // Indexes are decimal, as IDbXmlArray.Get takes them.
      for (decimal i = 0; i < count; i++)
        arr.Add(src.Get(i));
      if (m_Task.m_Debug)
        m_Task.OutputText(WrapperOutputType.Debug, string.Format("{0}.addrange({1})", m_Var, exp));
      Done();
    }
  }

  /// <summary>
  /// array_clear Var=: the variable gets an empty array.
  /// </summary>
  class DbXmlCmdArrayClear : DbXmlCmdArray
  {
    public override void Execute()
    {
      // GetArray only checks that the variable holds an array. A new array replaces it, so other
      // references to the old array keep their items.
      GetArray();
      m_Task.SetExpression(m_Var, new DbXmlArray());
      if (m_Task.m_Debug)
        m_Task.OutputText(WrapperOutputType.Debug, m_Var + "=[]");
      Done();
    }
  }

  /// <summary>
  /// array_get Var= Array= Index=: the item at the index into the variable.
  /// </summary>
  class DbXmlCmdArrayGet : DbXmlCmd
  {
    public override void Execute()
    {
      string var = m_Task.GetAttr(m_Node, "Var", true);
      string name = m_Task.GetAttr(m_Node, "Array", true);
      IDbXmlArray arr = m_Task.GetExpression(name) as IDbXmlArray;
      if (arr == null)
        DbXmlExc.Throw(m_Task, "'{0}' is not an array", name);
      // The index is an expression evaluated as decimal, not a plain number.
      object val = arr.Get((decimal)m_Task.GetAttrAsExp(m_Node, "Index", true, typeof(decimal)));
      m_Task.SetExpression(var, val);
      if (m_Task.m_Debug)
        m_Task.OutputText(WrapperOutputType.Debug, string.Format("{0}={1}", var, m_Task.FormatObject(val)));
      Done();
    }
  }
}

/*
 * Implements the commands of an XML script interpreter. Each DbXmlCmd subclass reads its
 * attributes from its DbXmlNode through the owning DbXmlTask and evaluates them as expressions. It
 * then updates task variables or runs child nodes, and calls Done. Done either only flags the
 * command as finished, when called during Execute, or reports completion to the task, which lets
 * DbXmlProgress finish later from a timer tick. Conditionals and loops run child node lists
 * through ProcessCode, with While and ForEach calling ReturnOneNode before the body; DbXmlArray is
 * the list type scripts index with decimal numbers.
 */
using System;
using System.Collections.Generic;
using System.Xml.XPath;
using System.Windows.Forms;
using System.Security.Cryptography;

namespace Wrapper
{
  public class DbXmlArray : IDbXmlArray
  {
    List<Object> m_List;

    public DbXmlArray()
    {
      m_List = new List<object>();
    }

    public DbXmlArray(int capacity)
    {
      m_List = new List<object>(capacity);
    }

    #region IDbXmlArray Members

    public void Add(object val)
    {
      m_List.Add(val);
    }

    /// <summary>
    /// Indexes are decimal to match script numbers. The bounds check runs on the decimal and the
    /// cast then truncates, so with three items index 2.5 passes and reads item 2, while 3 is
    /// rejected.
    /// </summary>
    public object Get(decimal index)
    {
      if (index < 0 || index >= m_List.Count)
        DbXmlExc.Throw("Index out of bounds");

      return m_List[(int)index];
    }

    public void Set(decimal index, object val)
    {
      if (index < 0 || index >= m_List.Count)
        DbXmlExc.Throw("Index out of bounds");

      m_List[(int)index] = val;
    }

    public decimal Length
    {
      get { return m_List.Count; }
    }

    #endregion
  }

  public abstract class DbXmlCmd
  {
    protected DbXmlTask m_Task;
    protected DbXmlNode m_Node;
    /// <summary>
    /// Set through InExecute by the caller; Done reads it to choose between flagging m_Finished and
    /// calling CommandDone.
    /// </summary>
    bool m_InExecute;
    bool m_Finished;
    string m_Error;

    public abstract void Execute();

    public bool InExecute { set { m_InExecute = value; } }
    public bool Finished { get { return m_Finished; } }
    public string Error { get { return m_Error; } set { m_Error = value; } }

    public virtual int MaxDebugLevel { get { return 0; } }

    /// <summary>
    /// Init must run before Execute, since every command reads m_Task and m_Node; it also clears
    /// the in-execute flag.
    /// </summary>
    public virtual void Init(DbXmlTask task, DbXmlNode node)
    {
      m_Task = task;
      m_Node = node;
      m_InExecute = false;
    }

    /// <summary>
    /// Inside Execute only m_Finished is set. A later call, such as from DbXmlProgress's timer
    /// tick, passes Error to the task's CommandDone instead.
    /// </summary>
    public void Done()
    {
      if (m_InExecute)
      {
        m_Finished = true;
        return;
      }
      m_Task.CommandDone(Error);
    }

    /// <summary>
    /// Does nothing unless DbXmlExecutor.m_OptimizeHints exists. Hints are counted per key built
    /// from the source, the line and the formatted text. The position returned by OutDebug is
    /// stored and passed back on the next hit for the same key, starting from -1.
    /// </summary>
    public void OptimizeHint(string format, params object[] pars)
    {
      if (DbXmlExecutor.m_OptimizeHints == null)
        return;

      string key = m_Node.m_Source + ", line:" + m_Node.m_Line + ", Hint:" + string.Format(format, pars);

      DbXmlOptimizeHint record;

      if (DbXmlExecutor.m_OptimizeHints.TryGetValue(key, out record))
      {
        record.m_Count++;
      }
      else
      {
        record = new DbXmlOptimizeHint();
        record.m_Count = 1;
        record.m_Pos = -1;
        DbXmlExecutor.m_OptimizeHints.Add(key, record);
      }
      record.m_Pos = WrapperMain.OutDebug(record.m_Pos, WrapperOutputType.Optimize, string.Format("({0}): line {1}", record.m_Count, key));
    }
  }

  class DbXmlCmdOutput : DbXmlCmd
  {
    public override void Execute()
    {
      // Outside debug mode the command only finishes, so its expression is not even evaluated.
      if (!m_Task.m_Debug)
      {
        Done();
        return;
      }

      // All three attributes are optional; with none of them given an empty debug line is output.
      string text = m_Task.GetAttr(m_Node, "Text", false);
      string exp = m_Task.GetAttr(m_Node, "Exp", false);
      string type = m_Task.GetAttr(m_Node, "Type", false);

      string msg = "";
          

      if (text != null) msg += text;

      if (exp != null)
      {
        object val = m_Task.GetExpression(exp);
        msg += val.ToString();

        // The value's runtime type is added only when the Type text is exactly "true".
        if (type!=null)
        {
          if (type=="true")
          {
            msg+=" Type=";
            msg+= val.GetType().ToString();
          }
        }
      }

      m_Task.OutputText(WrapperOutputType.Debug, msg);
      Done();
    }
  }

  class DbXmlCmdSet : DbXmlCmd
  {
    public override void Execute()
    {
      string var = m_Task.GetAttr(m_Node, "Var", true);
      string exp = m_Task.GetAttr(m_Node, "Exp", true);
      // Exp is evaluated, while Var is passed as text to SetExpression as the assignment target.
      object val = m_Task.GetExpression(exp);

      m_Task.SetExpression(var , val);

      if (m_Task.m_Debug)
      {
        string msg = string.Format("{0}={1}", var, m_Task.FormatObject(val));
        m_Task.OutputText(WrapperOutputType.Debug, msg);
      }

      Done();
    }
  }


  class DbXmlCmdCmpBytes : DbXmlCmd
  {
    public override void Execute()
    {      
      string var = m_Task.GetAttr(m_Node, "Var", true);

      Byte[] bytes1 = (Byte[])m_Task.GetAttrAsExp(m_Node, "Array1", true, typeof(Byte[]));
      Byte[] bytes2 = (Byte[])m_Task.GetAttrAsExp(m_Node, "Array2", true, typeof(Byte[]));

      Decimal length = (Decimal)m_Task.GetAttrAsExp(m_Node, "Length", true, typeof(Decimal));

      // Both arrays must hold at least Length bytes, or the backward indexes below would drop
      // under zero.
      if (bytes1.Length < length)
        DbXmlExc.Throw(m_Task, "Byte array '{0}' is shorter than '{1}'", m_Task.GetAttr(m_Node, "Array1", true), length);

      if (bytes2.Length < length)
        DbXmlExc.Throw(m_Task, "Byte array '{0}' is shorter than '{1}'", m_Task.GetAttr(m_Node, "Array2", true), length);
      
      bool result = true;

      // The last Length bytes of both arrays are compared, walking back from each end, so arrays
      // of different sizes line up at their tails. With lengths 5 and 3 and Length 2, bytes1[4] is
      // compared with bytes2[2] and bytes1[3] with bytes2[1].
      int i1 = bytes1.Length -1;
      int i2 = bytes2.Length -1;

      for (int i = 0; i < length; i++)
      {        
        if (bytes1[i1--] != bytes2[i2--]) { result = false; break; }
      }

      m_Task.SetExpression(var, result);

      if (m_Task.m_Debug)
      {
        string msg = string.Format("{0}={1}", var, m_Task.FormatObject(result));
        m_Task.OutputText(WrapperOutputType.Debug, msg);
      }

      Done();
    }
  }

  class DbXmlCmdInc : DbXmlCmd
  {
    /// <summary>
    /// DbXmlCmdDec reuses Execute by setting this to -1; the variable must already hold a decimal.
    /// </summary>
    protected Decimal m_Inc;

    public DbXmlCmdInc()
    {
      m_Inc = 1;
    }

    public override void Execute()
    {
      string var = m_Task.GetAttr(m_Node, "Var", true);
      object val = m_Task.GetExpression(var);

      if (!(val is Decimal))
        DbXmlExc.Throw(m_Task, "'{0}' is not 'decimal', but '{1}'", var, val.GetType());

      Decimal d = (Decimal)val;
      d += m_Inc;

      m_Task.SetExpression(var, d);

      if (m_Task.m_Debug)
      {
        string msg = string.Format("{0}={1}", var, m_Task.FormatObject(d));
        m_Task.OutputText(WrapperOutputType.Debug, msg);
      }

      Done();
    }
  }

  class DbXmlCmdDec : DbXmlCmdInc
  {
    public DbXmlCmdDec()
    {
      m_Inc = -1;
    }
  }

  class DbXmlCmdAdd : DbXmlCmd
  {
    /// <summary>
    /// DbXmlCmdSub sets this so the same Execute subtracts Exp from Var instead of adding; both
    /// values must be decimal.
    /// </summary>
    protected bool m_Sub;
    public override void Execute()
    {
      string var = m_Task.GetAttr(m_Node, "Var", true);
      object v0 = m_Task.GetExpression(var);

      if (!(v0 is Decimal))
        DbXmlExc.Throw(m_Task, "'{0}' is not 'decimal', but '{1}'", var, v0.GetType());

      object v1 = m_Task.GetExpression(m_Task.GetAttr(m_Node, "Exp", true));

      if (!(v1 is Decimal))
        DbXmlExc.Throw(m_Task, "'{0}' is not 'decimal', but '{1}'", var, v1.GetType());

      Decimal d = (Decimal)v0;

      if (m_Sub)
        d -= (Decimal)v1;
      else
        d += (Decimal)v1;

      m_Task.SetExpression(var, d);

      if (m_Task.m_Debug)
      {
        string msg = string.Format("{0}={1}", var, m_Task.FormatObject(d));
        m_Task.OutputText(WrapperOutputType.Debug, msg);
      }

      Done();
    }
  }

  class DbXmlCmdSub : DbXmlCmdAdd
  {
    public DbXmlCmdSub()
    {
      m_Sub = true;
    }
  }

  class DbXmlCmdNational : DbXmlCmd
  {
    public override void Execute()
    {
      string var = m_Task.GetAttr(m_Node, "Var", true);
      // Exp must evaluate to a string, which is the key for the national text lookup.
      object t = m_Task.GetExpression(m_Task.GetAttr(m_Node, "Exp", true));

      if (!(t is string))
        DbXmlExc.Throw(m_Task, "Exp is not 'string', but '{1}'", t.GetType());

      if (m_Task.m_Debug)
      {
        // The existence check and its warning happen only in debug mode; GetText is called either
        // way.
        if (!CommonUtils.National.TextExists(t.ToString()))
          m_Task.OutputText(WrapperOutputType.Warning, string.Format("National text '{0}' does not exist", t.ToString()));
      }

      m_Task.SetExpression(var, CommonUtils.National.GetText(t.ToString()));
      Done();
    }
  }

  class DbXmlCmdIf : DbXmlCmd
  {
    public override void Execute()
    {
      string exp = m_Task.GetAttr(m_Node, "Exp", true);
      object val = m_Task.GetExpression(exp);

      if (!(val is bool))
        DbXmlExc.Throw(m_Task, "'{0}' is not 'bool', but '{1}'", exp, val.GetType());

      // else
      DbXmlNode node = m_Task.GetNextNode();
      
      // An else must be the node directly after the if. It is consumed here so the task does not
      // run it as a separate command, and it is kept for the false branch.
      if (node != null && node.m_Name == "else")
      {       
        m_Task.SkipNextNode();
      }
      else
      {
        node = null;
      }

      if (m_Task.m_Debug)
      {
        m_Task.OutputText(WrapperOutputType.Debug, string.Format("Exp={0}", val));
      }

      // With no else, a false expression just finishes the command.
      if ((bool)val)
      {
        m_Task.ProcessCode(m_Node.m_Nodes);
      }
      else if (node != null)
      {
        m_Task.ProcessCode(node.m_Nodes);
      }

      Done();
    }
  }

  class DbXmlCmdWhile : DbXmlCmd
  {
    public override void Execute()
    {
      string exp = m_Task.GetAttr(m_Node, "Exp", true);
      object val = m_Task.GetExpression(exp);

      if (!(val is bool))
        DbXmlExc.Throw(m_Task, "'{0}' is not 'bool', but '{1}'", exp, val.GetType());

      if (m_Task.m_Debug)
      {
        m_Task.OutputText(WrapperOutputType.Debug, string.Format("Exp={0}", val));
      }

      // The body runs only while Exp is true, with ReturnOneNode called before it; a false Exp
      // finishes without touching the body.
      if ((bool)val)
      {
        m_Task.ReturnOneNode();
        m_Task.ProcessCode(m_Node.m_Nodes);
      }

      Done();
    }
  }

  class DbXmlCmdForEach : DbXmlCmd
  {
    public override void Execute()
    {
      string var = m_Task.GetAttr(m_Node, "Var", true);
      string inx = m_Task.GetAttr(m_Node, "In", true);

      if (!m_Task.CheckSingleVar(var))
        DbXmlExc.Throw(m_Task, "Attr Var '{0} is not single variable", var);

      // In must evaluate to an IDbXmlArray such as DbXmlArray, and Var must be a single variable
      // as CheckSingleVar decides.
      IDbXmlArray array = m_Task.GetExpression(inx) as IDbXmlArray;

      if (array == null)
        DbXmlExc.Throw(m_Task, "Attr In '{0}' must be 'IDbXmlArray', but is '{1}'", inx, m_Task.GetExpression(inx).GetType());

      string posvar = "&" + var;
      // The position across passes is kept in a task variable named "&" plus Var, so the command
      // holds no loop state itself and loops over different variables keep separate positions.
      Decimal? pos = m_Task.GetVar(posvar , false) as Decimal?;

      if (!pos.HasValue)
        pos = 0;
      else
        pos = pos + 1;

      if (m_Task.m_Debug)
      {
        m_Task.OutputText(WrapperOutputType.Debug, string.Format("Position={0}", pos));
      }

      m_Task.SetVar(posvar, pos);

      // Example with two items: passes see pos 0 and 1 and bind items 0 and 1 to Var. The third
      // pass sees pos 2, removes both variables and runs no body.
      if (pos >= array.Length)
      {
        m_Task.RemoveVar(posvar);
        m_Task.RemoveVar(var);
      }
      else
      {
        m_Task.SetVar(var, array.Get(pos.Value));
        m_Task.ReturnOneNode();
        m_Task.ProcessCode(m_Node.m_Nodes);
      }
      Done();
    }
  }

  class DbXmlCmdSwitch : DbXmlCmd
  {
    public override void Execute()
    {
      object val = m_Task.GetExpression(m_Task.GetAttr(m_Node, "Exp", true));

      if (m_Task.m_Debug)
      {
        m_Task.OutputText(WrapperOutputType.Debug, string.Format("Exp={0}", m_Task.FormatObject(val)));
      }

      // Cases are checked in order, and the first equal one runs and ends the loop. Each case
      // value must have exactly the switch value's type, so decimal 1 against string "1" is an
      // error, not a non-match.
      for (int i = 0; i < m_Node.m_Nodes.Count; i++)
      {
        DbXmlNode node = m_Node.m_Nodes[i];

        if (node.m_Name == "case")
        {
          object cval = m_Task.GetExpression(m_Task.GetAttr(node, "Val", true));

          if (val.GetType() != cval.GetType())
          {
            if (m_Task.m_Debug)
            {
              m_Task.OutputNode(node, 0);
            }
            DbXmlExc.Throw(m_Task, "Different types in switch and case. '{0}' and '{1}'", val, cval);
          }

          if (!val.Equals(cval))
            continue;

          if (m_Task.m_Debug)
          {
            m_Task.OutputNode(node, 0);
          }

          m_Task.ProcessCode(node.m_Nodes);
          break;
        }
        else if (node.m_Name == "default")
        {
          if (m_Task.m_Debug)
          {
            m_Task.OutputNode(node, 0);
          }

          // default is reached only when no case matched, and it must be the last child.
          if (i != m_Node.m_Nodes.Count - 1)
          {
            DbXmlExc.Throw(m_Task, "Default element must be the last one");
          }

          m_Task.ProcessCode(node.m_Nodes);
        }
        else
        {
          DbXmlExc.Throw(m_Task, "Unknown element in switch command '{0}'", node.m_Name);
        }
      }

      Done();
    }
  }

  class DbXmlCmdError : DbXmlCmd
  {
    public override void Execute()
    {
      object msg = m_Task.GetExpression(m_Task.GetAttr(m_Node, "Msg", true));

      string expr = m_Task.GetAttr(m_Node, "Exp", false);

      // Exp is a condition that must hold: the error is raised when Exp is absent or false and
      // skipped when it is true.
      bool should_error = true;

      if (expr != null)
      {
        object exp = m_Task.GetExpression(expr);

        if (!(exp is bool))
        {
          DbXmlExc.Throw(m_Task, "Exp must be bool, but is '{0}'", exp.GetType());
        }

        if ((bool)exp)
          should_error = false;
      }

      if (should_error)
      {
        DbXmlExc.Throw(m_Task, msg.ToString());
      }
      Done();
    }
  }

  class DbXmlProgressInit : DbXmlCmd
  {
    public override void Execute()
    {
      Decimal max = (Decimal)m_Task.GetAttrAsExp(m_Node, "Max", true, typeof(Decimal));
      bool auto = (bool)m_Task.GetAttrAsExpDefault(m_Node, "Auto", false, typeof(bool));

      // Max is cast to int, dropping any fraction. Auto only ever sets m_AutoProgress to true
      // here, never back to false.
      WrapperMain.InitProgress((int)max);

      if (auto)
      {
        m_Task.m_AutoProgress = true;
      }

      if (m_Task.m_Debug)
      {
        string msg = string.Format("progress_init Max={0} Auto={1}", max, auto);
        m_Task.OutputText(WrapperOutputType.Debug, msg);
      }
      Done();
    }
  }

  class DbXmlProgress : DbXmlCmd
  {
    Timer m_Timer;

    public override void Execute()
    {
      // Add defaults to 1 and is truncated to int.
      Decimal add = (Decimal)m_Task.GetAttrAsExpDefault(m_Node, "Add", 1m, typeof(Decimal));

      WrapperMain.AddProgress((int)add);

      if (m_Task.m_Debug)
      {
        string msg = string.Format("progress Add={0}", add);
        m_Task.OutputText(WrapperOutputType.Debug, msg);
      }

      // m_LastProgress is a future TickCount, and while it lies ahead the command finishes at
      // once. Otherwise a 1 ms timer is started and Done waits for its tick, which sets the next
      // deferral point 500 ms later. For example, a tick at 10000 lets calls before 10500 finish
      // immediately.
      if (m_Task.m_LastProgress < Environment.TickCount)
      {
        m_Timer = new Timer();
        m_Timer.Interval = 1;
        m_Timer.Enabled = true;
        m_Timer.Tick += new EventHandler(Timer_Tick);
      }
      else
      {
        Done();
      }
    }

    void Timer_Tick(object sender, EventArgs e)
    {
      // The timer is disabled on its first tick, so each deferred call reaches Done once.
      m_Timer.Enabled = false;
      m_Timer = null;
      m_Task.m_LastProgress = Environment.TickCount + 500;
      Done();
    }
  }

  class DbXmlCmdGetMode : DbXmlCmd
  {
    public override void Execute()
    {
      string var = m_Task.GetAttr(m_Node, "Var", true);

      // Any DbMode value outside the five cases below stores "__invalid".
      string info = "__invalid";

      switch (WrapperMain.Mode)
      {
        case DbMode.Login:
        info = "LOGIN";
        break;

        case DbMode.Online:
        info = "ONLINE";
        break;

        case DbMode.Offline:
        info = "OFFLINE";
        break;

        case DbMode.OfflineConnected:
        info = "OFFLINE_CONNECTED";
        break;

        case DbMode.OfflineTrace:
        info = "OFFLINE_TRACE";
        break;

        default:
        info = "__invalid";
        break;
      }
      m_Task.SetExpression(var, info);
      if (m_Task.m_Debug)
      {
        string msg = string.Format("getmode Var={0}", info);
        m_Task.OutputText(WrapperOutputType.Debug, msg);
      }
      Done();
    }
  }

  class DbXmlCmdStringReplace : DbXmlCmd
  {
    public override void Execute()
    {
      string name = m_Task.GetAttr(m_Node, "Var", true);
      // Old and New are used as literal attribute text, while Var is evaluated as an expression to
      // get the string to change.
      string oldtext = m_Task.GetAttr(m_Node, "Old", true);
      string newtext = m_Task.GetAttr(m_Node, "New", true);

      string old = m_Task.GetExpression(name) as string;
      string res = old;

      if (old != null)
      {
        res = old.Replace(oldtext, newtext);
      }

      m_Task.SetExpression(name, res);
      if (m_Task.m_Debug)
      {
        string msg = string.Format("{0}->{1}", old, res);
        m_Task.OutputText(WrapperOutputType.Debug, msg);
      }
      Done();
    }
  }

  class DbXmlCmdQuestion : DbXmlCmd
  {
    public override void Execute()
    {
      string name = m_Task.GetAttr(m_Node, "Var", true);
      string question = m_Task.GetAttr(m_Node, "Text", true);
      string title = m_Task.GetAttr(m_Node, "Title", true);

      // Text and Title are evaluated as expressions and cast with as, so a non-string result
      // becomes null.
      string ques = m_Task.GetExpression(question) as string;
      string titl = m_Task.GetExpression(title) as string;

      // ShowDialog blocks until the user answers; only Yes stores true, and any other result
      // stores false.
      DialogResult result = new DbYesNoForm(titl, ques, false, DbYesNoFormImage.None).ShowDialog();
      m_Task.SetExpression(name, result == System.Windows.Forms.DialogResult.Yes);

      if (m_Task.m_Debug)
      {
        string msg = string.Format("question \"{0}\", user replied \"{1}\"", ques, (result == System.Windows.Forms.DialogResult.Yes) ? "yes" : "no");
        m_Task.OutputText(WrapperOutputType.Debug, msg);
      }
      Done();
    }
  }
}

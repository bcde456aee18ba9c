/*
 * Evaluates a small expression language over task variables and runs the XML command nodes of a
 * function as a resumable task. Expressions are tokenized by ReadOperand and parsed by
 * ParseExpression, which uses an operator stack and a value stack. Execute applies each operator.
 * GetVal resolves any pending struct member or array index, and SetExpression writes through such
 * a pending index instead. Task execution walks a list of DbXmlNode, keeping a stack of CodeItem
 * for nested blocks. It either runs registered commands or spawns child tasks for user functions,
 * and it resumes through CommandDone when a command finishes later.
 */
using System;
using System.Globalization;
using System.Collections.Generic;
using System.Text;

namespace Wrapper
{
  /// <summary>
  /// Holds one task's variables, its execution cursor and the shared expression-parsing cursor, so
  /// one instance must not parse two top-level expressions at once.
  /// </summary>
  public class DbXmlTask : DbAccessor
  {
    /// <summary>
    /// One entry on the value stack: a plain value, or a container plus a pending index that has
    /// not yet been read.
    /// </summary>
    class ExpObj
    {
      public object m_Val;
      /// <summary>
      /// Null for a plain value, a string for a struct member name, or a decimal for an array
      /// index. GetVal and SetExpression branch on this type.
      /// </summary>
      public object m_Index;
    }

    /// <summary>
    /// Text being parsed and the read position in it. They are shared by ReadOperand, SkipWhite and
    /// nested ParseExpression calls made with a null expression, which continue from the current
    /// position.
    /// </summary>
    public string m_Text;
    public int m_Pos;

    public string FormatExpressions(string orig)
    {
      return FormatExpressions(orig, false);
    }

    /// <summary>
    /// Copies orig and replaces each Exp(...) or Col(...) marker with the value of the enclosed
    /// expression. For example, with a = 2 and s = 'x', "v=Exp(a + 1) Exp(s) Col(s)" becomes "v=3
    /// 'x' x". A null orig returns null.
    /// </summary>
    public string FormatExpressions(string orig, bool escape)
    {
      StringBuilder s = new StringBuilder();
      StringBuilder ss = new StringBuilder();

      if (orig == null)
        return null;

      for (int i = 0; i < orig.Length; i++)
      {
        // IndexOf with a count of 4 only matches a marker starting exactly at i. A marker must
        // also be followed by at least one more character.
        if (i + 4 < orig.Length)
          if ((orig.IndexOf("Exp(", i, 4) >= 0) ||
              (orig.IndexOf("Col(", i, 4) >= 0))
          {
            int level = 0;
            // Col inserts the raw value, while Exp goes through FormatObject so that strings come
            // out quoted.
            bool col = orig.IndexOf("Col(", i, 4) >= 0;

            i += 4;
            ss.Length = 0;

            // Collects the text up to the ')' that closes the marker, counting nested brackets so
            // that "Exp(LEN (s))" keeps its inner pair.
            for (; i < orig.Length; i++)
            {
              if (orig[i] == ')')
              {
                if (level == 0)
                  break;

                level--;
              }
              else if (orig[i] == '(')
                level++;
              ss.Append(orig[i]);
            }

            // Running off the end means the closing ')' was never found.
            if (i >= orig.Length)
              DbXmlExc.Throw(this, "Bad expression format '{0}'", orig);

            // The escape flag reaches GetVar, so string variables used inside the marker come back
            // escaped.
            object obj = GetExpression(ss.ToString(), escape);

            if (col)
              s.Append(obj);
            else
              s.Append(FormatObject(obj));
            continue;
          }
        s.Append(orig[i]);
      }
      return s.ToString();
    }

    /// <summary>
    /// Advances m_Pos past spaces and tabs only; other whitespace characters are not skipped.
    /// </summary>
    void SkipWhite()
    {
      while (m_Text.Length > m_Pos && (m_Text[m_Pos] == ' ' || m_Text[m_Pos] == '\t'))
        m_Pos++;
    }

    /// <summary>
    /// Binding strength of binary operators, where a higher number binds tighter; anything
    /// unlisted, such as brackets, gets 0. For example, in "1 + 2 * 3" the '*' (4) is stacked above
    /// '+' (3), so the multiplication runs first and the result is 7.
    /// </summary>
    int GetPriority(EOperator oper)
    {
      switch (oper)
      {
        case EOperator.And:
        case EOperator.Or:
        case EOperator.Not:
          return 1;

        case EOperator.Equals:
        case EOperator.NotEquals:
        case EOperator.Has:
        case EOperator.Greater:
        case EOperator.Less:
        case EOperator.EGreater:
        case EOperator.ELess:
          return 2;

        case EOperator.Plus:
        case EOperator.Minus:
          return 3;

        case EOperator.Mul:
        case EOperator.Div:
        case EOperator.Mod:
          return 4;

        case EOperator.Len:
        case EOperator.Empty:
          return 5;
      }
      return 0;
    }

    /// <summary>
    /// Unary operators are not ordered by priority. ParseExpression applies them as soon as the
    /// next operand or closed bracket is on the value stack.
    /// </summary>
    bool IsUnary(EOperator oper)
    {
      switch (oper)
      {
        case EOperator.UnaryMinus:
        case EOperator.Not:
        case EOperator.Len:
        case EOperator.Empty:
        case EOperator.Decimal:
        case EOperator.Secured:
        case EOperator.String:
          return true;
      }
      return false;
    }

    /// <summary>
    /// Reads the next token from m_Text at m_Pos and returns its kind. For literals, variables,
    /// array indexes and struct members, it also returns the value in obj and a display name used
    /// in errors. Leading blanks are skipped. A blank, ',', ']' or '}' ends the token without being
    /// consumed, and End is returned at the end of the text or when the token is empty.
    /// </summary>
    EOperator ReadOperand(out ExpObj obj, out string name, bool escape)
    {
      EOperator retval = EOperator.End;
      bool end = false;
      EOperator oper;
      StringBuilder s = new StringBuilder();
      char c;
      bool end_str;

      obj = null;
      name = null;

      do
      {
        if (m_Text.Length <= m_Pos)
          break;

        c = m_Text[m_Pos];
        switch (c)
        {
          // A blank is skipped before a token starts but ends a token already begun, so "a b"
          // yields two operands.
          case ' ':
          case '\t':
            if (retval == EOperator.End)
              m_Pos++;
            else
              end = true;
            break;

          case '(':
          case ')':
          case '*':
          case '+':
          case '-':
          case '/':
          case '%':
            switch (c)
            {
              case '(':
                oper = EOperator.LBracket;
                break;

              case ')':
                oper = EOperator.RBracket;
                break;

              case '*':
                oper = EOperator.Mul;
                break;

              case '+':
                oper = EOperator.Plus;
                break;

              case '-':
                oper = EOperator.Minus;
                break;

              case '/':
                oper = EOperator.Div;
                break;

              default:
                oper = EOperator.Mod;
                break;
            }
            // A symbol is consumed only as the first character of a token; after an identifier
            // such as "a(" it just ends that identifier.
            if (retval == EOperator.End)
            {
              m_Pos++;
              retval = oper;
            }
            end = true;
            break;

          case ',':
          case ']':
          case '}':
            end = true;
            break;

          case '<':
            if (retval == EOperator.End)
            {
              m_Pos++;
              retval = EOperator.Less;
            }
            else
              end = true;
            break;

          // A '>' following '<' forms "<>" (NotEquals); a blank between the two characters makes
          // them separate operators.
          case '>':
            if (retval == EOperator.End)
            {
              m_Pos++;
              retval = EOperator.Greater;
            }
            else if (retval == EOperator.Less)
            {
              m_Pos++;
              retval = EOperator.NotEquals;
              end = true;
            }
            else
              end = true;
            break;

          // A single '=' means Equals. A preceding '>' or '<' forms ">=" or "<=".
          case '=':
            if (retval == EOperator.End)
            {
              m_Pos++;
              retval = EOperator.Equals;
              end = true;
            }
            else if (retval == EOperator.Greater)
            {
              m_Pos++;
              retval = EOperator.EGreater;
              end = true;
            }
            else if (retval == EOperator.Less)
            {
              m_Pos++;
              retval = EOperator.ELess;
              end = true;
            }
            else
              end = true;
            break;

          // The index is parsed by a nested ParseExpression on the same text. That parse stops at
          // the unconsumed ']', which is then checked and skipped here. The index must evaluate to
          // a decimal.
          case '[':
            if (retval == EOperator.End)
            {
              retval = EOperator.Array;
              m_Pos++;
              obj = new ExpObj();
              obj.m_Val = GetExpression((string)null);
              if (!(obj.m_Val is decimal))
                DbXmlExc.Throw(this, "Index in array[] cannot be '{0}' but 'decimal'", obj.m_Val.GetType());
              name = "";

              if (m_Text.Length <= m_Pos || m_Text[m_Pos] != ']')
                DbXmlExc.Throw(this, "Expecting ']'");
              m_Pos++;
            }
            end = true;
            break;

          // Array literal such as {1, 'a', x}: comma-separated nested expressions collected into a
          // DbXmlArray until '}'.
          case '{':
            if (retval == EOperator.End)
            {
              retval = EOperator.Object;
              DbXmlArray arr = new DbXmlArray();
              object val;

              m_Pos++;
              for (; ; )
              {
                val = GetExpression((string)null);
                arr.Add(val);

                if (m_Text.Length <= m_Pos)
                  DbXmlExc.Throw(this, "Expecting '}' or ','");

                if (m_Text[m_Pos] == ',')
                  m_Pos++;
                else if (m_Text[m_Pos] == '}')
                {
                  m_Pos++;
                  break;
                }
                else
                  DbXmlExc.Throw(this, "Expecting '}' or ','");
              }
              name = "";
              obj = new ExpObj();
              obj.m_Val = arr;
            }
            end = true;
            break;

          // Quoted string. A backslash takes the next character literally, so 'it\'s' yields it's.
          // Reaching the end of the text without a closing quote throws.
          case '\'':
            if (retval == EOperator.End)
            {
              retval = EOperator.Object;
              m_Pos++;
              end_str = false;
              for (; m_Text.Length > m_Pos; m_Pos++)
              {
                c = m_Text[m_Pos];
                if (c == '\\' && m_Text.Length > m_Pos + 1)
                {
                  m_Pos++;
                  c = m_Text[m_Pos];
                }
                else if (c == '\'')
                {
                  end_str = true;
                  m_Pos++;
                  break;
                }
                s.Append(c);
              }
              if (!end_str)
                DbXmlExc.Throw(this, "Expecting end of string.");
              obj = new ExpObj();
              obj.m_Val = s.ToString();
              name = "'" + obj.m_Val + "'";
            }
            end = true;
            break;


          // Member access: reads the identifier after '.' (blanks allowed in between).
          // ParseExpression pairs it with the struct already on the value stack.
          case '.':
            if (retval == EOperator.End)
            {
              retval = EOperator.Struct;
              m_Pos++;
              SkipWhite();
              for (; m_Text.Length > m_Pos; m_Pos++)
              {
                c = m_Text[m_Pos];
                if (char.IsLetterOrDigit(c) || c == '_')
                  s.Append(c);
                else
                  break;
              }
              if (s.Length == 0)
                DbXmlExc.Throw(this, "Expecting symbol after struct operator.");
              name = s.ToString();
            }
            end = true;
            break;

          // Typed literal of the form #<type><data>#, where the type character selects the
          // parsing: d for date, b for hex bytes, n for national text.
          case '#':
            if (retval == EOperator.End)
            {
              retval = EOperator.Object;
              m_Pos++;
              if (m_Text.Length <= m_Pos)
                DbXmlExc.Throw(this, "Expecting character");
              char type = m_Text[m_Pos];
              m_Pos++;
              for (; m_Text.Length > m_Pos; m_Pos++)
              {
                c = m_Text[m_Pos];
                if (c == '#')
                  break;

                s.Append(c);
              }
              if (m_Text.Length <= m_Pos)
                DbXmlExc.Throw(this, "Expecting '#'");
              else
                m_Pos++;
              string data = s.ToString();
              obj = new ExpObj();

              switch (type)
              {
                case 'd':
                  // Dates are parsed with the fr-FR culture, so the data is read day before month,
                  // for example #d31/12/2020#.
                  IFormatProvider fp = new CultureInfo("fr-FR", true);
                  try
                  {
                    obj.m_Val = DateTime.Parse(s.ToString(), fp, System.Globalization.DateTimeStyles.NoCurrentDateDefault);
                  }
                  catch (SystemException e)
                  {
                    DbXmlExc.Throw(this, e.Message);
                  }
                  name = "#d" + data + '#';
                  break;

                // Each pair of hex digits becomes one byte, so #b0aff# fails on its odd length,
                // while #b0aff0# gives three bytes.
                case 'b':
                  if (data.Length % 2 != 0)
                    DbXmlExc.Throw(this, "Bad byte array length");
                  byte[] ret = new byte[data.Length / 2];
                  for (int i = 0; i < data.Length / 2; i++)
                  {
                    try
                    {
                      ret[i] = byte.Parse(data.Substring(i * 2, 2), NumberStyles.AllowHexSpecifier);
                    }
                    catch (SystemException e)
                    {
                      DbXmlExc.Throw(this, e.Message);
                    }
                  }
                  obj.m_Val = ret;
                  break;

                // In debug mode a missing national text only raises a warning; the value still
                // comes from GetText.
                case 'n':
                  if (m_Debug && !CommonUtils.National.TextExists(data))
                    OutputText(WrapperOutputType.Warning, string.Format("National text '{0}' does not exist", data));
                  obj.m_Val = CommonUtils.National.GetText(data);
                  name = "#n" + data + '#';
                  break;

                default:
                  DbXmlExc.Throw(this, "Unknown initializer '#{0}'", type);
                  break;
              }
            }
            end = true;
            break;

          default:

            // Identifiers and numbers share this path. Characters accumulate while the token is
            // still an Object, and any other character throws.
            if (char.IsLetterOrDigit(c) || c == '_')
            {
              if (retval == EOperator.End || retval == EOperator.Object)
              {
                retval = EOperator.Object;
                s.Append(c);
                m_Pos++;
              }
              else
                end = true;
            }
            else
              DbXmlExc.Throw(this, "Unexpected character '{0}'", c);
            break;
        }
      }
      while (!end);

      // Only a bare word reaches this point without a value. It is turned into a number, a keyword
      // operator, a boolean or a variable lookup.
      if (retval == EOperator.Object && obj == null)
      {
        obj = new ExpObj();
        name = s.ToString();
        if (char.IsDigit(name[0]))
        {
          decimal dec = 0;
          // The "0x" prefix is parsed as hex through int.Parse, so "0x1F" gives 31. The length
          // check means "0x1" goes to decimal.Parse instead and fails.
          if (name.Length > 3 && name.StartsWith("0x"))
          {
            try
            {
              dec = int.Parse(name.Substring(2, name.Length - 2), NumberStyles.AllowHexSpecifier);
            }
            catch
            {
              DbXmlExc.Throw(this, "Bad hex number format '{0}'", name);
            }
            obj.m_Val = dec;
          }
          else
          {
            try
            {
              dec = decimal.Parse(name);
            }
            catch
            {
              DbXmlExc.Throw(this, "Bad number format '{0}'", name);
            }
            obj.m_Val = dec;
          }
        }
        else
        {
          // Keywords are matched case-sensitively: operators in upper case, true and false in
          // lower case. Any other word is a variable name.
          switch (name)
          {
            case "AND":
              retval = EOperator.And;
              break;

            case "OR":
              retval = EOperator.Or;
              break;

            case "NOT":
              retval = EOperator.Not;
              break;

            case "LEN":
              retval = EOperator.Len;
              break;

            case "EMPTY":
              retval = EOperator.Empty;
              break;

            case "HAS":
              retval = EOperator.Has;
              break;

            case "STRING":
              retval = EOperator.String;
              break;

            case "DECIMAL":
              retval = EOperator.Decimal;
              break;

            case "SECURED":
              retval = EOperator.Secured;
              break;

            case "true":
              obj.m_Val = true;
              break;

            case "false":
              obj.m_Val = false;
              break;

            // A strict lookup, so an unknown name throws instead of producing null.
            default:
              obj.m_Val = GetVar(name, true, escape);
              break;
          }
        }
      }
      return retval;
    }

    /// <summary>
    /// Throws unless the exact runtime types of both values appear in types; derived types do not
    /// match. With no types given it always throws, which is how Equals rejects operands of
    /// different types.
    /// </summary>
    void CheckType(string op, object val1, object val2, params Type[] types)
    {
      bool t1 = false, t2 = false;

      foreach (var t in types)
      {
        if (!t1)
          if (t == val1.GetType())
          {
            t1 = true;
            if (t2)
              break;
          }
        if (!t2)
          if (t == val2.GetType())
          {
            t2 = true;
            if (t1)
              break;
          }
      }
      if (!t1 || !t2)
      {
        StringBuilder s = new StringBuilder();

        s.Append("Cannot perform '");
        s.Append(op);
        s.Append("' on '");
        s.Append(val1.GetType());
        s.Append("' and '");
        s.Append(val2.GetType());
        s.Append('\'');

        DbXmlExc.Throw(this, s.ToString());
      }
    }

    /// <summary>
    /// Materializes a stack entry: reads the struct member or array element named by m_Index, or
    /// returns m_Val when there is no index. Errors from the container are rethrown with this task
    /// as context.
    /// </summary>
    object GetVal(ExpObj obj)
    {
      if (obj.m_Index != null)
      {
        if (obj.m_Index is string)
        {
          IDbXmlStruct s = obj.m_Val as IDbXmlStruct;

          if (s == null)
            DbXmlExc.Throw(this, "Could not perform struct operation on '{0}'", obj.m_Val.GetType());

          try
          {
            return s.Get((string)obj.m_Index);
          }
          catch (DbXmlExc e)
          {
            DbXmlExc.Throw(this, e.Message);
          }
        }
        else if (obj.m_Index is decimal)
        {
          IDbXmlArray arr = obj.m_Val as IDbXmlArray;

          if (arr == null)
            DbXmlExc.Throw(this, "Could not perform array[] operation on '{0}'", obj.m_Val.GetType());

          try
          {
            return arr.Get((decimal)obj.m_Index);
          }
          catch (DbXmlExc e)
          {
            DbXmlExc.Throw(this, e.Message);
          }
        }
        else
          DbXmlExc.Throw(this, "Internal error: ExpObj.m_Index is not string or decimal");
      }
      return obj.m_Val;
    }

    /// <summary>
    /// Pops one value-stack entry and requires it to hold a value; an empty stack or a null value
    /// is reported as an internal error.
    /// </summary>
    ExpObj GetExpObj(Stack<ExpObj> stack)
    {
      if (stack.Count <= 0)
        DbXmlExc.Throw(this, "Internal error: Stack is empty");

      ExpObj obj = stack.Pop();
      if (obj.m_Val == null)
        DbXmlExc.Throw(this, "Internal error: Value is null");
      return obj;
    }

    object GetVal(Stack<ExpObj> stack)
    {
      ExpObj obj = GetExpObj(stack);
      return GetVal(obj);
    }

    /// <summary>
    /// Pops the right operand first and then, for binary operators, the left one. Results are
    /// computed as val1 op val. For example, "10 - 3" pops 3 then 10 and pushes 7.
    /// </summary>
    void Execute(Stack<ExpObj> stack, EOperator oper)
    {
      object val = null, val1 = null;
      ExpObj obj = new ExpObj();

      val = GetVal(stack);
      if (!IsUnary(oper))
        val1 = GetVal(stack);
      switch (oper)
      {
        // Values of different runtime types are never equal; instead they raise a type error.
        case EOperator.Equals:
          if (val.GetType() != val1.GetType())
            CheckType("=", val, val1);
          obj.m_Val = val.Equals(val1);
          break;

        case EOperator.NotEquals:
          if (val.GetType() != val1.GetType())
            CheckType("=", val, val1);
          obj.m_Val = !val.Equals(val1);
          break;

        // Decimals and strings may be mixed. If either side is a string, both are concatenated as
        // text, so 'n' + 5 gives "n5".
        case EOperator.Plus:
          CheckType("+", val, val1, typeof(decimal), typeof(string));
          if (val.GetType() == typeof(String) || val1.GetType() == typeof(String))
            obj.m_Val = val1.ToString() + val.ToString();
          else obj.m_Val = (decimal)val1 + (decimal)val;
          break;

        case EOperator.Minus:
          CheckType("-", val, val1, typeof(decimal));
          obj.m_Val = (decimal)val1 - (decimal)val;
          break;

        case EOperator.Mul:
          CheckType("*", val, val1, typeof(decimal));
          obj.m_Val = (decimal)val1 * (decimal)val;
          break;

        case EOperator.Div:
          CheckType("/", val, val1, typeof(decimal));
          obj.m_Val = (decimal)val1 / (decimal)val;
          break;

        case EOperator.Mod:
          CheckType("%", val, val1, typeof(decimal));
          obj.m_Val = (decimal)val1 % (decimal)val;
          break;

        case EOperator.And:
          CheckType("AND", val, val1, typeof(bool));
          obj.m_Val = (bool)val1 && (bool)val;
          break;

        case EOperator.Or:
          CheckType("OR", val, val1, typeof(bool));
          obj.m_Val = (bool)val1 || (bool)val;
          break;

        case EOperator.Greater:
          CheckType(">", val, val1, typeof(decimal));
          obj.m_Val = (decimal)val1 > (decimal)val;
          break;

        case EOperator.Less:
          CheckType("<", val, val1, typeof(decimal));
          obj.m_Val = (decimal)val1 < (decimal)val;
          break;

        case EOperator.EGreater:
          CheckType(">=", val, val1, typeof(decimal));
          obj.m_Val = (decimal)val1 >= (decimal)val;
          break;

        case EOperator.ELess:
          CheckType("<=", val, val1, typeof(decimal));
          obj.m_Val = (decimal)val1 <= (decimal)val;
          break;

        // For a string, LEN gives its character count as a decimal. For an IDbXmlArray, it gives
        // the array's own Length value.
        case EOperator.Len:
          if (val is IDbXmlArray)
            obj.m_Val = ((IDbXmlArray)val).Length;
          else if (val is string)
            obj.m_Val = (decimal)((string)val).Length;
          else
            DbXmlExc.Throw(this, "Could not perform LEN on '{0}'", val.GetType());
          break;

        case EOperator.Empty:
          if (val is IDbXmlArray)
            obj.m_Val = ((IDbXmlArray)val).Length == 0;
          else if (val is string)
            obj.m_Val = ((string)val).Length == 0;
          else
            DbXmlExc.Throw(this, "Could not perform EMPTY on '{0}'", val.GetType());
          break;

        // The left operand must be an IDbXmlStruct and the right a member name string, as in "s
        // HAS 'Name'".
        case EOperator.Has:
          {
            bool ok = true;

            if (!(val1 is IDbXmlStruct)) ok = false;
            if (!(val is string)) ok = false;
            if (!ok) DbXmlExc.Throw(this, "Could not perform '{0}' HAS '{1}'. There must be 'IDbXmlStruct' on the left and 'string' on the right", val1.GetType(), val.GetType());
            obj.m_Val = ((IDbXmlStruct)val1).Has(val.ToString());
            break;
          }

        case EOperator.Not:
          if (val is bool)
            obj.m_Val = !(bool)val;
          else
            DbXmlExc.Throw(this, "Could not perform NOT on '{0}'", val.GetType());
          break;

        case EOperator.UnaryMinus:
          if (val is decimal)
            obj.m_Val = -(decimal)val;
          else
            DbXmlExc.Throw(this, "Could not perform '-' on '{0}'", val.GetType());
          break;

        case EOperator.Decimal:
          if (val is string)
          {
            try
            {
              obj.m_Val = decimal.Parse(val.ToString());
            }
            catch
            {
              DbXmlExc.Throw(this, "Invalid number format of '{0}'", val.ToString());
            }
          }
          else
            DbXmlExc.Throw(this, "Could not perform 'DECIMAL' on '{0}'", val.GetType());
          break;

        // Converts with DbSecuredColumn's cast from string.
        case EOperator.Secured:
          if (val is string)
            obj.m_Val = (DbSecuredColumn)val.ToString();
          else
            DbXmlExc.Throw(this, "Could not perform 'SECURED' on '{0}'", val.GetType());
          break;

        case EOperator.String:
          obj.m_Val = val.ToString();
          break;

        default:
          DbXmlExc.Throw(this, "Unknown operator '{0}'", oper);
          break;
      }
      stack.Push(obj);
    }

    ExpObj ParseExpression(string exp)
    {
      return ParseExpression(exp, false);
    }

    /// <summary>
    /// Parses and evaluates exp with operator precedence in one pass and returns the final stack
    /// entry, which may still carry a pending index. A null exp continues on the current m_Text
    /// from m_Pos and stops at the first unmatched ')' or at a ',', ']' or '}'.
    /// </summary>
    ExpObj ParseExpression(string exp, bool escape)
    {
      Stack<EOperator> opstack = new Stack<EOperator>();
      Stack<ExpObj> valstack = new Stack<ExpObj>();

      bool end = false;
      // These flags track what may come next and are checked per token. After an operand, only a
      // binary operator, ')', '.' or '[' is accepted. After an operator or '(', only an operand, a
      // unary operator or '(' is accepted.
      bool operand_needed = false;
      bool operator_needed = true;
      bool unary_allowed = true;
      bool binary_allowed = true;
      bool expression_needed = true;

      // Only a top-level call resets the cursor; a nested call keeps reading the shared text.
      if (exp != null)
      {
        m_Text = exp;
        m_Pos = 0;
      }

      while (!end)
      {
        ExpObj obj;
        string name;
        EOperator act = ReadOperand(out obj, out name, escape);

        if (expression_needed)
          if (act == EOperator.End || act == EOperator.RBracket)
            DbXmlExc.Throw(this, "Expression needed.");
        expression_needed = false;

        switch (act)
        {
          case EOperator.End:
            end = true;
            break;

          // After the operand is pushed, all unary operators waiting on top of the operator stack
          // are applied to it at once, so "NOT a AND b" evaluates as (NOT a) AND b.
          case EOperator.Object:
            if (!operator_needed)
              DbXmlExc.Throw(this, "Unexpected symbol '{0}'", name);
            operand_needed = true;
            operator_needed = false;
            unary_allowed = false;
            binary_allowed = true;
            valstack.Push(obj);
            while (opstack.Count > 0)
            {
              if (!IsUnary(opstack.Peek()))
                break;
              Execute(valstack, opstack.Pop());
            }
            break;

          case EOperator.LBracket:
            if (!unary_allowed)
              DbXmlExc.Throw(this, "Unexpeceted character '('");
            operand_needed = false;
            operator_needed = true;
            unary_allowed = true;
            binary_allowed = false;
            opstack.Push(EOperator.LBracket);
            break;

          // Unwinds to the matching '('. An unmatched ')' ends this parse and steps back one
          // character so the caller, for example FormatExpressions, sees the ')' again.
          case EOperator.RBracket:
            if (!binary_allowed)
              DbXmlExc.Throw(this, "Unexpeceted character ')'");
            operand_needed = true;
            operator_needed = false;
            unary_allowed = true;
            binary_allowed = true;
            while (opstack.Count > 0)
            {
              if (opstack.Peek() == EOperator.LBracket)
                break;
              Execute(valstack, opstack.Pop());
            }

            if (opstack.Count == 0)
            {
              m_Pos--;
              end = true;
            }
            else
            {
              // The '(' itself is dropped, and unary operators before the bracket now apply to the
              // whole bracketed value.
              opstack.Pop();
              while (opstack.Count > 0)
              {
                if (!IsUnary(opstack.Peek()))
                  break;
                Execute(valstack, opstack.Pop());
              }
            }
            break;

          // Replaces the struct on the value stack with a pending member reference. It is read
          // later by GetVal, or written by SetExpression.
          case EOperator.Struct:
            if (!operand_needed)
              DbXmlExc.Throw(this, "Unexpeceted struct operation");
            operand_needed = true;
            operator_needed = false;
            unary_allowed = false;
            binary_allowed = true;
            object stru = GetVal(valstack);
            if (!(stru is IDbXmlStruct))
              DbXmlExc.Throw(this, "Could not perform struct operation '{0}', operand is not IDbXmlStruct", name);
            obj = new ExpObj();
            obj.m_Val = stru;
            obj.m_Index = name;
            valstack.Push(obj);
            break;

          case EOperator.Array:
            if (!operand_needed)
              DbXmlExc.Throw(this, "Unexpeceted array[] operation");
            operand_needed = true;
            operator_needed = false;
            unary_allowed = false;
            binary_allowed = true;
            object arr = GetVal(valstack);
            if (!(arr is IDbXmlArray))
              DbXmlExc.Throw(this, "Could not perform array[] operation, operand is not IDbXmlArray");
            // obj arrives from ReadOperand with the decimal index in m_Val; it is moved to m_Index
            // and the array becomes the value.
            obj.m_Index = obj.m_Val;
            obj.m_Val = arr;
            valstack.Push(obj);
            break;

          // A '-' where an operand is expected becomes unary minus, as in "-5" or "2 * -x".
          default:
            if (!operand_needed && act == EOperator.Minus)
              act = EOperator.UnaryMinus;
            if (IsUnary(act))
            {
              if (!operator_needed)
                DbXmlExc.Throw(this, "Unexpeceted unary operator");

              operand_needed = false;
              operator_needed = true;
              unary_allowed = true;
              binary_allowed = false;
              opstack.Push(act);
            }
            else
            {
              if (!operand_needed)
                DbXmlExc.Throw(this, "Unexpeceted binary operator");

              operand_needed = false;
              operator_needed = true;
              unary_allowed = true;
              binary_allowed = false;
              // Pops operators of equal or higher priority first, which makes binary operators
              // left-associative. For example, "10 - 3 - 2" computes 7 first and then 5.
              int priority = GetPriority(act);

              while (opstack.Count > 0)
              {
                if (opstack.Peek() == EOperator.LBracket || GetPriority(opstack.Peek()) < priority)
                  break;
                Execute(valstack, opstack.Pop());
              }
              opstack.Push(act);
            }
            break;
        }
      }

      // An expression that ends right after an operator, such as "a +", is rejected here.
      if (operator_needed)
        DbXmlExc.Throw(this, "Operand needed");

      // Applies the remaining operators. A '(' left on the stack means a missing ')'.
      while (opstack.Count > 0)
      {
        if (opstack.Peek() == EOperator.LBracket)
          break;
        Execute(valstack, opstack.Pop());
      }

      if (opstack.Count != 0)
        DbXmlExc.Throw(this, "Expecting ')'");

      // Trailing text after the expression is an error only for top-level parses; nested parses
      // may stop early on purpose.
      if ((exp != null) && (m_Text.Length != m_Pos))
        DbXmlExc.Throw(this, "Expression syntax error");

      return GetExpObj(valstack);
    }

    public object GetExpression(string exp)
    {
      return GetExpression(exp, false);
    }

    /// <summary>
    /// Evaluates exp to a plain value. Clearing m_Text after a top-level parse leaves nested
    /// parses, which pass null, working on the outer text.
    /// </summary>
    public object GetExpression(string exp, bool escape)
    {
      ExpObj obj = ParseExpression(exp, escape);

      if (exp != null)
        m_Text = null;
      return GetVal(obj);
    }

    /// <summary>
    /// Assigns val to a variable name, a struct member or an array element. A plain identifier goes
    /// straight to SetVar. Anything else must parse to an entry with a pending index, such as
    /// "s.Name" or "arr[2]".
    /// </summary>
    public void SetExpression(string exp, object val)
    {
      if (CheckSingleVar(exp))
      {
        SetVar(exp, val);
        return;
      }

      ExpObj obj = ParseExpression(exp);

      if (obj.m_Index is string)
      {
        IDbXmlStruct stru = obj.m_Val as IDbXmlStruct;

        if (stru == null)
          DbXmlExc.Throw(this, "Could not perform struct operation on '{0}'", obj.m_Val.GetType());

        try
        {
          stru.Set((string)obj.m_Index, val);
        }
        catch (DbXmlExc e)
        {
          DbXmlExc.Throw(this, e.Message);
        }
      }
      else if (obj.m_Index is decimal)
      {
        IDbXmlArray arr = obj.m_Val as IDbXmlArray;

        if (arr == null)
          DbXmlExc.Throw(this, "Could not perform array[] operation on '{0}'", obj.m_Val.GetType());

        try
        {
          arr.Set((decimal)obj.m_Index, val);
        }
        catch (DbXmlExc e)
        {
          DbXmlExc.Throw(this, e.Message);
        }
      }
      else
        DbXmlExc.Throw(this, "Set failed. '{0}' is not LValue", exp);

      m_Text = null;
    }


    /// <summary>
    /// Variables of this task, checked by GetVar before the executor's tables.
    /// </summary>
    Dictionary<string, object> m_Vars;
    DbXmlFunction m_Func;
    DbXmlTaskDone m_TaskDone;
    DbXmlTask m_ParentTask;
    /// <summary>
    /// Saved positions of enclosing node lists. ProcessCode pushes one when entering a nested
    /// block, and ProcessNextCmd pops one when that block ends.
    /// </summary>
    Stack<CodeItem> m_Stack;

    class CodeItem
    {
      public int m_ActPos;
      public List<DbXmlNode> m_Nodes;

      public CodeItem(int act_pos, List<DbXmlNode> nodes)
      {
        m_ActPos = act_pos;
        m_Nodes = nodes;
      }
    }

    /// <summary>
    /// Index of the next node to run in m_Nodes; ProcessNextCmd advances it before executing a
    /// node.
    /// </summary>
    int m_ActPos;
    List<DbXmlNode> m_Nodes;

    public int m_CommandsCount;
    /// <summary>
    /// m_InParent is true only while a parent runs this task synchronously. It stops a finished
    /// child from re-entering the parent through CommandDone.
    /// </summary>
    public bool m_AutoProgress, m_Finished, m_InParent, m_Debug;
    string m_DebugLevel;
    public int m_LastProgress;

    public DbXmlTask(DbXmlFunction func, DbXmlTaskDone done)
    {
      m_Func = func;
      m_Vars = new Dictionary<string, object>();
      m_Stack = new Stack<CodeItem>();
      m_TaskDone = done;
      // Debug output is on only if the executor has debug on and a function is given. When the
      // executor restricts debugging to marked functions, that function must also be marked.
      m_Debug = DbXmlExecutor.m_Debug && func != null && (func.m_Debug || !DbXmlExecutor.m_OnlyDebugFunc);
      m_DebugLevel = "";
      m_CommandsCount = 0;
    }

    /// <summary>
    /// Runs nodes until a command does not finish at once, the task ends, or a DbXmlExc occurs. A
    /// pending command later resumes this loop by calling CommandDone.
    /// </summary>
    void ProcessNextCmd()
    {
      try
      {
        for (; ; )
        {
          // Switching to login mode aborts the task: cleanup runs and controls are deactivated
          // unless their hiding was suppressed once.
          if (WrapperMain.Mode == DbMode.Login)
          {
            DbMain.XMLCleanup();
            if (DbXmlExecutor.m_NoControlsHide)
              DbXmlExecutor.m_NoControlsHide = false;
            else
              WrapperMain.Activate(false);
            return;
          }

          // The current block is exhausted, so control returns to the enclosing block. Once none
          // is left, the task is finished.
          while (m_ActPos >= m_Nodes.Count)
          {
            if (WrapperMain.Mode == DbMode.Login)
            {
              DbMain.XMLCleanup();
              if (DbXmlExecutor.m_NoControlsHide)
                DbXmlExecutor.m_NoControlsHide = false;
              else
                WrapperMain.Activate(false);
              return;
            }

            if (m_Stack.Count == 0)
            {
              m_Finished = true;
              if (m_ParentTask != null)
              {
                // Copies each out value back into the caller's variables. An out variable never
                // set in the function is an error. Profiles skip this step.
                if (!m_Func.m_Profile)
                {
                  object val;

                  foreach (string s in m_Func.m_OutsFills)
                  {
                    val = GetVar(s, false);
                    if (val == null)
                      DbXmlExc.Throw(this, "Out parameter '{0}' not defined in function '{1}'", s, m_Func.m_Name);
                    m_ParentTask.SetVar(s, val);
                  }
                }

                m_ParentTask.m_CommandsCount += this.m_CommandsCount;

                // A child that finishes inside the parent's own call leaves resumption to the
                // parent, which checks m_Finished. A child that finished later resumes the parent
                // here.
                if (!m_InParent)
                  m_ParentTask.CommandDone(null);
              }
              else
              {
                // Only the top-level task runs the final cleanup and UI deactivation.
                if (!DbXmlExecutor.m_PostponeCleanup)
                  DbMain.XMLCleanup();
                if (DbXmlExecutor.m_NoControlsHide)
                  DbXmlExecutor.m_NoControlsHide = false;
                else
                  WrapperMain.Activate(false);
                if (m_Debug)
                  OutputText(WrapperOutputType.Text, "Done. Totally processed commands " + m_CommandsCount);
              }
              if (m_TaskDone != null)
                m_TaskDone(this);
              return;
            }

            CodeItem item = m_Stack.Pop();
            m_ActPos = item.m_ActPos;
            m_Nodes = item.m_Nodes;
            // Shortens the debug indent by one tab when leaving a nested block.
            if (m_DebugLevel.Length >= DbXmlExecutor.m_TabSize)
              m_DebugLevel = m_DebugLevel.Substring(0, m_DebugLevel.Length - DbXmlExecutor.m_TabSize);
          }

          // The position is advanced before the command runs, so GetActNode and the
          // node-navigation methods see this node as already consumed.
          DbXmlNode node = m_Nodes[m_ActPos++];
          Type type = DbXmlExecutor.GetCmd(node.m_Name);
          if (type != null)
          {
            m_CommandsCount++;
            if (m_AutoProgress)
              WrapperMain.AddProgress(1);

            // A fresh command object is built for each node through its parameterless constructor.
            System.Reflection.ConstructorInfo ci = type.GetConstructor(new Type[0]);
            if (ci == null)
              throw new SystemException(string.Format("Contructor of type {0} not defined", type.ToString()));
            DbXmlCmd cmd = (DbXmlCmd)ci.Invoke(new object[0]);
            if (m_Debug)
              OutputNode(node, cmd.MaxDebugLevel);
            cmd.Init(this, node);
            cmd.InExecute = true;
            cmd.Execute();
            cmd.InExecute = false;
            // A command that completes synchronously lets the loop continue; otherwise the loop
            // exits and waits for CommandDone.
            if (cmd.Finished)
            {
              if (cmd.Error != null)
                DbXmlExc.Throw(this, cmd.Error);
              continue;
            }
            break;
          }

          // A node that is not a command is treated as a call to a user function, which runs as a
          // child task with its own variables.
          DbXmlFunction func = DbXmlExecutor.GetFunc(node.m_Name);
          if (func != null)
          {
            m_CommandsCount++;
            if (m_AutoProgress)
              WrapperMain.AddProgress(1);
            if (m_Debug)
              OutputNode(node, 0);

            if (func.m_Profile)
              DbXmlExc.Throw(this, "Could not directly start profile '{0}' from xml", func.m_Name);

            DbXmlTask task = new DbXmlTask(func, null);
            if (task.m_Debug)
              task.m_DebugLevel = m_DebugLevel + DbXmlExecutor.m_TabString;
            task.m_AutoProgress = this.m_AutoProgress;

            // Marks the synchronous part of the child's run, so a child that finishes immediately
            // does not call back into this loop.
            task.m_InParent = true;
            task.Run(this, node);
            task.m_InParent = false;

            if (task.m_Finished)
              continue;
            break;
          }

          DbXmlExc.Throw(this, "Function '{0}' not defined", node.m_Name);
        }
      }
      catch (DbXmlExc e)
      {
        Failed(e);
      }
    }

    /// <summary>
    /// Reports the error and signals failure by calling the root task's completion callback with
    /// null. Intermediate tasks receive no callback.
    /// </summary>
    private void Failed(DbXmlExc e)
    {
      WrapperMain.OutDebug(WrapperOutputType.Error, e.Message);
      DbXmlTask p = this;
      for (; ; )
      {
        if (p.m_ParentTask == null)
          break;
        p = p.m_ParentTask;
      }
      if (p.m_TaskDone != null)
        p.m_TaskDone(null);
    }

    /// <summary>
    /// Enters a nested block: saves the current position and list, and continues with nodes from
    /// their start. An empty or null list is ignored, and the current block simply continues.
    /// </summary>
    public void ProcessCode(List<DbXmlNode> nodes)
    {
      if (nodes == null || nodes.Count <= 0)
        return;
      m_Stack.Push(new CodeItem(m_ActPos, m_Nodes));
      m_ActPos = 0;
      m_Nodes = nodes;
      if (m_Debug)
        m_DebugLevel += DbXmlExecutor.m_TabString;
    }

    /// <summary>
    /// Lets a running command look at the sibling after its own node without consuming it; null at
    /// the end of the block.
    /// </summary>
    public DbXmlNode GetNextNode()
    {
      if (m_Nodes.Count > m_ActPos)
        return m_Nodes[m_ActPos];
      return null;
    }

    public void SkipNextNode()
    {
      if (m_Nodes.Count > m_ActPos)
        m_ActPos++;
    }

    /// <summary>
    /// Steps back so that a node already consumed will run again on the next pass.
    /// </summary>
    public void ReturnOneNode()
    {
      if (m_ActPos > 0)
        m_ActPos--;
    }

    /// <summary>
    /// Resumes the task after an asynchronous command. A non-null error is wrapped in a DbXmlExc
    /// and reported through Failed instead of continuing.
    /// </summary>
    public void CommandDone(string error)
    {
      if (error != null)
      {
        try
        {
          DbXmlExc.Throw(this, error);
        }
        catch (DbXmlExc e)
        {
          Failed(e);
        }

      }
      else
        ProcessNextCmd();
    }

    /// <summary>
    /// Starts the function with positional arguments, whose count must equal its parameter count.
    /// It runs node's children when a node is given, and the function's own nodes otherwise.
    /// </summary>
    internal void Run(DbXmlNode node, params object[] pars)
    {
      if (pars.Length != m_Func.m_Params.Count)
        DbXmlExc.Throw("Func '{0}' needs {1} params, but there's {2} provided", m_Func.m_Name, m_Func.m_Params.Count, pars.Length);

      for (int i = 0; i < pars.Length; i++)
        SetVar(m_Func.m_Params[i], pars[i]);
      m_ActPos = 0;
      if (node != null)
        m_Nodes = node.m_Nodes;
      else
        m_Nodes = m_Func.m_Nodes;
      OutputFunc(false);
      ProcessNextCmd();
    }

    /// <summary>
    /// Starts the function as a call from task. Each parameter comes from the calling node's
    /// attribute of the same name, evaluated in the caller's variable scope.
    /// </summary>
    internal void Run(DbXmlTask task, DbXmlNode node)
    {
      foreach (string s in m_Func.m_Params)
      {
        string val = task.GetAttr(node, s, false);
        if (val == null)
          DbXmlExc.Throw(task, "Function call missing parameter '{0}'", s);
        var v = task.GetExpression(task.GetAttr(node, s, true));
        SetVar(s, v);
      }

      m_ActPos = 0;
      m_Nodes = m_Func.m_Nodes;
      m_ParentTask = task;
      OutputFunc(false);
      ProcessNextCmd();
    }

    /// <summary>
    /// Builds profile items. The out-fill variables are set from pars, then each child node must be
    /// an 'item' element. An item with an Exp attribute is included only when the attribute
    /// evaluates to true.
    /// </summary>
    internal void Fill(List<DbXmlProfileItem> list, params object[] pars)
    {
      if (pars.Length != m_Func.m_OutsFills.Count)
        DbXmlExc.Throw(this, "Profile fill '{0}' needs {1} params, but there's {2} provided", m_Func.m_Name, m_Func.m_OutsFills.Count, pars.Length);

      for (int i = 0; i < pars.Length; i++)
        SetVar(m_Func.m_OutsFills[i], pars[i]);

      OutputFunc(true);

      foreach (DbXmlNode node in m_Func.m_Nodes)
      {
        if (node.m_Name != "item")
          DbXmlExc.Throw(node, "Expecting 'item' element, but found '{0}'", node.m_Name);

        string exp = GetAttr(node, "Exp", false);
        if (exp != null)
        {
          object obj = null;
          try
          {
            obj = GetExpression(exp);
          }
          catch (DbXmlExc e)
          {
            DbXmlExc.Throw(node, e.Message);
          }

          // The condition must evaluate to a bool; any other type throws instead of being treated
          // as true or false.
          if (!(obj is bool))
            DbXmlExc.Throw(node, "Expression in item must be 'bool', but is '{0}'", obj.GetType());
          if (!((bool)obj))
            continue;
        }

        // Text is preferred. NationalText is used only when Text is absent, and the item is then
        // flagged as national.
        DbXmlProfileItem item = new DbXmlProfileItem();
        item.m_Name = GetAttr(node, "Text", false);
        if (item.m_Name == null)
        {
          item.m_Name = GetAttr(node, "NationalText", false);
          if (item.m_Name == null)
            DbXmlExc.Throw(node, "'Text' or 'NationalText' must be sepcified");
          item.m_IsNational = true;
        }

        item.m_Func = m_Func;
        item.m_Node = node;
        list.Add(item);
      }
    }

    /// <summary>
    /// Writes only when both this task and the executor have debug on. Warnings and errors are not
    /// indented, while other output gets the current nesting indent.
    /// </summary>
    public void OutputText(WrapperOutputType type, string text)
    {
      if (!m_Debug || !DbXmlExecutor.m_Debug)
        return;
      if (type == WrapperOutputType.Warning || type == WrapperOutputType.Error)
        WrapperMain.OutDebug(type, text);
      else
        WrapperMain.OutDebug(type, m_DebugLevel + text);
    }

    void OutputFunc(bool fill)
    {
      if (!m_Debug)
        return;
      StringBuilder s = new StringBuilder();
      List<string> list;

      if (fill)
        s.Append("fill '");
      else
        s.Append("call '");
      s.Append(m_Func.m_Name);
      s.Append("' in ");
      s.Append(m_Func.m_Source);
      s.Append(", line ");
      s.Append(m_Func.m_Line);
      s.Append(" (");

      if (fill)
        list = m_Func.m_OutsFills;
      else
        list = m_Func.m_Params;

      // Despite its name, 'first' becomes true after the first entry and puts a space before each
      // later one.
      bool first = false;
      object obj;

      foreach (string sp in list)
      {
        if (first)
          s.Append(' ');
        else
          first = true;
        s.Append(sp);
        s.Append('=');
        obj = GetVar(sp, true);
        if (obj is string)
          s.Append('\'');
        s.Append(obj.ToString());
        if (obj is string)
          s.Append('\'');
      }

      s.Append(')');
      OutputText(WrapperOutputType.Debug, s.ToString());
    }

    /// <summary>
    /// Renders node as an opening tag with its attributes, then recurses into children up to level
    /// more layers. With level 0 only the node itself is shown.
    /// </summary>
    void AddDebugOutput(StringBuilder s, DbXmlNode node, int level)
    {
      s.Append("<");
      s.Append(node.m_Name);
      if (node.m_Attrs != null)
        foreach (KeyValuePair<string, string> p in node.m_Attrs)
        {
          s.Append(" ");
          s.Append(p.Key);
          s.Append("=\"");
          s.Append(p.Value);
          s.Append('"');
        }
      s.Append('>');
      if (level > 0 && node.m_Nodes != null)
        foreach (DbXmlNode n in node.m_Nodes)
          AddDebugOutput(s, n, level - 1);
    }

    /// <summary>
    /// Prefixes the rendered node with its source line, for example "12:&lt;set Name=\"a\"&gt;".
    /// </summary>
    public void OutputNode(DbXmlNode node, int level)
    {
      StringBuilder s = new StringBuilder();

      s.Append(node.m_Line);
      s.Append(":");

      AddDebugOutput(s, node, level);

      OutputText(WrapperOutputType.Text, s.ToString());
    }

    public void SetVar(string name, object value)
    {
      if (m_Vars.ContainsKey(name))
        m_Vars[name] = value;
      else
        m_Vars.Add(name, value);
    }

    /// <summary>
    /// Looks up task variables first, then executor tables of that name. Escaping applies only to
    /// string variables. A missing name throws when strict and otherwise yields null.
    /// </summary>
    public object GetVar(string name, bool strict, bool escape)
    {
      object ret;

      if (m_Vars.TryGetValue(name, out ret))
      {
        if (escape && ret is string)
          return DbDataTable.EscapeSpecialCharacters((string)ret);
        return ret;
      }

      DbXmlTable t = DbXmlExecutor.GetTable(name);

      if (t != null)
        return t;

      if (strict)
        DbXmlExc.Throw(this, "Unknown variable '{0}'", name);

      return null;
    }

    public object GetVar(string name, bool strict)
    {
      return GetVar(name, strict, false);
    }

    public void RemoveVar(string name)
    {
      m_Vars.Remove(name);
    }

    /// <summary>
    /// Tells whether name is a bare identifier: a letter or '_' followed by letters, digits or '_'.
    /// The name must be non-empty, since its first character is read directly.
    /// </summary>
    public bool CheckSingleVar(string name)
    {
      var first = name[0];
      var b = first == '_' || char.IsLetter(first);

      if (b == false)
        return false;

      bool result = true;

      foreach (var c in name)
      {
        if (c == '_' || char.IsLetterOrDigit(c) == true)
          continue;

        result = false;
        break;
      }

      return result;
    }

    /// <summary>
    /// Returns the node most recently taken for execution, or the first node if none has been taken
    /// yet, and null without a node list.
    /// </summary>
    public DbXmlNode GetActNode()
    {
      if (m_Nodes == null)
        return null;
      if (m_ActPos > 0)
        return m_Nodes[m_ActPos - 1];
      if (m_Nodes.Count > 0)
        return m_Nodes[0];
      return null;
    }

    /// <summary>
    /// Returns the attribute's raw text, or null when it is absent; with strict set, absence
    /// throws.
    /// </summary>
    public string GetAttr(DbXmlNode node, string attr, bool strict)
    {
      string retval = null;

      if (node.m_Attrs == null)
      {
        if (strict)
          DbXmlExc.Throw(this, "Compulsory attribute '{0}' not found", attr);
        return null;
      }

      if (!node.m_Attrs.TryGetValue(attr, out retval))
        if (strict)
          DbXmlExc.Throw(this, "Compulsory attribute '{0}' not found", attr);
      return retval;
    }

    /// <summary>
    /// Evaluates the attribute as an expression. When type is given, the result's exact runtime
    /// type must equal it. A missing attribute yields null or, when strict, throws.
    /// </summary>
    public object GetAttrAsExp(DbXmlNode node, string attr, bool strict, Type type)
    {
      string val = GetAttr(node, attr, strict);

      if (val != null)
      {
        object exp = GetExpression(val);

        if (type != null && exp.GetType() != type)
          DbXmlExc.Throw(this, "Attribute '{0}' has to be type '{1}', but is '{2}'", attr, type, exp.GetType());
        return exp;
      }
      return null;
    }

    /// <summary>
    /// Like GetAttrAsExp, but a missing attribute returns def unchanged, without checking its type.
    /// </summary>
    public object GetAttrAsExpDefault(DbXmlNode node, string attr, object def, Type type)
    {
      string val = GetAttr(node, attr, false);

      if (val != null)
      {
        object exp = GetExpression(val);

        if (type != null && exp.GetType() != type)
          DbXmlExc.Throw(this, "Attribute '{0}' has to be type '{1}', but is '{2}'", attr, type, exp.GetType());
        return exp;
      }
      return def;
    }

    /// <summary>
    /// Quotes strings so that expression results can be written back as literal text; other values
    /// use ToString.
    /// </summary>
    public string FormatObject(object obj)
    {
      if (obj is string)
        return "'" + obj + "'";
      return obj.ToString();
    }
  }
}

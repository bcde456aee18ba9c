/*
 * Runs reads and inserts against the in-memory tables returned by DbMain.GetTable. Select turns a
 * format string and its arguments into a DataTable filter expression and returns the matching
 * rows. It returns an empty array for a few named tables and null when the filter fails; IsEmpty
 * treats both null and empty results as empty. Insert separates primary-key and tech-counter
 * values from the other column fills, joins the key values into one comma-separated string, and
 * hands both to DbInsert, returning the row it creates.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;

namespace Wrapper.Database.XmlExecutor
{
  public class DbExecutor
  {
    // Return null  or   data rows..
    public DataRow[] Select( string tab_name , string where , params Object[] pars )
    {
      DataRow[] rs = null;
      DbDataTable tab = DbMain.GetTable( tab_name );
	  
      if (tab == null)
        Throw("Table '{0}' not found" , tab_name);

      // CCT_USERS and SIP_TERMINALS always give an empty array, and so does CCT_STATIONS when the
      // filter starts with "UserId"; no filter is evaluated for them.
      if ((tab_name.Equals("CCT_USERS")) || (tab_name.Equals("SIP_TERMINALS")) || ((tab_name.Equals("CCT_STATIONS")) && (where != null) && (where.StartsWith("UserId"))))
        rs = new DataRow[0];
      else
      {
        if (where == null)
        {
          rs = tab.Select();
        }
        else
        {
           try
                 {
            where = string.Format(where, pars);
            rs = tab.Select(where);
            }
           catch (System.SystemException e)
           {
                 WrapperMain.OutDebug(WrapperOutputType.Error, string.Format( "ADO.NET select(\"{0}\") {1}" , where , e.Message)); 
                 // Null, unlike the empty array above, marks a failed filter; IsEmpty does not
                 // tell the two apart.
                 rs = null;
           }      
        }
      }
      return rs;
    }

    // DEPRECATED
    public DataRow[] SelectIndex(string Table, string Index, params object[] pars)
    {
      return null;
    }

    public DataRow Insert(string tab_name, params DbColFill[] fills)
    {
      List<DbColFill> user_fills = new List<DbColFill>();
      DbDataTable tab     = DbMain.GetTable(tab_name);
      
      if (tab == null)
        Throw("Table '{0}' not found" , tab_name);

	  // Primary keys
      int count = tab.m_PkCount;
      int var_count = 0;

	  // Tech counter
      if (tab.m_TcIndex != -1)
        var_count++;

      // Key slots are the m_PkCount columns starting at m_PkStartIndex, followed by the tech
      // counter column when m_TcIndex is not -1; this order sets the order of values in the key
      // string. With m_PkAuto the last primary key is marked not needed, so it may be left out of
      // the fills.
      Pk[] pks = new Pk[count + var_count];
   
      // Prepare primary key columns
      for (int i = 0; i < count; i++)
      {
        pks[i].Name   = tab.Columns[i + tab.m_PkStartIndex].ColumnName;
        pks[i].Type   = tab.Columns[i + tab.m_PkStartIndex].DataType;
        pks[i].Needed = true;
        pks[i].Value  = null;    // Not inicialized
      }
        
      // Auto primary key is not needed
      if (tab.m_PkAuto)
	    pks[count-1].Needed = false;

      if (var_count>0)
      {
         pks[count].Name   = tab.Columns[tab.m_TcIndex].ColumnName;
         pks[count].Type   = tab.Columns[tab.m_TcIndex].DataType;
         pks[count].Needed = true;
         pks[count].Value  = null;    // Not inicialized
      }
      
   
      // Find user define values in fills and set them in pk row if columns match
      foreach (DbColFill fill in fills)
      {
        int i;

        // A fill whose column matches a key slot fills that slot and must have exactly the
        // column's DataType (an int value for an Int32 column; a long would not match). Every
        // other fill is passed on in user_fills.
        for (i = 0; i < pks.Length; i++)
        {
          if (pks[i].Name == fill.m_Column)
          {
            pks[i].Value = fill.m_Value;

            if (pks[i].Value.GetType() != pks[i].Type)
              Throw("Differnt types in primary/tc key '{0}'. Column is '{1}' and value is '{2}'", fill.m_Column, pks[i].Type , pks[i].Value.GetType());
            break;
          }
        }

        if (i == pks.Length)
        {
          user_fills.Add(fill);
        }
      }

      StringBuilder build = new StringBuilder();
     // find pk and tc columns and build value for search

      for (int i = 0; i < pks.Length; i++)
      {
        // A slot without a value is skipped only when it is the auto primary key; a needed slot
        // without a value is reported.
        if (pks[i].Value == null)
        {
          if (!pks[i].Needed)
            continue;
          
          Throw("Primary/tc key column '{0}' was not specified", pks[i].Name);
        }

        // Example: keys A=5 and B="x" with tech counter 7 give "5,x,7"; a skipped auto key leaves
        // no empty field.
        if (build.Length != 0)
           build.Append(',');
        build.Append(pks[i].Value.ToString());
      }

      DbInsert insert;
      // DbInsert receives the table, the key string and only the non-key fills, and its m_NewRow
      // is returned.
      insert = new DbInsert(tab, build.ToString(), user_fills.ToArray());
      bool tmp = insert.Finished;
      return insert.m_NewRow;
    }

    // Takes, in parameter rows, results of function Select
    public bool IsEmpty(DataRow[] rows)
    {
      if (rows == null)
        return true;
      
      if (rows.Length <= 0)
        return true;

      return false;
    }

    public void Throw(string format, params object[] pars)
    {
    }
    /// <summary>
    /// Pk is a struct, so assignments like pks[i].Name write straight into the array element;
    /// changing a copy held in a local would not alter the array.
    /// </summary>
    struct Pk
    {
      public string Name;
      public Type Type;
      public object Value;   // Not inicialized - hasValue =  false;
      public bool Needed;
    }
  }
}

/*
 * DbXmlTable is a DataTable that also serves as an array of rows and as a struct whose members are
 * the first row's columns, with writes through those interfaces refused. DbXmlTablePar builds a
 * filtered, sorted DataView over a table looked up by name. The command classes select, insert and
 * delete rows in tables found through DbXmlExecutor.GetTable. They read their settings from the
 * attributes of m_Node through m_Task, store results in task variables as DbXmlDataRow wrappers
 * and finish by calling Done.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using System.Windows.Controls;

namespace Wrapper
{
  public class DbXmlTable: DataTable, IDbXmlArray, IDbXmlStruct
  {
    public string         m_Source;
    public int            m_Line;
    public DbXmlDataRow[] m_Cache;
    public int            m_LoadId;
    public DbXmlArray     m_Default;
    public List<int>      m_ExtLoadIds;
    public bool           m_ReadOnly;

    /// <summary>
    /// Member access reads only the first row, so Get("Name") returns Rows[0]["Name"]; an empty
    /// table or an unknown column is reported through DbXmlExc.Throw.
    /// </summary>
    public object Get(string member)
    {
      if(this.Rows.Count <= 0)
          DbXmlExc.Throw("Index out of bounds");
      int ind = this.Columns.IndexOf(member);
      if(ind < 0)
        DbXmlExc.Throw("Column '{0}' not defined in table '{1}'", member, this.TableName);
      return this.Rows[0][ind];
    }

    /// <summary>
    /// Writes through the struct and array interfaces are refused here; rows change only through
    /// the insert and delete commands.
    /// </summary>
    public void Set(string member, object value)
    {
      DbXmlExc.Throw("Could not set DbXmlTable");
    }

    public bool Has(string member)
    {
      return(this.Columns.IndexOf(member) >= 0);
    }

    /// <summary>
    /// A fractional index is truncated by the cast, so 1.7 on a two-row table passes the bounds
    /// check and returns row 1.
    /// </summary>
    public object Get(decimal index)
    {
      if(index < 0 ||  index >= this.Rows.Count)
          DbXmlExc.Throw("Index out of bounds"); 
      // The cache is rebuilt whenever the row count has changed since it was made, which drops
      // every existing wrapper; while the count is unchanged the same wrapper is returned for a
      // row.
      if(m_Cache ==  null || m_Cache.Length != this.Rows.Count)
        m_Cache = new DbXmlDataRow[this.Rows.Count];
      int ind = (int)index;
      if(m_Cache[ind] == null)
        m_Cache[ind] = new DbXmlDataRow(this.Rows[ind]);
      return(m_Cache[ind]);
    }
	
    public void Set(decimal index, object value) 
    {
      DbXmlExc.Throw("Could not set DbXmlTable");
    }

    /// <summary>
    /// Rows.Count still includes rows marked Deleted until changes are accepted.
    /// </summary>
    public decimal Length
    {
      get
      {
        return(this.Rows.Count);
      }
    }
  }

  public class DbXmlTablePar: DbNeededPar
  {
    DbXmlTable  m_Table;
    string      m_Filter;
    string      m_Order;

    /// <summary>
    /// The table is resolved once here, so a table registered under this name afterwards is not
    /// seen by this instance.
    /// </summary>
    public DbXmlTablePar(IDbCommonView view, string table, string filter, string order): base(view)
    {
      m_Table = DbXmlExecutor.GetTable(table);
      m_Filter = filter;
      m_Order = order;
    }

    /// <summary>
    /// A missing table, a filter that formats to null, or a DataView constructor that throws, for
    /// example on bad filter syntax, all leave m_DataView null.
    /// </summary>
    protected override void SetDataView()
    {
      if(m_Table == null)
      {
        m_DataView = null;
        return;
      }
      try
      {
        string fil;
        if(m_Filter != null && m_Filter.Length > 0)
        {
          fil = FormatParam(m_Filter);
          if(fil == null) 
          {
            m_DataView = null;
            return;
          }
        }
        else
          fil = null;
        // CurrentRows keeps rows removed by xml_delete out of the view.
        m_DataView = new DataView(m_Table, fil, m_Order, DataViewRowState.CurrentRows);
      }
      catch
      {
        m_DataView = null;
      }
    }
  }
  public class DbXmlCmdXmlSelect: DbXmlCmd
  {
    public override void Execute()
    {
      // Table is evaluated as an expression, while Where is text whose embedded expressions are
      // formatted in before ADO.NET parses it.
      string table = (string)m_Task.GetAttrAsExp(m_Node, "Table", true, typeof(string));
      DbXmlTable xtab = DbXmlExecutor.GetTable(table); 
      if(xtab == null)
      {
        DbXmlExc.Throw(m_Task, "Xml table '{0}' not found", table);
      }
      string where = m_Task.GetAttr(m_Node, "Where", false);
      if(where != null)
        where = m_Task.FormatExpressions(where);
      string var = m_Task.GetAttr(m_Node, "Var", true);
      if(m_Task.m_Debug)
      {
        StringBuilder strb =  new StringBuilder();
        strb.Append(var);
        strb.Append("=xml_select from '");  
        strb.Append(table); 
        strb.Append("' ");
        if(where != null)
        {
          strb.Append("where '"); 
          strb.Append(where);
          strb.Append("'");
        }
        m_Task.OutputText(WrapperOutputType.Debug, strb.ToString());
      }
      DataRow[] selected;
      try
      {
        // A null filter selects every row. If Select fails, the error is logged and a null row set
        // is still stored in the variable.
        selected = xtab.Select(where);       
      }
      catch(SystemException ex)
      {
        WrapperMain.OutDebug(WrapperOutputType.Error, string.Format("ADO.NET select(\"{0}\") {1}", where, ex.Message));
        selected = null;
      }
      
      m_Task.SetExpression(var, new DbXmlDataRow(xtab, selected));
      Done();
    }
  }

  public class DbXmlCmdXmlInsert: DbXmlCmd
  {
    public override void Execute()
    {
      string table = (string)m_Task.GetAttrAsExp(m_Node, "Table", true, typeof(string));
      DbXmlTable xtab = DbXmlExecutor.GetTable(table); 
      if(xtab == null)
      {
        DbXmlExc.Throw(m_Task, "Xml table '{0}' not found", table);
      }
      if(xtab.m_ReadOnly)
      {
        DbXmlExc.Throw(m_Task, "Cannot insert into '{0}'. Xml table is read only", table);
      }
      string var = m_Task.GetAttr(m_Node, "Var", false);
      List<DbColFill> colfl =  new List<DbColFill>();
      if(m_Node.m_Nodes != null)
      {
        foreach(DbXmlNode nd in m_Node.m_Nodes)
        {
          if(nd.m_Name != "col")
          {
            DbXmlExc.Throw(m_Task, "Unknown element name '{0}'. Only 'col' permitted", nd.m_Name);
          }
          if(nd.m_Attrs != null)
          {
            foreach (KeyValuePair<string, string> attr in nd.m_Attrs)
            {
              // Unknown columns are skipped, with a warning only in debug mode.
              int hc = xtab.Columns.IndexOf(attr.Key);
              if(hc < 0)
              {
                if(m_Task.m_Debug)
                    m_Task.OutputText(WrapperOutputType.Warning, string.Format("Column '{0}' not found in table '{1}'", attr.Key, table)); 
                continue;
              }
              object val = m_Task.GetExpression(attr.Value);
              // A DBNull value for a string column is stored as an empty string; any other type
              // mismatch skips the attribute.
              if((val.GetType() == typeof(DBNull)) && (xtab.Columns[hc].DataType == typeof(string)))
              {
                DbColFill hcf1 = new DbColFill(attr.Key, "");
                colfl.Add(hcf1);
                continue;
              }
              if(val.GetType() != xtab.Columns[hc].DataType)
              {
                if(m_Task.m_Debug)
                      m_Task.OutputText(WrapperOutputType.Warning, string.Format("Differnt types in column '{0}'. Column is '{1}' and value is '{2}'", attr.Key, xtab.Columns[hc].DataType, val.GetType()));
                continue;
              }
              DbColFill hcf = new DbColFill(attr.Key, m_Task.GetExpression(attr.Value));
              colfl.Add(hcf);
            }
          }
        }
      }
      DataRow ndr = xtab.NewRow(); 
      // This triggers when several col elements name the same column, since each one adds its own
      // entry.
      if(colfl.Count > xtab.Columns.Count)
      {
        DbXmlExc.Throw(m_Task, "Too many initializers provided");
      }
      for(int inc = 0; inc < colfl.Count; inc++)
      {
        if(colfl[inc].m_Value.GetType() != xtab.Columns[colfl[inc].m_Column].DataType)        
        {
          DbXmlExc.Throw(m_Task, "Different types in field '{0}' definition. Field is '{1}' and value '{2}'",
	    xtab.Columns[colfl[inc].m_Column].ColumnName, xtab.Columns[colfl[inc].m_Column].DataType,
	    colfl[inc].m_Value.GetType());
        }
        ndr[colfl[inc].m_Column] = colfl[inc].m_Value;
      }
      // Defaults are matched by column position: any column still DBNull after the initializers
      // takes m_Default.Get at the same index. This requires m_Default to have no more entries
      // than the table has columns.
      for(int inc = 0; inc < xtab.m_Default.Length; inc++)
      {
        if(ndr[inc].GetType() == typeof(DBNull))
          ndr[inc] = xtab.m_Default.Get(inc);
      }
      xtab.Rows.Add(ndr);
      if(m_Task.m_Debug)
      {
	StringBuilder strb =  new StringBuilder();
        if(var != null)
        {
          strb.Append(var);
          strb.Append('=');
        }
	strb.Append("xml_insert '");
	strb.Append(xtab.TableName);
	strb.Append('\'');
        for(int inc = 0; inc < colfl.Count; inc++)
        {        
	  strb.Append(' ');
            strb.Append(colfl[inc].m_Column);
	  strb.Append('=');
	  strb.Append(m_Task.FormatObject(colfl[inc].m_Value));
	}
	m_Task.OutputText(WrapperOutputType.Debug, strb.ToString());
      }
      if(var != null)
        m_Task.SetExpression(var, new DbXmlDataRow(xtab.Rows[xtab.Rows.Count-1]));
      Done();
    }
  }

  public class DbXmlCmdXmlDelete: DbXmlCmd
  {
    public override void Execute()
    {
      object data =  m_Task.GetExpression(m_Task.GetAttr(m_Node, "Var", true));
      DbXmlDataRow xdr =  data as DbXmlDataRow;
      if(xdr == null)
      {
        DbXmlExc.Throw(m_Task, "Var in delete must be of type 'DbXmlDataRow', but is '{0}'",  data.GetType());
      }
      // A wrapper is taken to be table-backed only if its text form contains "XML(".
      if(xdr.ToString().IndexOf("XML(") < 0)
      {
        DbXmlExc.Throw(m_Task, "xml_delete can delete only from Xml table");
      }
      for(int inc = 0; inc < xdr.Length; inc++)
      {
        DataRow hr = xdr.GetRow(inc);
        DbXmlTable tab = hr.Table as DbXmlTable;
        // The read-only check runs per row, so rows earlier in the set are already marked deleted
        // when a read-only one raises the error.
        if(tab.m_ReadOnly)
        {
          DbXmlExc.Throw(m_Task, "Cannot delete from '{0}'. Xml table is read only", tab);
        }
        // Delete marks an existing row as Deleted, but a row added by xml_insert and never
        // accepted is removed from the table at once.
        hr.Delete();
      }
      if(m_Task.m_Debug)
          m_Task.OutputText(WrapperOutputType.Debug, xdr.Length.ToString() + " row(s) deleted");
      Done();
    }
  }
}

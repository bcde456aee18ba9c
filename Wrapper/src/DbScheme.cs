/*
 * Builds an in-memory description of database tables, columns, relations, enums and bit fields,
 * and turns it into a DbDataSet of typed data tables. A scheme is filled either from the static
 * arrays in DbExternal by CreateFromWrapper, or from XML by CreateFromXML, which then rebuilds the
 * internal lookup dictionaries that XML does not carry. Each public list has matching internal
 * dictionaries that lookups such as GetEnumByName and GetTableById read, so the two must be filled
 * together. CreateDataSet uses the scheme to add hidden helper columns, check primary keys, wire
 * relations and add tables in an order the relations allow. DbSecuredColumn wraps a string or byte
 * value and hands its equality test to DbExternal.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Text;
using System.Xml.Serialization;
using System.IO;
using System.Xml;

namespace Wrapper
{
  [Serializable]
  public class DbEnum
  {
    [XmlAttribute]
    public uint Id;
    [XmlAttribute]
    public string Name;
    public List<DbEnumItem> Items;

    /// <summary>
    /// Internal fields are skipped by XmlSerializer, so after deserialization this dictionary stays
    /// empty until PrepareScheme refills it from Items.
    /// </summary>
    internal Dictionary<int, DbEnumItem> ItemsValues;
    internal Dictionary<string, DbEnumItem> ItemsNames;

    public DbEnum()
    {
      Items = new List<DbEnumItem>();
      ItemsValues = new Dictionary<int,DbEnumItem>();
      ItemsNames = new Dictionary<string, DbEnumItem>();
    }

    public bool NameExists(string name)
    {
      return ItemsNames.ContainsKey(name);
    }
    public bool ValueExists(int value)
    {
      return ItemsValues.ContainsKey(value);
    }
    /// <summary>
    /// The decimal is cast to int, which drops the fraction, so 3.7 is looked up as 3; a value
    /// outside the int range makes the cast throw OverflowException.
    /// </summary>
    public bool ValueExists(decimal value)
    {
      return ItemsValues.ContainsKey((int) value);
    }
    /// <summary>
    /// Returns null rather than throwing when no item has this value, so callers must check for
    /// null.
    /// </summary>
    public string GetName(int value)
    {
      DbEnumItem ei;
      if (ItemsValues.TryGetValue(value, out ei)) return ei.Name;
      return null;
    }
    public string GetName(decimal value)
    {
      DbEnumItem ei;
      if (ItemsValues.TryGetValue((int)value, out ei)) return ei.Name;
      return null;
    }
    /// <summary>
    /// On a miss the out value is set to 0 and false is returned, so the return value, not the out
    /// value, tells a real 0 apart from a missing name.
    /// </summary>
    public bool GetValue(string name, out decimal value)
    {
      DbEnumItem ei;
      if (ItemsNames.TryGetValue(name, out ei))
      {
        value = (decimal)ei.Value;
        return true;
      }
      value = 0;
      return false;
    }
    public bool GetValue(string name, out int value)
    {
      DbEnumItem ei;
      if (ItemsNames.TryGetValue(name, out ei))
      {
        value = ei.Value;
        return true;
      }
      value = 0;
      return false;
    }
    public DbEnumItem GetItem(string name)
    {
      DbEnumItem ei;
      if (ItemsNames.TryGetValue(name, out ei)) return ei;
      return null;
    }
    /// <summary>
    /// Returns the live list rather than a copy, so adding to it does not update ItemsValues or
    /// ItemsNames.
    /// </summary>
    public List<DbEnumItem> GetItems()
    {
      return Items;
    }
  }

  [Serializable]
  public class DbBitFieldItem
  {
    [XmlAttribute]
    public string Name;
    [XmlAttribute]
    public int Lsb;
    [XmlAttribute]
    public int NumBits;
    [XmlAttribute]
    public uint Enum;

    public DbBitFieldItem() { }
  }

  [Serializable]
  public class DbRelation
  {
    [XmlAttribute]
    public int TableId;
    [XmlAttribute]
    public int StartIndex;
    [XmlAttribute]
    public int ParamIndex;
    [XmlAttribute]
    public int ParamValue;
    [XmlAttribute]
    public bool Soft;

    public DbRelation() { }
  }

  [Serializable]
  public class DbScheme
  {
    public List<DbTable> Tables;
    internal Dictionary<string, DbTable> TablesNames;
    internal Dictionary<int, DbTable> TablesIds;
    internal bool LocalDb;
    public List<DbEnum> Enums;
    internal Dictionary<uint, DbEnum> EnumsIds;
    internal Dictionary<string, DbEnum> EnumsNames;
    public List<DbBitField> BitFields;
    internal Dictionary<uint, DbBitField> BitFieldsIds;
    internal Dictionary<string, DbBitField> BitFieldsNames;

    /// <summary>
    /// Replaces every character that is not an ASCII letter or digit with an underscore, and also
    /// any digit that comes before the first letter. For example "2abc-1" gives "_abc_1": '2' comes
    /// before any letter, '-' is not alphanumeric, and the final '1' comes after a letter. The
    /// result always has the same length as the input.
    /// </summary>
    public static string ConvertName(string name)
    {
      int len = name.Length;
      // Set by the first letter and never cleared, so every digit after the first letter is kept.
      bool fc = false;
      StringBuilder sb = new StringBuilder(len);

      for (int index = 0; index < len; index++)
      {
        if ((name[index] >= 'A' && name[index] <= 'Z') || (name[index] >= 'a' && name[index] <= 'z'))
        {
          fc = true;
          sb.Append(name[index]);
        }
        else if (name[index] >= '0' && name[index] <= '9')
        {
          if (fc)
            sb.Append(name[index]);
          else
            sb.Append("_");
        }
        else
        {
          sb.Append("_");
        }
      }

      return sb.ToString();
    }

    public DbScheme()
    {
      Tables = new List<DbTable>();
      TablesNames = new Dictionary<string, DbTable>();
      TablesIds = new Dictionary<int, DbTable>();

      Enums = new List<DbEnum>();
      EnumsIds = new Dictionary<uint, DbEnum>();
      EnumsNames = new Dictionary<string, DbEnum>();

      BitFields = new List<DbBitField>();
      BitFieldsIds = new Dictionary<uint, DbBitField>();
      BitFieldsNames = new Dictionary<string, DbBitField>();
    }

    /// <summary>
    /// Reads the DbExternal arrays in a fixed order: tables, then columns, which need their table,
    /// then relations, which need column offsets, then enums and bit fields, each followed by its
    /// names. Duplicate table names or ids, duplicate column names and duplicate enum values or
    /// names throw through DbExc.Throw. With local_db set, table, enum and bit field names get a
    /// "loc_" prefix.
    /// </summary>
    public static DbScheme CreateFromWrapper(bool local_db)
    {
      var scheme = new DbScheme();
      scheme.LocalDb = local_db;

      // create tables and columns
      foreach (DbExternalTable et in DbExternal.m_Tables)
      {
        string table_name;
        if (local_db) table_name = "loc_" + et.Name;
        else table_name = et.Name;

        if (scheme.TablesNames.ContainsKey(table_name))
          DbExc.Throw("Table {0} already defined", table_name);
        if (scheme.TablesIds.ContainsKey(et.Id))
          DbExc.Throw("TableId {0} already defined", et.Id);

        var table = new DbTable();
        
        table.Id = et.Id;
        table.Name = table_name;
        table.ReadOnly = et.ReadOnly;
        table.Volatile = et.Volatile;
        table.RecordSize = et.RecordSize;
        table.Storage = et.Storage;

        scheme.Tables.Add(table);
        scheme.TablesNames.Add(table_name, table);
        scheme.TablesIds.Add(table.Id, table);
      }

      // Column names go through ConvertName before they are stored, while the duplicate check
      // below looks up the raw external name.
      foreach (DbExternalColumn ec in DbExternal.m_Columns)
      {
        // convert the column name
        string column_name = DbScheme.ConvertName(ec.Name);

        // find the table
        DbTable table;
        if (!scheme.TablesIds.TryGetValue(ec.TableId, out table))
          DbExc.Throw("Columns: TableId {0} doesn't exist", ec.TableId);

        // find the column
        if (table.ColumnsNames.ContainsKey(ec.Name))
          DbExc.Throw("Column '{0}' already defined in table {1}", ec.Name, table.Name);

        var column = new DbColumn();

        column.Name = column_name;
        column.Order = ec.Order;
        column.Offset = ec.Offset;
        column.Size = ec.Size;
        column.Type = ec.Type;
        column.PrimaryKey = ec.PrimaryKey;
        column.TimeCond = ec.TimeCond;
        column.AutoFill = ec.AutoFill;
        column.Format = ec.Format;
        column.FormatParam = ec.FormatParam;
        column.Secured = ec.Secured;
        column.DefaultInt = ec.DefaultInt;
        column.DefaultString = ec.DefaultString;
        column.Group = ec.Group;

        table.Columns.Add(column);
        table.ColumnsNames.Add(column.Name, column);
      }

      // create relations
      Dictionary<uint, List<DbExternalRelParItem>> ref_par = new Dictionary<uint,List<DbExternalRelParItem>>();
      // Groups parameter items by ValuesId so that each parameterised relation below can find all
      // its items with one lookup.
      foreach (DbExternalRelParItem rpi in DbExternal.m_RelParItems)
      {
        List<DbExternalRelParItem> srpi;
        if (!ref_par.TryGetValue(rpi.ValuesId, out srpi))
        {
          srpi = new List<DbExternalRelParItem>();
          ref_par.Add(rpi.ValuesId, srpi); // don't forget that rpi is structure
        }
        srpi.Add(rpi);
      }

      // Each relation is added to the referenced table rt, not to er.TableId's table, and records
      // er.TableId so CreateDataSet can later find the referencing data table.
      foreach (DbExternalRelation er in DbExternal.m_Relations)
      {
        DbTable table;
        if (!scheme.TablesIds.TryGetValue(er.TableId, out table))
          DbExc.Throw("Relations: TableId {0} doesn't exist", er.TableId);

        // A ParamOffset of -1 marks a plain relation: the referenced table is er.TableValues
        // itself and the key column is found by matching its byte offset.
        if (er.ParamOffset == -1)
        {
          DbTable rt;
          if (!scheme.TablesIds.TryGetValue(er.TableValues, out rt))
            DbExc.Throw("Relations: TableId {0} doesn't exist", er.TableValues);

          int par_offset = -1;
          foreach (DbColumn c in table.Columns)
          {
            if (c.Offset == er.Offset)
            {
              // StartIndex is a position in table.Columns, so it depends on the order in which
              // columns were added above.
              par_offset = table.Columns.IndexOf(c);
              break;
            }
          }
          if (par_offset == -1)
            DbExc.Throw("Offset {0} is invalid in table {1}", er.Offset, table.Name);

          DbRelation rel = new DbRelation();
          rel.StartIndex = par_offset;
          rel.TableId = er.TableId;
          rel.ParamIndex = -1;
          rel.ParamValue = -1;
          rel.Soft = er.Soft;

          rt.Relations.Add(rel);
        }
        else
        {
          // Here TableValues is a ValuesId that picks a group of parameter items; each item gives
          // its own referenced table, parameter value and Soft flag. If no item has that ValuesId,
          // the relation adds nothing.
          List<DbExternalRelParItem> rpil;
          if (ref_par.TryGetValue((uint)er.TableValues, out rpil))
          {
            foreach (var rpi in rpil)
            {
              DbTable rt;
              if (!scheme.TablesIds.TryGetValue(rpi.ReferencedTableId, out rt))
                DbExc.Throw("Relations: TableId {0} doesn't exist", rpi.ReferencedTableId);

              int key_offset = -1;
              int par_offset = -1;
              // One pass finds both the key column and the parameter column by offset and stops
              // early once both are found.
              foreach (DbColumn c in table.Columns)
              {
                if (c.Offset == er.Offset)
                {
                  key_offset = table.Columns.IndexOf(c);
                  if (par_offset != -1) break;
                }
                if (c.Offset == er.ParamOffset)
                {
                  par_offset = table.Columns.IndexOf(c);
                  if (key_offset != -1) break;
                }
              }

              if (key_offset == -1)
                DbExc.Throw("Offset {0} is invalid in table {1}", er.Offset, table.Name);
              if (par_offset == -1)
                DbExc.Throw("Param offset {0} is invalid in table {1}", er.ParamOffset, table.Name);

              DbRelation rel = new DbRelation();
              rel.StartIndex = key_offset;
              rel.TableId = er.TableId;
              rel.ParamIndex = par_offset;
              rel.ParamValue = rpi.ParamValue;
              rel.Soft = rpi.Soft; 

              rt.Relations.Add(rel);
            }
          }
        }
      }

      // copy enums
      foreach (DbExternalEnum ee in DbExternal.m_Enums)
      {
        DbEnum e;
        // Enum items arrive one per row; the first row with a new Id creates the enum, and later
        // rows with the same Id add items to it.
        if (!scheme.EnumsIds.TryGetValue(ee.Id, out e))
        {
          e = new DbEnum();
          e.Id = ee.Id;
          scheme.Enums.Add(e);
          scheme.EnumsIds.Add(e.Id, e);
        }

        if (e.ItemsValues.ContainsKey(ee.Value))
          DbExc.Throw("Enum {0} already contains value {1}", e.Id, ee.Value);
        if (e.ItemsNames.ContainsKey(ee.Name))
          DbExc.Throw("Enum {0} already contains name {1}", e.Id, ee.Name);

        DbEnumItem ei = new DbEnumItem();

        ei.Name = ee.Name;
        ei.Value = ee.Value;

        e.Items.Add(ei);
        e.ItemsValues.Add(ei.Value, ei);
        e.ItemsNames.Add(ei.Name, ei);
      }

      // Names are set only for enum ids that already have items; if two enums end up with the same
      // name, only the first is placed in EnumsNames, though both keep the name.
      foreach (DbExternalEBName een in DbExternal.m_EnumsNames)
      {
        DbEnum e;
        if (scheme.EnumsIds.TryGetValue(een.Id, out e))
        {
          if (local_db) e.Name = "loc_" + een.Name;
          else e.Name = een.Name;

          if (!scheme.EnumsNames.ContainsKey(e.Name))
            scheme.EnumsNames.Add(e.Name, e);
        }
      }

      // copy bit fields
      foreach (DbExternalBitField ebf in DbExternal.m_BitFields)
      {
        DbBitField bf;
        if (!scheme.BitFieldsIds.TryGetValue(ebf.Id, out bf))
        {
          bf = new DbBitField();
          bf.Id = ebf.Id;
          scheme.BitFields.Add(bf);
          scheme.BitFieldsIds.Add(bf.Id, bf);
        }

        DbBitFieldItem bfi = new DbBitFieldItem();

        bfi.Name = ebf.Name;
        bfi.Lsb = ebf.Lsb;
        bfi.NumBits = ebf.NumBits;
        bfi.Enum = ebf.Enum;

        bf.Items.Add(bfi);
      }

      foreach (DbExternalEBName ebfn in DbExternal.m_BitFieldsNames)
      {
        DbBitField bf;
        if (scheme.BitFieldsIds.TryGetValue(ebfn.Id, out bf))
        {
          if (local_db) bf.Name = "loc_" + ebfn.Name;
          else bf.Name = ebfn.Name;

          if (!scheme.BitFieldsNames.ContainsKey(bf.Name))
            scheme.BitFieldsNames.Add(bf.Name, bf);
        }
      }

      return scheme;
    }

    /// <summary>
    /// Builds a scheme holding only tables with Cfg storage, and keeps a relation only when the
    /// table named by its TableId is also Cfg. Column lists, column dictionaries, enums and bit
    /// fields are shared by reference with this scheme, so changing one changes the other.
    /// </summary>
    public DbScheme CreateStoredScheme()
    {
      var scheme = new DbScheme();

      foreach (DbTable t in Tables)
      {
        if (t.Storage == EDbStorageType.Cfg)
        {
          var tt = new DbTable();

          tt.Columns = t.Columns;
          tt.ColumnsNames = t.ColumnsNames;
          tt.Id = t.Id;
          tt.Name = t.Name;
          tt.ReadOnly = t.ReadOnly;
          tt.RecordSize = t.RecordSize;
          tt.Storage = t.Storage;

          foreach (var tr in t.Relations)
          {
            DbTable rt;
            if (TablesIds.TryGetValue(tr.TableId, out rt))
            {
              if (rt.Storage == EDbStorageType.Cfg) tt.Relations.Add(tr);
            }
          }

          scheme.Tables.Add(tt);
          scheme.TablesIds.Add(tt.Id, tt);
          scheme.TablesNames.Add(tt.Name, tt);
        }
      }

      foreach (var e in Enums)
      {
        scheme.Enums.Add(e);
        scheme.EnumsIds.Add(e.Id, e);
        if (e.Name != null && !scheme.EnumsNames.ContainsKey(e.Name))
          scheme.EnumsNames.Add(e.Name, e);
      }

      foreach (var bf in BitFields)
      {
        scheme.BitFields.Add(bf);
        scheme.BitFieldsIds.Add(bf.Id, bf);
        if (bf.Name != null && !scheme.BitFieldsNames.ContainsKey(bf.Name))
          scheme.BitFieldsNames.Add(bf.Name, bf);
      }

      return scheme;
    }

    /// <summary>
    /// Rebuilds every internal dictionary from the public lists after XML loading and runs
    /// ConvertName again on column names. Dictionary.Add throws ArgumentException on a repeated
    /// table name or id, column name, enum id, enum item name or value, or bit field id, so a
    /// malformed file fails here.
    /// </summary>
    private static void PrepareScheme(DbScheme scheme)
    {
      foreach (DbTable t in scheme.Tables)
      {
        scheme.TablesNames.Add(t.Name, t);
        scheme.TablesIds.Add(t.Id, t);
        foreach (DbColumn c in t.Columns)
        {
          c.Name = ConvertName(c.Name);
          t.ColumnsNames.Add(c.Name, c);
        }
      }
      foreach (DbEnum e in scheme.Enums)
      {
        scheme.EnumsIds.Add(e.Id, e);
        if (e.Name != null && !scheme.EnumsNames.ContainsKey(e.Name))
          scheme.EnumsNames.Add(e.Name, e);
        
        foreach (DbEnumItem ei in e.Items)
        {
          e.ItemsNames.Add(ei.Name, ei);
          e.ItemsValues.Add(ei.Value, ei);
        }
      }
      foreach (DbBitField bf in scheme.BitFields)
      {
        scheme.BitFieldsIds.Add(bf.Id, bf);
        if (bf.Name != null && !scheme.BitFieldsNames.ContainsKey(bf.Name))
          scheme.BitFieldsNames.Add(bf.Name, bf);
      }
    }
    /// <summary>
    /// The scheme's constructor runs during deserialization, so the dictionaries already exist and
    /// start empty when PrepareScheme fills them.
    /// </summary>
    public static DbScheme CreateFromXML(XmlReader reader)
    {
      DbScheme scheme;
      var serializer = new XmlSerializer(typeof(DbScheme));

      scheme = (DbScheme) serializer.Deserialize(reader);
      PrepareScheme(scheme);

      return scheme;
    }

    public static DbScheme CreateFromXML(string name)
    {
      DbScheme scheme;
      var serializer = new XmlSerializer(typeof(DbScheme));
      Stream stream = new FileStream(name, FileMode.Open, FileAccess.Read);

      scheme = (DbScheme) serializer.Deserialize(stream);
      stream.Close();

      PrepareScheme(scheme);

      return scheme;
    }
    /// <summary>
    /// FileMode.Create replaces any existing file at this path.
    /// </summary>
    public void SaveToXML(string name)
    {
      var serializer = new XmlSerializer(typeof(DbScheme));
      Stream stream = new FileStream(name, FileMode.Create);

      serializer.Serialize(stream, this);
      stream.Close();
    }

    /// <summary>
    /// Builds one DbDataTable per table kept for ds_type, checks its primary key and TimeCond
    /// column, and adds the hidden helper columns. It then turns scheme relations into
    /// DbDataRelation objects, shortens chains of primary key references, and adds the tables to
    /// the set so that each one follows the tables named by its non-soft relations.
    /// </summary>
    public DbDataSet CreateDataSet(DbDataSetType ds_type)
    {
      Dictionary<int, DbDataTable> dict = new Dictionary<int, DbDataTable>();

      // create DbDataTables
      DbXmlExecutor.m_PostponeCleanup = false;
      foreach (DbTable dbt in Tables)
      {
        // prune tables
        EDbStorageType dst = dbt.Storage;
        bool local = false;
        // Cfg tables are always kept; Nul tables are kept only for Act and ActConnected and are
        // then marked local; tables with any other storage are skipped by continue.
        switch (dst)
        {
          case EDbStorageType.Nul:
            switch (ds_type)
            {
              case DbDataSetType.Act:
              case DbDataSetType.ActConnected: local = true; break;
              default: continue;
            }
            break;
          case EDbStorageType.Cfg: break;
          default: continue;
        }

        DbDataTable dbtc = new DbDataTable(dbt.Name);

        dbtc.m_DbTable = dbt;
        dbtc.m_DbScheme = this;
        dbtc.m_LocalDb = LocalDb;

        // create columns from types
        foreach (DbColumn c in dbt.Columns)
        {
          DbBasicType.Create(dbtc, c);
        }

        // create PK
        dbtc.m_PkStartIndex = -1;
        dbtc.m_PkCount = 0;
        dbtc.m_PkOffset = 0;
        dbtc.m_PkSize = 0;
        dbtc.m_TcIndex = -1;
        dbtc.m_TcOrigIndex = -1;
        int pk_offset = -1;
        int pk_offset_end = -1;
        bool pk_auto = false;
        // Collects the primary key span across all PK columns by smallest start and largest end.
        // For example, PK columns at offset 4 size 4 and offset 0 size 2 give pk_offset 0 and
        // pk_offset_end 8, so m_PkSize is 8.
        for (int i = 0; i < dbtc.m_Types.Count; i++)
        {
          DbBasicType t = dbtc.m_Types[i];
          DbColumn c = t.m_DbColumn;
          if (t.m_DbColumn.PrimaryKey)
          {
            if (pk_offset == -1)
            {
              dbtc.m_PkStartIndex = i;
              pk_offset = c.Offset;
              pk_offset_end = c.Offset + c.Size;
            }
            if (pk_offset > c.Offset) pk_offset = c.Offset;
            if (pk_offset_end < c.Offset + c.Size) pk_offset_end = c.Offset + c.Size;

            dbtc.m_PkCount++;

            // autofill handling
            if (pk_auto) DbExc.Throw("Only last PK column can be autofill in table {0}.", dbtc.TableName);

            if (c.AutoFill) pk_auto = true;
          }
          if (t.m_DbColumn.TimeCond)
          {
            if (dbtc.m_TcIndex != -1) DbExc.Throw("Only one TimeCond column per table permitted in table {0}.", dbtc.TableName);
            
            if (t.GetType() != typeof(DbTypeDecimal))
              DbExc.Throw("TimeCond column is not integer in table {0}.", dbtc.TableName);

            // m_TcIndex holds the type's m_StartIndex, a data column position, not the index i
            // into m_Types.
            dbtc.m_TcIndex = t.m_StartIndex;
          }
        }
        if (dbtc.m_PkStartIndex < 0) DbExc.Throw("No primary key defined in table {0}.", dbtc.TableName);

        // check if PKs are continuous
        int di = dbtc.m_PkStartIndex;
        // Requires the m_PkCount types from m_PkStartIndex on to all be PK. For example, PK
        // columns at type indexes 0, 1 and 3 give count 3, so index 2 is checked, is not PK, and
        // this throws.
        for (int i = dbtc.m_PkCount; i > 0; i--)
        {
          if (!dbtc.m_Types[di].m_DbColumn.PrimaryKey) DbExc.Throw("Primary keys are not together in table {0}.", dbtc.TableName);
          di++;
        }

        dbtc.m_PkOffset = pk_offset;
        dbtc.m_PkSize = pk_offset_end - pk_offset;
        dbtc.m_PkAuto = pk_auto;

        // Each dataset type adds its own read-only bookkeeping columns after the scheme columns
        // and sets the starting load state; Online and local ActConnected tables get the same
        // "__pp" and optional "__volid" columns.
        switch (ds_type)
        {
          case DbDataSetType.Online:
            // add page num data column
            DbDataColumn pp = new DbDataColumn(null, "__pp", typeof(byte));
            pp.ReadOnly = true;
            dbtc.Columns.Add(pp);
            dbtc.m_LoadState = EDbLoadState.None;
            
            // add volatile data column
            if (dbtc.m_DbTable.Volatile)
            {
              dbtc.Columns.Add(new DbDataColumn(null, "__volid", typeof(int)));
              dbtc.m_LoadState = EDbLoadState.Volatile;
            }
            break;

          case DbDataSetType.Stored:
            // add page data column
            DbDataColumn page = new DbDataColumn(null, "__page", typeof(int));
            page.ReadOnly = true;
            dbtc.Columns.Add(page);
            dbtc.m_LoadState = EDbLoadState.All;
            break;

          case DbDataSetType.ActConnected:
            if (local)
            {
              // add page num data column
              DbDataColumn pp3 = new DbDataColumn(null, "__pp", typeof(byte));
              pp3.ReadOnly = true;
              dbtc.Columns.Add(pp3);
              dbtc.m_LoadState = EDbLoadState.None;
              
              if (dbtc.m_DbTable.Volatile)
              {
                dbtc.Columns.Add(new DbDataColumn(null, "__volid", typeof(int)));
                dbtc.m_LoadState = EDbLoadState.Volatile;
              }
            }
            else
            {
              dbtc.m_LoadState = EDbLoadState.All;
            }
            break;

          case DbDataSetType.Act:
            dbtc.m_LoadState = EDbLoadState.All;
            break;

          case DbDataSetType.Changes:
            // add state data column
            DbDataColumn state = new DbDataColumn(null, "__state", typeof(char));
            state.ReadOnly = true;
            dbtc.Columns.Add(state);
            dbtc.m_LoadState = EDbLoadState.All;
            break;
        }


        // m_TcOrigIndex is read from Columns.Count before the Add, so it becomes the index of the
        // new "__tc" column.
        if (dbtc.m_TcIndex != -1 && ds_type != DbDataSetType.Stored)
        {
          // add server time data column
          DbDataColumn tc = new DbDataColumn(null, "__tc", typeof(decimal));
          tc.ReadOnly = true;
          dbtc.m_TcOrigIndex = dbtc.Columns.Count;
          dbtc.Columns.Add(tc);
        }

        dict.Add(dbtc.m_DbTable.Id, dbtc);
      }

      // create relations
      foreach (KeyValuePair<int, DbDataTable> p in dict)
      {
        DbDataTable dbtc = p.Value;
        foreach (DbRelation r in dbtc.m_DbTable.Relations)
        {
          DbDataRelation rc = new DbDataRelation();
          DataRow soft_row = null;

          if (!dict.TryGetValue(r.TableId, out rc.Table)) DbExc.Throw("TableId {0} not found", r.TableId);

          int index = rc.Table.Columns.IndexOf(rc.Table.m_DbTable.Columns[r.StartIndex].Name);
          if (index < 0) DbExc.Throw("Columns {0} doesn't exists in {1}", rc.Table.m_DbTable.Columns[r.StartIndex].Name, rc.Table.TableName);

          // For soft relations a detached row from NewRow is used only to read each column's
          // default value into rc.Set; it is never added to the table.
          if (r.Soft)
          {
            rc.Set = new List<DbRelSet>();
            soft_row = rc.Table.NewRow();
          }

          int pk_index = index;
          bool is_pk = false;
          // Pairs each PK column of dbtc with consecutive columns of rc.Table starting at index.
          // For example, PK columns 0 and 1 with index 3 give the pairs 0 to 3 and 1 to 4.
          foreach (DataColumn dc in dbtc.Columns)
          {
            DbDataColumn ddc = (DbDataColumn)dc;
            if (ddc.m_Pk)
            {
              if (pk_index >= rc.Table.Columns.Count)
                DbExc.Throw("Relation key exceeded number of columns {0}", dbtc.TableName);

              // prepare types for index assignment
              if (pk_index >= rc.Table.m_PkStartIndex && pk_index < (rc.Table.m_PkStartIndex + rc.Table.m_PkCount))
                is_pk = true;

              // add Relations
              DbRelSelect rs = new DbRelSelect();
              rs.Index = dbtc.Columns.IndexOf(ddc);
              rs.RefIndex = pk_index++;
              rc.Select.Add(rs);

              if (r.Soft) // add default values for soft relations
              {
                DbDataColumn tmp = (DbDataColumn)rc.Table.Columns[rs.RefIndex];
                if (tmp.m_DbType != null)
                {
                  tmp.m_DbType.SetDefault(soft_row);
                  DbRelSet rset = new DbRelSet();
                  rset.Index = rs.RefIndex;
                  rset.Value = soft_row[tmp.m_DbType.m_StartIndex];
                  rc.Set.Add(rset);
                }
              }
            }
          }

          // When the relation reaches rc.Table's own primary key, it must start exactly at that
          // key, rc.Table may have only one such parent, and the parent may not have more PK
          // columns than rc.Table.
          if (is_pk)
          {
            // if pk is used, then this table MUST be referenced table's primary key
            if (index != rc.Table.m_PkStartIndex)
              DbExc.Throw("Table '{0}' has mixed pk relations to table '{1}'", rc.Table.TableName, dbtc.TableName);

            if (rc.Table.m_PkAutoRefTable != null)
              DbExc.Throw("Table '{0}' has pk relation to more than one table", rc.Table.TableName);

            if (dbtc.m_PkCount > rc.Table.m_PkCount)
              DbExc.Throw("Referenced table '{0}' has more pk than '{1}'", dbtc.TableName, rc.Table.TableName);

            // The parent is recorded only when rc.Table has no autofill key of its own; the
            // chaining step below reads these links.
            if (!rc.Table.m_PkAuto) rc.Table.m_PkAutoRefTable = dbtc;
          }

          // add param relation
          if (r.ParamIndex >= 0)
          {
            int par_index = rc.Table.Columns.IndexOf(rc.Table.m_DbTable.Columns[r.ParamIndex].Name);
            if (par_index < 0) DbExc.Throw("Column {0} doesn't exists in {1}", rc.Table.m_DbTable.Columns[r.ParamIndex].Name, rc.Table.TableName);

            object tmp = r.ParamValue;
            DbDataColumn c = (DbDataColumn)rc.Table.Columns[par_index];
            DbEnum e = null;
            e = c.GetEnum();
            if (e != null) tmp = e.GetName(r.ParamValue);

            DbRelSelect rs = new DbRelSelect();
            rs.Index = -1;
            rs.RefIndex = par_index;
            rs.Value = tmp;

            rc.Select.Add(rs);
          }

          dbtc.m_Relations.Add(rc);
        }
      }

      // chain primary key references
      foreach (KeyValuePair<int, DbDataTable> p in dict)
      {
        DbDataTable t = p.Value;
        DbDataTable n;
        for (n = t.m_PkAutoRefTable; n != null; n = n.m_PkAutoRefTable)
        {
          if (n.m_PkAuto)
          {
            t.m_PkAutoRefTable = n;
            break;
          }
          else if (n.m_PkAutoRefTable == null)
          {
            t.m_PkAutoRefTable = null;
            break;
          }
        }
      }

      // create DbDataSet, copy DbDataTables to it in order forced by relations
      DbDataSet set = new DbDataSet();
      set.DataSetName = ds_type.ToString();

      // Repeated passes add every table whose non-soft relations all point to tables already in
      // the set; soft relations, whose Set is not null, never hold a table back. A pass that adds
      // nothing while tables are still missing means the relations form a cycle.
      while (true)
      {
        bool added = false;
        bool full = true;
        foreach (KeyValuePair<int, DbDataTable> p in dict)
        {
          DbDataTable t = p.Value;
          if (t.DataSet == null) // if table was not added
          {
            bool pass = true;
            foreach (DbDataRelation r in t.m_Relations)
            {
              if (r.Set == null && r.Table.DataSet == null) // if there is a relation and ref table is not added
              {
                pass = false; // try adding later
                break;
              }
            }
            if (pass)
            {
              added = true;
              set.Tables.Add(t);
            }
            else full = false;
          }
        }
        if (full) break;
        if (!added) DbExc.Throw("Cyclic relation found");
      }
      // Checks that every data table built above ended up in the set.
      if (dict.Count != set.Tables.Count)
        DbExc.Throw("Dict and DataSet counts are not the same");

      // prepare delete if needed
      if (ds_type == DbDataSetType.Act)
        foreach (DbDataTable t in set.Tables)
          DbDelete.PrepareDelete(t);

      // Called only after all tables, relations and delete preparation are in place.
      DbMain.DataSetCreated(set, LocalDb, ds_type);

      return set;
    }

    public DbEnum GetEnumByName(string name)
    {
      DbEnum ret;
      if (!EnumsNames.TryGetValue(name, out ret)) return null;
      return ret;
    }
    public DbBitField GetBitFieldByName(string name)
    {
      DbBitField ret;
      if (!BitFieldsNames.TryGetValue(name, out ret)) return null;
      return ret;
    }

    /// <summary>
    /// Maps the id to a table name through this scheme and looks that name up in the given set; an
    /// unknown id returns null before the set is touched.
    /// </summary>
    public DbDataTable GetTableById(int id, DbDataSet set)
    {
      DbTable dbt;
      if (!TablesIds.TryGetValue(id, out dbt)) return null;
      DbDataTable ret = set.FindTable(dbt.Name);
      return ret;
    }
  }

  /// <summary>
  /// Holds a string or byte value for a secured column; strings are kept as UTF-8 bytes with one
  /// zero byte added at the end, and comparisons go through DbExternal.
  /// </summary>
  public class DbSecuredColumn
  {
    public uint R;
    public bool UseSharedKey;
    public bool IsString;
    public byte[] Value;
    public byte[] Hash;

    public DbSecuredColumn(string s)
    {
      R = 0;
      UseSharedKey = true;
      IsString = true;
      Hash = null;

      // For example "ab" is stored as three bytes, the two UTF-8 bytes followed by 0.
      byte[] tmp = Encoding.UTF8.GetBytes(s);
      Value = new byte[tmp.Length + 1];
      tmp.CopyTo(Value, 0);
      Value[Value.Length-1] = 0;
    }
    public DbSecuredColumn(byte[] b)
    {
      R = 0;
      UseSharedKey = true;
      IsString = false;
      Hash = null;
      Value = b;
    }
    /// <summary>
    /// Creates an empty value of the given kind, with Value left null, so ToString returns "Cannot
    /// decode" until Value is set.
    /// </summary>
    public DbSecuredColumn(bool is_string)
    {
      R = 0;
      UseSharedKey = true;
      Hash = null;
      Value = null;
      IsString = is_string;
    }

    /// <summary>
    /// Implicit from string but only explicit from byte[], so a plain string can be assigned
    /// directly while a byte array needs a cast.
    /// </summary>
    public static implicit operator DbSecuredColumn(string s)
    {
      return new DbSecuredColumn(s);
    }
    public static explicit operator DbSecuredColumn(byte[] b)
    {
      return new DbSecuredColumn(b);
    }
    public static bool operator ==(DbSecuredColumn sc, string s)
    {
      return sc.Equals(s);
    }
    public static bool operator !=(DbSecuredColumn sc, string s)
    {
      return !sc.Equals(s);
    }
    public static bool operator ==(string s, DbSecuredColumn sc)
    {
      return sc.Equals(s);
    }
    public static bool operator !=(string s, DbSecuredColumn sc)
    {
      return !sc.Equals(s);
    }
    public static bool operator ==(DbSecuredColumn sc, byte[] b)
    {
      return sc.Equals(b);
    }
    public static bool operator !=(DbSecuredColumn sc, byte[] b)
    {
      return !sc.Equals(b);
    }
    public static bool operator ==(byte[] b, DbSecuredColumn sc)
    {
      return sc.Equals(b);
    }
    public static bool operator !=(byte[] b, DbSecuredColumn sc)
    {
      return !sc.Equals(b);
    }

    /// <summary>
    /// A string is encoded the same way as the string constructor, with the trailing zero byte, and
    /// is compared only when IsString is set; a byte array is compared only when IsString is clear.
    /// This object is passed to SecColumnSet before SecColumnIsEqual compares the bytes, so the two
    /// calls must stay in that order. Any other argument falls back to reference equality.
    /// </summary>
    public override bool Equals(object obj)
    {
      byte[] tmp = null;
      if (IsString && obj.GetType() == typeof(string))
      {
        byte[] tmp2 = Encoding.UTF8.GetBytes(obj.ToString());
        tmp = new byte[tmp2.Length + 1];
        tmp2.CopyTo(tmp, 0);
        tmp[tmp.Length-1] = 0;
      }
      else if (!IsString && obj.GetType() == typeof(byte[]))
        tmp = (byte[])obj;
      if (tmp != null)
      {
        DbExternal.SecColumnSet(this);
        return DbExternal.SecColumnIsEqual(tmp);
      }

      return base.Equals(obj);
    }
    /// <summary>
    /// Uses the reference hash, in line with the reference fallback in Equals.
    /// </summary>
    public override int GetHashCode()
    {
        return base.GetHashCode();
    }
    public override string ToString()
    {
      if (Value == null || !UseSharedKey) return "Cannot decode";
      // Drops the last byte, the zero added by the string constructor, before decoding; a byte
      // value falls through to the array's own ToString, which returns the type name rather than
      // the contents.
      if (IsString && Value.Length > 0) return Encoding.UTF8.GetString(Value, 0, Value.Length - 1);
      return Value.ToString();
    }
  }
}

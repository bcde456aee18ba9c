/*
 * Builds the list entries that enumerated-value assignments offer, and the "fillers" that produce
 * them. Each filler is created with its parent DbAssignEnum and adds DbAssignEnumItem entries to a
 * list in Fill. The entries come from a fixed value, from rows of a parameter DataView, from
 * several row columns joined by a format string, or from a DbEnum. After a selection,
 * SetProvidedPars pushes values tied to the chosen item into the parent view's provided
 * parameters. These pushes are wrapped in ProvidedUpdateBegin/ProvidedUpdateEnd. Each filler
 * registers its provided count with the parent through CheckProvidedParsCount when it is
 * constructed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using CommonUtils;
using System.Data;

namespace Wrapper
{
	/// <summary>
	/// One selectable entry. m_Value is the bound value, and m_Text is the display text.
	/// m_FillerData records the source: the DataRow for the parameter fillers, the enum item name
	/// for the enum filler, and null for the constant filler.
	/// </summary>
	public sealed class DbAssignEnumItem
	{
		public string	m_Text;
		public bool		m_Localized;
		public object	m_Value;
		public DbAssignEnumFiller m_Filler;
		public object	m_FillerData;

		public DbAssignEnumItem(object value, string text, bool localized, DbAssignEnumFiller filler, object filler_data)
		{
			// Every item must point back to its filler, because SetProvidedPars is reached through
			// it.
			if(filler == null) throw new SystemException("Filler cannot be null");
			m_Text = text;
			m_Localized = localized;
			m_Value = value;
			m_Filler = filler;
			m_FillerData = filler_data;
		}

		public DataRow GetRow()
		{
			// Returns null unless the item came from a row-based filler.
			return m_FillerData as DataRow;
		}

		public override string ToString()
		{
			// When m_Localized is set, m_Text is a key looked up through National.GetText, not the
			// text shown.
			if(m_Localized)
				return National.GetText(m_Text);
			else
				return m_Text;
		}
	}

	public abstract class DbAssignEnumFiller
	{
		// This has to exist for the code to work properly
		public DbAssignEnum m_Parent;
		
		public abstract void Fill(IList collection);

		public DbAssignEnumFiller(DbAssignEnum parent)
		{
			m_Parent = parent;
		}
		
		public void ProvidedUpdateBegin()
		{
			m_Parent.GetView().ProvidedUpdateBegin();
		}
		
		public void ProvidedUpdateEnd()
		{
			m_Parent.GetView().ProvidedUpdateEnd();
		}
		
		public void SetProvidedPar(string par, Object val)
		{
			m_Parent.GetView().SetProvidedPar(par, val);
		}
		
		public virtual bool SetProvidedPars(List<string> pars, DbAssignEnumItem item)
		{
			// The base returns false, meaning no provided parameters were set for this item.
			return false;
		}
	}

	public class DbAssignEnumFillerConst : DbAssignEnumFiller
	{
		private DbAssignEnumItem m_Item;
		private object[] m_Provided;
		
		/// <summary>
		/// provided holds the fixed values pushed for the single item this filler adds, matched by
		/// position to the parameter names given to SetProvidedPars.
		/// </summary>
		public DbAssignEnumFillerConst(DbAssignEnum parent, 
				Object value, string text, bool localized, params object[] provided) : base(parent)
		{
			m_Parent.CheckProvidedParsCount(provided.Length);
			m_Item = new DbAssignEnumItem(value, text, localized, this, null);
			m_Provided = provided;
		}

		public override void Fill(IList collection)
		{
			collection.Add(m_Item);
		}
		
		public override bool SetProvidedPars(List<string> pars, DbAssignEnumItem item)
		{
			ProvidedUpdateBegin();
			// pars and m_Provided are paired by index, so pars may not be longer than the values
			// given here. The item argument is not used.
			for(int i = 0; i < pars.Count; i++)
				SetProvidedPar(pars[i], m_Provided[i]);
			ProvidedUpdateEnd();
			return true;
		}
	}
	
	public class DbAssignEnumFillerPar : DbAssignEnumFiller
	{
		private int m_Par;
		private string m_ColumnText;
		private string m_ColumnValue;
		private string[] m_Provided;

		public DbAssignEnumFillerPar(DbAssignEnum parent, int par,
				string column_value, string column_text, params string[] provided) : 
				this(parent, par, column_value, column_text, true, provided)
		{
		}

		/// <summary>
		/// The columns requested from the parameter are ordered as text column, then value column
		/// if one is given, then provided columns. For example, text "NAME", value "ID" and
		/// provided {"CODE"} give [NAME, ID, CODE]. The text column is typed string when check_type
		/// is set and object otherwise. AddPar returns the index kept in m_Par.
		/// </summary>
		public DbAssignEnumFillerPar(DbAssignEnum parent, int par,
				string column_value, string column_text, bool check_type, params string[] provided) : base(parent)
		{
			m_Parent.CheckProvidedParsCount(provided.Length);
			DbAssignColumn[] columns;
			int count = 0;
			if(column_value == null)
			{
				columns = new DbAssignColumn[provided.Length + 1];
				columns[0] = new DbAssignColumn(column_text, check_type? typeof(string) : typeof(object));
				count = 1;
			}
			else
			{
				columns = new DbAssignColumn[provided.Length + 2];
				columns[0] = new DbAssignColumn(column_text, check_type? typeof(string) : typeof(object));
				columns[1] = new DbAssignColumn(column_value, typeof(object));
				count = 2;
			}
			foreach(string s in provided)
			{
				if(s == null)
					throw new SystemException("Provided column pars cannot be null");
				columns[count++] = new DbAssignColumn(s, typeof(object));
			}
			m_Par = m_Parent.AddPar(par, true, columns);
			m_ColumnText = column_text;
			m_ColumnValue = column_value;
			m_Provided = provided;
		}

		// Override this method to filter rows
		// E.g. With ServicePrefix to filter only mobile
		public virtual bool CheckRow(DataRow row)
		{
			return true;
		}
		
		public DataView GetPar()
		{
			return m_Parent.GetPar(m_Par);
		}

		public override void Fill(IList collection)
		{
			// With no parameter DataView, or no text column found in it, no items are added.
			DataView dv = m_Parent.GetPar(m_Par);
			if(dv == null)
				return;
			int index1 = -1;
			if(m_ColumnText != null) index1 = m_Parent.GetIndex(dv, m_ColumnText);
			if(index1 < 0)
				return;

			string s;
			foreach(DataRowView r in dv)
			{
				if(CheckRow(r.Row))
				{
					object obj = null;
					if(index1 >= 0) s = r.Row[index1].ToString();
					else s= "";
					// Without a value column, each item's m_Value stays null. Its text is never
					// localized, and the whole row is kept as filler data.
					if(m_ColumnValue != null)
						obj = r.Row[m_ColumnValue];
					collection.Add(new DbAssignEnumItem(obj, s, false, this, r.Row));
				}
			}
		}
		
		public override bool SetProvidedPars(List<string> pars, DbAssignEnumItem item)
		{
			// Only items whose filler data is a DataRow can supply values. Others return false
			// before any update is begun.
			DataRow row = item.m_FillerData as DataRow;
			if(row == null)
				return false;
			
			ProvidedUpdateBegin();
			for(int i = 0; i < pars.Count; i++)
			{
				// Each provided column is read from the selected item's row by name. A null or
				// DBNull value throws, so all provided columns must be loaded in the parameter
				// data.
				object o = row[m_Provided[i]];
				if(o == null || o.GetType() == typeof(DBNull))
					throw new SystemException("Provided parameter not loaded");
				SetProvidedPar(pars[i], o);
			}
			ProvidedUpdateEnd();
			return true;
		}
	}
	
	/*
	 * s_ColummText - specifies names of columns
	 * s_TextFormat - filling expression in form {i1}text{i2}text{i3}...,
	 * 					where i is a number of selected column
	 * e.g. Columns are firstname and lastname - s_TextFormat = "{0} {1}"
	 * 					or s_TextFormat = "{1} {0}"
	 */

	public class DbAssignEnumCombinedFillerPar : DbAssignEnumFiller
	{
		private int m_Par;
		private string[] m_ColumnsText;
		private string m_ColumnValue;
		private string m_TextFormat;
		private string[] m_Provided;

		/// <summary>
		/// columns_text is a comma-separated list of column names, split without trimming, so
		/// "first, last" yields " last" with a leading space. text_format must pass
		/// Utils.CheckFormattingExpression for that many columns. The columns requested are the
		/// text columns, then the value column if given, then the provided columns.
		/// </summary>
		public DbAssignEnumCombinedFillerPar(DbAssignEnum parent, int par,
				string column_value, string columns_text, string text_format, bool check_type,
				params string[] provided) : base(parent)
		{
			m_Parent.CheckProvidedParsCount(provided.Length);
			DbAssignColumn[] columns;
			int count = 0;
			if(string.IsNullOrEmpty(columns_text))
				throw new SystemException("Text columns cannot be null or empty");
			m_ColumnsText = columns_text.Split(new char[]{','});
			if(m_ColumnsText.Length == 0)
				throw new SystemException("Count of columns cannot be zero");
			if(string.IsNullOrEmpty(text_format))
				throw new SystemException("Formatting expression cannot be empty");
			if(!Utils.CheckFormattingExpression(text_format, m_ColumnsText.Length))
				throw new SystemException(string.Format("Wrong formatting expression {0}", text_format));
			if(column_value == null)
			{
				columns = new DbAssignColumn[provided.Length + m_ColumnsText.Length];
				foreach(string s in m_ColumnsText)
					columns[count++] = new DbAssignColumn(s, check_type? typeof(string) : typeof(object));
			}
			else
			{
				columns = new DbAssignColumn[provided.Length + 1 + m_ColumnsText.Length];
				foreach(string s in m_ColumnsText)
					columns[count++] = new DbAssignColumn(s, check_type? typeof(string) : typeof(object));
				columns[count++] = new DbAssignColumn(column_value, typeof(object));
			}
			foreach(string s in provided)
			{
				if(s == null)
					throw new SystemException("Provided column pars cannot be null");
				columns[count++] = new DbAssignColumn(s, typeof(object));
			}
			m_Par = m_Parent.AddPar(par, true, columns);
			m_ColumnValue = column_value;
			m_TextFormat = text_format;
			m_Provided = provided;
		}

		// Override this method to filter rows
		// E.g. With ServicePrefix to filter only mobile
		public virtual bool CheckRow(DataRow row)
		{
			return true;
		}
		
		public DataView GetPar()
		{
			return m_Parent.GetPar(m_Par);
		}

		public override void Fill(IList collection)
		{
			DataView dv = m_Parent.GetPar(m_Par);
			if(dv == null)
				return;
			if(m_ColumnsText == null || m_ColumnsText.Length < 1)
				return;

			foreach(DataRowView r in dv)
			{
				if(CheckRow(r.Row))
				{
					string[] s = new string[m_ColumnsText.Length];
					object obj = null;
					int i = 0;
					foreach(string ss in m_ColumnsText)
					{
						int index = -1;
						// Column indexes are looked up again for every row. A text column missing
						// from the view contributes an empty string instead of failing.
						index = m_Parent.GetIndex(dv, ss);
						if(index >= 0)
						{
							s[i] = r.Row[index].ToString();
						}
						else
						{
							s[i] = "";
						}
						i++;
					}
					if(m_ColumnValue != null)
						obj = r.Row[m_ColumnValue];
					string t = null;
					if(m_TextFormat == null)
						t = s[0];
					else
					{
						try
						{
							// The row's strings fill the numbered placeholders. For example, with
							// columns firstname "Ann" and lastname "Lee", format "{1} {0}" gives
							// "Lee Ann". A formatting failure is rethrown as SystemException.
							t = string.Format(m_TextFormat, s);
						}
						catch
						{
							throw new SystemException("Wrong formatting expression");
						}
					}
					if(t != null)
						collection.Add(new DbAssignEnumItem(obj, t, false, this, r.Row));
					else
						throw new SystemException("Wrong formatting expression");
				}
			}
		}
		
		public override bool SetProvidedPars(List<string> pars, DbAssignEnumItem item)
		{
			DataRow row = item.m_FillerData as DataRow;
			if(row == null)
				return false;

			ProvidedUpdateBegin();
			for(int i = 0; i < pars.Count; i++)
			{
				// As in DbAssignEnumFillerPar, each provided column must hold a non-null,
				// non-DBNull value in the selected row, or this throws.
				object o = row[m_Provided[i]];
				if(o == null || o.GetType() == typeof(DBNull))
					throw new SystemException("Provided parameter not loaded");
				SetProvidedPar(pars[i], o);
			}
			ProvidedUpdateEnd();
			return true;
		}
	}

	public class DbAssignEnumFillerEnum : DbAssignEnumFiller
	{
		/// <summary>
		/// Selects what each provided parameter receives for the chosen enum item. Id sends its
		/// Value, Value sends its Name, Localized sends the National text for prefix plus Name, and
		/// None sends null.
		/// </summary>
		public enum ProvType
		{
			None,
			Id,
			Value,
			Localized
		}
		
		/// <summary>
		/// Per-name override: replacement text, with or without localization, and whether the name
		/// is listed at all.
		/// </summary>
		private class Item
		{
			public string m_Text;
			public bool m_Localized;
			public bool m_Enabled;
			public Item(string text, bool localized, bool enabled)
			{
				m_Text = text;
				m_Localized = localized;
				m_Enabled = enabled;
			}
		}

		private DbEnum m_Enum;
		private string m_Prefix;
		private Dictionary<string, Item> m_Items;
		private ProvType[] m_Provided;

		/// <summary>
		/// A null enum_name defers the enum to the parent's bound column, resolved in GetEnum. A
		/// name that the view's accessor cannot find disables the parent, and the constructor
		/// returns before storing the prefix and provided types.
		/// </summary>
		public DbAssignEnumFillerEnum(DbAssignEnum parent, string enum_name, string localized_prefix, params ProvType[] provided) : base(parent)
		{
			m_Parent.CheckProvidedParsCount(provided.Length);
			DbEnum _enum = null;
			if(enum_name != null)
			{
				_enum = m_Parent.GetView().Accessor.GetEnumByName(enum_name);
				if(_enum == null)
				{
					m_Parent.Disabled = true;
					return;
				}
			}
			m_Enum = _enum;
			m_Prefix = localized_prefix;
			m_Provided = provided;
		}

		/// <summary>
		/// Creates or updates the override for an enum name. A newly created override is enabled.
		/// </summary>
		public void DefineItemText(string item, string text, bool localized)
		{
			if(m_Items == null)
				m_Items = new Dictionary<string,Item>();
			Item it;
			if(m_Items.TryGetValue(item, out it))
			{
				it.m_Text = text;
				it.m_Localized = localized;
			}
			else
				m_Items.Add(item, new Item(text, localized, true));
		}
		
		/// <summary>
		/// An override created here has null text, so Fill still uses the default text for that
		/// name.
		/// </summary>
		public void EnableItem(string item, bool enabled)
		{
			if(m_Items == null)
				m_Items = new Dictionary<string,Item>();
			Item it;
			if(m_Items.TryGetValue(item, out it))
			{
				it.m_Enabled = enabled;
			}
			else
				m_Items.Add(item, new Item(null, false, enabled));
		}

		/// <summary>
		/// An enum fixed at construction wins. Otherwise the enum comes from the parent's column in
		/// parameter 0, which must be a DbDataColumn. With no column this throws. With no data
		/// loaded it returns null, and with a column carrying no enum it marks the parent
		/// inaccessible and returns null.
		/// </summary>
		private DbEnum GetEnum()
		{
			DbEnum _enum = m_Enum;

			if(_enum == null)
			{
				string column = m_Parent.GetColumn();
				if(column == null)
					throw new SystemException("Enum in enum filler cannot be null, unless parametr is specified");
				
				DataView dv = m_Parent.GetPar(0);
				if(dv == null)
					return null;
				DbDataColumn col = dv.Table.Columns[column] as DbDataColumn;
				if(col == null)
					throw new SystemException("Cannot specify null enum in enum filler, when using on non DbDataTable");
					
				_enum = col.GetEnum();
				if(_enum == null)
				{
					m_Parent.SetAccessible(false);
					return null;
				}
			}
			return _enum;
		}

		public override void Fill(IList collection)
		{
			DbEnum _enum = GetEnum();
			if(_enum == null)
				return;
			
			List<DbEnumItem> items = _enum.GetItems();

			Item it;
			
			// For each enum item, a disabled override skips it, and an override with text supplies
			// that text. Otherwise, with a prefix, the key prefix+Name is used localized when
			// National.TextExists. For example, prefix "Status_" and name "Open" give key
			// "Status_Open". Failing that, the raw name is shown.
			foreach(DbEnumItem i in items)
			{
				if(m_Items != null && m_Items.TryGetValue(i.Name, out it))
				{
					if(!it.m_Enabled)
						continue;
					if(it.m_Text != null)
					{
						collection.Add(new DbAssignEnumItem(i.Name, it.m_Text, it.m_Localized, this, i.Name));
						continue;
					}
				}
				if(m_Prefix == null)
					collection.Add(new DbAssignEnumItem(i.Name, i.Name, false, this, i.Name));
				else
				{
					string su = m_Prefix + i.Name;
					if(National.TextExists(su))
						collection.Add(new DbAssignEnumItem(i.Name, su, true, this, i.Name));
					else
						collection.Add(new DbAssignEnumItem(i.Name, i.Name, false, this, i.Name));
				}
			}
		}
		
		public override bool SetProvidedPars(List<string> pars, DbAssignEnumItem item)
		{
			DbEnum _enum = GetEnum();
			if(_enum == null || item.m_FillerData == null)
				return false;
			
			// The item's filler data is the enum name stored by Fill, and it is used to find the
			// enum item again. An unknown name returns false.
			DbEnumItem _enumItem =_enum.GetItem(item.m_FillerData.ToString());
			if(_enumItem == null)
				return false;
			
			ProvidedUpdateBegin();
			for(int i = 0; i < pars.Count; i++)
			{
				switch(m_Provided[i])
				{
				case ProvType.Id:
					SetProvidedPar(pars[i], _enumItem.Value);
					break;
				case ProvType.Value:
					SetProvidedPar(pars[i], _enumItem.Name);
					break;
				case ProvType.Localized:
					SetProvidedPar(pars[i], National.GetText(m_Prefix + _enumItem.Name));
					break;
				case ProvType.None:
					SetProvidedPar(pars[i], null);
					break;
				// Values outside ProvType leave that parameter unset.
				default:
					break;
				}
			}
			ProvidedUpdateEnd();
			return true;
		}
	}
}

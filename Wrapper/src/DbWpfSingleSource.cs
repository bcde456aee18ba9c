/*
 * Base for sources tied to one column of the first row of a data view registered under "DATA".
 * DbDataChanged enables the source only when that view has rows, caches the first row in m_Row and
 * passes it to the typed subclass overload, which sets Data. Exit calls the subclass's Cleared
 * hook and drops the cached row.
 */
using System;
using System.Data;
using System.Collections.ObjectModel;
using System.Windows.Data;
using System.Windows.Controls;

namespace Wrapper
{
	public abstract class DbWpfSingleSource : DbWpfCommonSource
	{
		protected String m_Column;
		protected DataRow m_Row;
		protected Binding m_DataBinding;

		/// <summary>
		/// Returns null and ignores sets until a subclass Init has created m_DataBinding.
		/// </summary>
		public IValueConverter ValueConverter
		{
			get { return (m_DataBinding != null) ? m_DataBinding.Converter : null; }
			set
			{
				if (m_DataBinding != null)
				{
					m_DataBinding.Converter = value;
				}
			}
		}
		public Collection<ValidationRule> ValidationRules
		{
			get
			{
				if (m_DataBinding == null)
				{
					return null;
				}
				return m_DataBinding.ValidationRules;				
			}
		}

		public DbWpfSingleSource(DbWpfView view)
			: base(view)
		{
		}

		/// <summary>
		/// The column check runs before the base Init, so an empty name fails before any state is
		/// reset; the "DATA" view is registered with acceptEmpty true.
		/// </summary>
		public virtual void Init(int par, Control caption, String column, Type columnType)
		{   
			if (String.IsNullOrEmpty(column))
			{
				DbExc.Throw("Column name cannot be empty or null.");
			}
			Init();
			m_Column = column;
			AddDataView(par, "DATA", true, column, columnType);
			if (caption != null)
			{
				this.AddElement(caption);
			}		
		}
		public sealed override void DbDataChanged(SetDataEvent e)
		{
			DataView dv = GetDataView();
			SetEnabledProperty((dv != null && dv.Count > 0));
			// E.g. a view with 3 rows gives Enabled true and m_Row the first row; an empty or
			// missing view gives false and null.
			m_Row = (dv != null && dv.Count > 0) ? dv[0].Row : null;
			DbDataChanged(m_Row, e);
		}
		public abstract void DbDataChanged(DataRow row, SetDataEvent e);
		protected sealed override void Exit()
		{
			Cleared();
			m_Row = null;
		}		
		protected virtual void Cleared()
		{
		}
	}
}

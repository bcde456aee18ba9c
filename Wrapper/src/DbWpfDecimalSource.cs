/*
 * Binds one decimal column of the current row to Data, converting the database value with
 * Convert.ToDecimal and writing user edits back into the row.
 */
using System;
using System.Data;
using System.Windows;
using System.Windows.Controls;

namespace Wrapper
{
	public class DbWpfDecimalSource : DbWpfSingleSource 
	{
		public decimal DefaultValue { get; set; }

		public DbWpfDecimalSource(DbWpfView view)
			: base(view)
		{
			// Shown when there is no row or the column is null; callers may change it before data
			// arrives.
			DefaultValue = -1;
		}

		public void Init(int par, Control caption, String column)
		{
			Init(par, caption, column, typeof(decimal));
		}
		
		public override void DbDataChanged(DataRow row, SetDataEvent data)
		{
			try
			{   
				// A value that Convert.ToDecimal rejects is swallowed and leaves Data as it was.
				SetDataProperty((row != null && !row.IsNull(m_Column)) ? Convert.ToDecimal(row[m_Column]) : DefaultValue);
			}
			catch
			{
				;
			}
		}
		protected override void UserDataChanged(Object dataObject, DependencyProperty property, Object oldValue, Object newValue)
		{
			if (m_Row != null)
			{
				m_Row[m_Column] = newValue;
			}
		}
	}
}

/*
 * Binds one bool column of the current row to Data: database values arrive through DbDataChanged,
 * and user edits are written back into the row.
 */
using System;
using System.Data;
using System.Windows;
using System.Windows.Controls;

namespace Wrapper
{
	public class DbWpfBoolSource : DbWpfSingleSource
	{
		public DbWpfBoolSource(DbWpfView view) : base(view)
		{
		}

		public void Init(int par, Control caption, String column)
		{
			Init(par, caption, column, typeof(bool));
		}
		 
		public override void DbDataChanged(DataRow row, SetDataEvent data)
		{
			try
			{
				// A missing row or DBNull shows as false; a value that cannot be cast to bool is
				// swallowed and leaves Data unchanged.
				SetDataProperty((row != null && row[m_Column] != DBNull.Value) ? (bool)row[m_Column] : false);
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

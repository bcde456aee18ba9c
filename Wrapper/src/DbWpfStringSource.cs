/*
 * Binds one column of the current row to Data as a string and writes user edits back into the row.
 */
using System;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Wrapper
{
	public class DbWpfStringSource : DbWpfSingleSource
	{
		public DbWpfStringSource(DbWpfView view) : base(view)
		{
		}

		public void Init(int par, Control caption, String column)
		{
			Init(par, caption, column, typeof(String));
		}
		 
		public override void DbDataChanged(DataRow row, SetDataEvent data)
		{
			// Reads m_Row, which the base DbDataChanged has just set to the same row; DBNull
			// converts to an empty string, as does a missing row.
			SetDataProperty((m_Row != null) ?  m_Row[m_Column].ToString() : String.Empty);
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

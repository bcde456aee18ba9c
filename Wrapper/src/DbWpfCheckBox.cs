/*
 * Connects a CheckBox to the bool source by binding IsChecked two-way to Data, pushing each click
 * at once, and removes that binding when the source exits.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Controls.Primitives;

namespace Wrapper
{
	public class DbWpfCheckBox : DbWpfBoolSource
	{
		protected CheckBox m_Control;

		public DbWpfCheckBox(DbWpfView view) : base(view)
		{
		}
		public void Init(int par, Control caption, CheckBox checkBox, String column)
		{  
			// Base Init runs first because it creates the element list and data view that
			// AddElement and the binding rely on.
			Init(par, caption, column);
			if (checkBox == null)
			{
				DbExc.Throw("Parameter 'checkBox' cannot be null.");
			}
			checkBox.DataContext = this;
			m_DataBinding = new Binding("Data");
			m_DataBinding.Mode = BindingMode.TwoWay;
			m_DataBinding.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
			checkBox.SetBinding(ToggleButton.IsCheckedProperty, m_DataBinding);
			m_Control = checkBox;
			this.AddElement(checkBox);			
		}
		protected override void Cleared()
		{
			BindingOperations.ClearBinding(m_Control, ToggleButton.IsCheckedProperty);
		}
	}
}

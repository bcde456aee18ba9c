/*
 * Shows a decimal column in a ContentControl by binding Content to Data through
 * DbWpfDecimal2StringConverter, so the number appears as text; the binding is removed again on
 * exit.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace Wrapper
{
	public class DbWpfDecimalContentControl : DbWpfDecimalSource
	{
		protected ContentControl m_Control;
		public DbWpfDecimalContentControl(DbWpfView view) : base(view)
		{  }

		public void Init(int par, Control caption, ContentControl contentControl, String column)
		{
			Init(par, caption, column);
			if (contentControl == null)
			{
				DbExc.Throw("Parameter 'contentControl' cannot be null.");
			}
			// Kept so Cleared can remove the Content binding from the same control later.
			m_Control = contentControl;
			contentControl.DataContext = this;
			m_DataBinding = new Binding("Data");
			m_DataBinding.Mode = BindingMode.TwoWay;
			m_DataBinding.Converter = new DbWpfDecimal2StringConverter();
			m_DataBinding.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
			contentControl.SetBinding(ContentControl.ContentProperty, m_DataBinding);
			this.AddElement(contentControl);
		}
		protected override void Cleared()
		{
			BindingOperations.ClearBinding(m_Control, ContentControl.ContentProperty);
		}
	}
}

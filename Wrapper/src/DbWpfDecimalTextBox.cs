/*
 * Edits a decimal column in a TextBox: Text is bound two-way to Data through the decimal/string
 * converter and a DbWpfDecimalValidator rule, and Cleared removes that binding on exit.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Controls.Primitives;

namespace Wrapper
{
	public class DbWpfDecimalTextBox : DbWpfDecimalSource
	{
		protected TextBox m_Control;
		public DbWpfDecimalTextBox(DbWpfView view) : base(view)
		{
		}

		public void Init(int par, Control caption, TextBox textBox, String column)
		{ 
			Init(par, caption, column);
			if (textBox == null)
			{
				DbExc.Throw("Parameter 'textBox' cannot be null.");
			}
			textBox.DataContext = this;	
			m_DataBinding = new Binding("Data");
			m_DataBinding.Mode = BindingMode.TwoWay;
			m_DataBinding.Converter = new DbWpfDecimal2StringConverter();
			m_DataBinding.ValidationRules.Add(new DbWpfDecimalValidator());
			// With LostFocus, validation and the write into the row happen only when the user
			// leaves the box, not on each keystroke, so half-typed numbers are never pushed.
			m_DataBinding.UpdateSourceTrigger = UpdateSourceTrigger.LostFocus;
			textBox.SetBinding(TextBox.TextProperty, m_DataBinding);
			m_Control = textBox;
			this.AddElement(textBox);
		}
		protected override void Cleared()
		{
			BindingOperations.ClearBinding(m_Control, TextBox.TextProperty);
		}
	}
}

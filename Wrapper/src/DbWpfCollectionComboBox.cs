/*
 * Shows a collection source's items in a ComboBox. After the base Init, the combo box takes this
 * source as DataContext and m_Items as ItemsSource, and Cleared detaches the items again on exit.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Wrapper
{
	public class DbWpfCollectionComboBox : DbWpfCollectionSource
	{ 
		ComboBox m_ComboBox;
		
		public DbWpfCollectionComboBox(DbWpfView view) : base(view)
		{
			// When the selected item is removed, the first remaining item becomes selected.
			SelectItemModeAfterSelectedItemIsRemoved = SelectItemMode.FirstItem;
		}
		public void Init(int par, Control caption, ComboBox comboBox, String columnValue, Type valueType, String columnText, bool isNational, bool templated, 
			Object initialSelectedValue, params DbAssignColumn[] cols)
		{
			Init(par, caption, columnValue, valueType, columnText, isNational, initialSelectedValue, cols);
			m_ComboBox = comboBox;
			if (comboBox != null)
			{
				comboBox.DataContext = this;
				comboBox.ItemsSource = m_Items;
				// A templated combo box supplies its own item template; otherwise each item
				// displays its Text property.
				if (!templated)
				{
					comboBox.DisplayMemberPath = "Text";
				}
				SetSelectedItem(null);
				this.AddElement(comboBox);    
			}
		}
		protected override void Cleared()
		{
			if (m_ComboBox != null)
			{
				m_ComboBox.ItemsSource = null;
			}
		}
	} 
}

/*
 * Shows a collection source's items in a ListBox, wired the same way as the combo box variant, but
 * keeping the base selection mode for when the selected item is removed.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Wrapper
{
	public class DbWpfCollectionListBox : DbWpfCollectionSource
	{   
		ListBox m_ListBox;
		
		public DbWpfCollectionListBox(DbWpfView view) : base(view)
		{
		}
		public void Init(int par, Control caption, ListBox listBox, String columnValue, Type valueType, String columnText, bool isNational, bool templated, 
			Object initialSelectedValue, params DbAssignColumn[] cols)
		{
			Init(par, caption, columnValue, valueType, columnText, isNational, initialSelectedValue, cols);
			// A null list box is accepted: the source is still initialized, but nothing is bound
			// and Cleared has nothing to do.
			m_ListBox = listBox;
			if (listBox != null)
			{
				listBox.DataContext = this;
				listBox.ItemsSource = m_Items;
				if (!templated)
				{
					listBox.DisplayMemberPath = "Text";
				}
				SetSelectedItem(null);
				this.AddElement(listBox);    
			}
		}
		protected override void Cleared()
		{
			if (m_ListBox != null)
			{
				m_ListBox.ItemsSource = null;
			}
		}
	} 
}

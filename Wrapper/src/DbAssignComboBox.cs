/*
 * Binds a ComboBox to an enumerated-value assignment. The constructor forces list-only selection,
 * registers the combo, hands its own Items list to SetCollection and hooks selection changes. A
 * user's pick flows from SelectedIndexChanged into the inherited SelectedItem. A value set in code
 * flows back through SelectItem, or through SelectItemNonEvented when the change must not echo
 * back into SelectedItem.
 */
using System;
using System.Windows.Forms;
using CommonUtils;

namespace Wrapper
{
	///////////////////////////////////////////////////////
	// DbAssignComboBox
	///////////////////////////////////////////////////////
	public class DbAssignComboBox : DbAssignEnum
	{
		protected ComboBox m_ComboBox;

		private void Initialize(ComboBox combo_box)
		{
			m_ComboBox = combo_box;
			// DropDownList allows only items already in the list to be chosen, so the text box
			// never holds free text that matches no item.
			m_ComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			AddControl(m_ComboBox);
			// The combo's own Items list is given to SetCollection, rather than a separate list as
			// DbAssignEnumControl uses.
			SetCollection(m_ComboBox.Items);
			m_ComboBox.SelectedIndexChanged += m_ComboBox_SelectedIndexChanged;
		}

		public DbAssignComboBox(DbBasicView view, ComboBox combo_box, Control caption) : base(view, caption)
		{
			Initialize(combo_box);
		}

		public DbAssignComboBox(DbBasicView view, ComboBox combo_box, Control caption, int par, string column) : 
				base(view, caption, par, column)
		{
			Initialize(combo_box);
		}

		public void SelectItemNonEvented(Object item)
		{
			// The handler is detached around the assignment so this selection does not run back
			// into the SelectedItem setter, and is reattached afterwards.
			m_ComboBox.SelectedIndexChanged -= m_ComboBox_SelectedIndexChanged;
			m_ComboBox.SelectedItem = item;
			m_ComboBox.SelectedIndexChanged += m_ComboBox_SelectedIndexChanged;
		}
		
		private void m_ComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			// While National.m_ChangingList is set, selection changes are ignored.
			if(National.m_ChangingList)
				return;
			// The cast yields null when nothing is selected or the entry is not a
			// DbAssignEnumItem, and then SelectedItem is left as it was.
			DbAssignEnumItem item = m_ComboBox.SelectedItem as DbAssignEnumItem;
			if(item != null)
			{
				SelectedItem = item;
			}
		}

		protected override void SelectItem()
		{
			// The handler stays attached here, so this assignment raises SelectedIndexChanged,
			// unlike SelectItemNonEvented.
			m_ComboBox.SelectedItem = SelectedItem;
		}
	}

}

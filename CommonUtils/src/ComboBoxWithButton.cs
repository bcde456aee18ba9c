/*
 * A drop-down list whose items are drawn by the control itself, where one entry acts as an "add
 * item" button. The entry is located on each drop-down by scanning for a ListItem whose value is
 * the decimal -100. When the focused user selects it, AddItemClick is raised and the previous
 * selection is restored. The list is then reopened, and the selection events caused by the restore
 * are suppressed. Up and Down keys step over the entry, and MyDrawItem draws it with its own font,
 * brush and right-to-left layout.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace CommonUtils
{
    /// <summary>
    /// Pairs display text with a value. ToString returns the text, which MyDrawItem draws.
    /// </summary>
    public class ListItem
    {
        public string m_Text;
        public object m_Value;

        public override string ToString()
        {
            return m_Text;
        }
    }

    public class ComboBoxWithButton : ComboBox
    {
        /// <summary>
        /// The last selection made while the control had focus, restored after the add item is
        /// chosen.
        /// </summary>
        protected int m_PreviousSelectedIndex = -1;
        /// <summary>
        /// -2 until the first drop-down scan, and -1 when the scan finds no add item.
        /// </summary>
        protected int m_AddItemIndex = -2;
        /// <summary>
        /// True while the add-item handling resets SelectedIndex, so the change events raised by
        /// that reset do not reach subscribers.
        /// </summary>
        protected bool m_BlockSelectionEvents;

        protected Font m_AddItemFont;
        protected Brush m_AddItemBrush;

        [Description("Sets font for add item 'button'"), Browsable(true)]
        public Font AddItemFont
        {
            get { return m_AddItemFont; }
            set { m_AddItemFont = value; }
        }

        [Description("Sets string brush for add item 'button'"), Browsable(true)]
        public Brush AddItemBrush
        {
            get { return m_AddItemBrush; }
            set { m_AddItemBrush = value; }
        }

        public event EventHandler AddItemClick;
        public Label label;

        public ComboBoxWithButton()
        {
            // Owner drawing is required for MyDrawItem to be called, and DropDownList prevents
            // typed text.
            DrawMode = DrawMode.OwnerDrawFixed;
            DropDownStyle = ComboBoxStyle.DropDownList;
            DrawItem += new DrawItemEventHandler(MyDrawItem);
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);
        }

        protected override void OnDropDown(EventArgs e)
        {
            // The scan is repeated on every opening, so an add item inserted since the last
            // opening is found.
            FindAddItemIndex();
            base.OnDropDown(e);
        }

        protected void FindAddItemIndex()
        {
            int i = 0;
            foreach (object o in this.Items)
            {
                if (o is ListItem)
                {
                    ListItem li = (ListItem)o;
                    // The cast needs m_Value to hold a boxed decimal. The first matching entry
                    // wins.
                    if (li.m_Value != null && (decimal)li.m_Value == -100)
                    {
                        m_AddItemIndex = i;
                        return;
                    }
                    else
                        i++;
                }
            }
            m_AddItemIndex = -1;
        }

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            // Unfocused changes, such as ones made in code, pass straight through and do not
            // update m_PreviousSelectedIndex.
            if (Focused == false)
            {
                base.OnSelectedIndexChanged(e);
                return;
            }
            if (SelectedIndex == m_AddItemIndex)
            {
                // Set before SelectedIndex is reassigned below, because that assignment raises
                // this method again and the nested call must not forward the event.
                m_BlockSelectionEvents = true;
                BeginUpdate();
                if (AddItemClick != null)
                    AddItemClick(this, null);
                SelectedIndex = m_PreviousSelectedIndex;
                EndUpdate();
                // Reopens the list so that the user is still choosing after the add action.
                DroppedDown = true;
                m_BlockSelectionEvents = false;
            }
            else if (!m_BlockSelectionEvents)
                base.OnSelectedIndexChanged(e);
            // After the add-item branch this holds the restored index, not the add item's index.
            m_PreviousSelectedIndex = SelectedIndex;
        }

        protected override void OnSelectedItemChanged(EventArgs e)
        {
            if (!m_BlockSelectionEvents)
                base.OnSelectedItemChanged(e);
        }

        protected override void OnSelectedValueChanged(EventArgs e)
        {
            if (!m_BlockSelectionEvents)
                base.OnSelectedValueChanged(e);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            // Example with the add item at 2: Up from 3 goes to 1, and Down from 1 goes to 3 only
            // when a fourth item exists. Either way the key is marked handled.
            if (e.KeyCode == Keys.Up && m_AddItemIndex >= 0 && SelectedIndex == m_AddItemIndex + 1)
            {
                SelectedIndex = m_AddItemIndex - 1;
                e.Handled = true;
            }
            if (e.KeyCode == Keys.Down && SelectedIndex == m_AddItemIndex - 1)
            {
                if (m_AddItemIndex + 1 < Items.Count)
                    SelectedIndex = m_AddItemIndex + 1;
                e.Handled = true;
            }
            base.OnKeyDown(e);
        }

        /// <summary>
        /// Metoda provedouci vykresleni konkretnich prvku lisBoxItems
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event zpravy</param>
        protected void MyDrawItem(object sender, DrawItemEventArgs e)
        {
            // The add item is never highlighted. Its background is filled with e.BackColor and its
            // text is laid out with DirectionRightToLeft inside the item bounds, using a bold copy
            // of the item font and the item's ForeColor unless AddItemFont or AddItemBrush is set.
            if (e.Index >= 0 && e.Index == m_AddItemIndex)
            {
                e.Graphics.FillRectangle(new SolidBrush(e.BackColor), e.Bounds);
                Font f = m_AddItemFont == null ? new Font(e.Font.FontFamily, e.Font.Size, FontStyle.Bold) : m_AddItemFont;
                Brush b = m_AddItemBrush == null ? new SolidBrush(e.ForeColor) : m_AddItemBrush;
                e.Graphics.DrawString(Items[e.Index].ToString(), f, b, e.Bounds, new StringFormat(StringFormatFlags.DirectionRightToLeft));
            }
            else if (e.Index >= 0 && e.Index != m_AddItemIndex)
            {
                e.DrawBackground();
                // Selected items use the system highlight-text brush, and other items use the
                // item's ForeColor.
                Brush myBrush = ((e.State & DrawItemState.Selected) == DrawItemState.Selected) ? SystemBrushes.HighlightText : new SolidBrush(e.ForeColor);
                e.Graphics.DrawString(Items[e.Index].ToString(), e.Font, myBrush, e.Bounds.Location);
            }
        }
    }
}

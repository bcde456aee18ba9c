/*
 * Binds a group of radio buttons to one column of any type, with each button standing for a fixed
 * value. Add registers a button with its value. Checking a button writes that value to Value, and
 * FillControl checks whichever button's value equals Value.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Wrapper
{
    public class DbAssignRadioButton : DbAssignSingle {
        protected List<Item> m_Items;

        public DbAssignRadioButton(DbBasicView view, Control caption, int par, string column)
            : base(view, caption, par, column, typeof(Object)) {
            m_Items = new List<Item>();
        }

        public void Add(RadioButton button, object value) {
            Item i = new Item();
            i.m_Button = button;
            i.m_Value = value;
            button.CheckedChanged += new EventHandler(CheckedChanged);
            m_Items.Add(i);
            AddControl(button);
        } // Add

        /// <summary>
        /// Selecting one button also fires CheckedChanged for the button being unchecked. That
        /// event is ignored, so only the newly checked button writes. For example, with A=1 and
        /// B=2, clicking B sets Value to 2.
        /// </summary>
        private void CheckedChanged(object sender, EventArgs e) {
            // Events are skipped while the base class flag m_Change is set.
            if(m_Change) {
                return;
            }
            if(!(sender is RadioButton)) {
                return;
            }
            foreach(Item j in m_Items) {
                if(j.m_Button == (RadioButton)sender) {
                    if(!j.m_Button.Checked) {
                        break;
                    } else {
                        Value = j.m_Value;
                        break;
                    }
                }
            }
        }

        protected override void ClearControl() {
            foreach(Item j in m_Items) {
                j.m_Button.Checked = false;
            }
        }

        protected override void FillControl() {
            foreach(Item j in m_Items) {
                // Compares with m_Value.Equals, so a boxed 2 matches a boxed 2 of the same type.
                // Every button whose value does not match is unchecked.
                j.m_Button.Checked = j.m_Value.Equals(Value);
            }
        }

        protected class Item {
            public RadioButton m_Button;
            public object m_Value;
        } // Item
    }
}

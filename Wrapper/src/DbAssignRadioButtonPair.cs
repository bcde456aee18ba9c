/*
 * Maps two radio buttons onto one bool column: the first button means true and the second means
 * false.
 */
using System;
using System.Windows.Forms;

namespace Wrapper
{
    // Verwendet bool
    public class DbAssignRadioButtonPair : DbAssignSingle {
        private RadioButton m_Button1;
        private RadioButton m_Button2;

        /// <summary>
        /// No caption is passed to the base, so the pair has no caption control.
        /// </summary>
        public DbAssignRadioButtonPair(DbBasicView view, RadioButton b1, RadioButton b2, int par, string column)
            : base(view, null, par, column, typeof(Object)) {
            m_Button1 = b1;
            m_Button1.CheckedChanged += new EventHandler(CheckedChanged);
            AddControl(m_Button1);
            m_Button2 = b2;
            m_Button2.CheckedChanged += new EventHandler(CheckedChanged);
            AddControl(m_Button2);
        } // ctor


        private void CheckedChanged(object sender, EventArgs e) {
            // When no bool is stored yet and neither button is checked, as after ClearControl,
            // nothing is written. This keeps an empty field from turning into false.
            if(!(Value is bool) && !m_Button1.Checked && !m_Button2.Checked) {
                return;
            }
            // Any state other than the first button checked writes false.
            if(m_Button1.Checked) {
                Value = true;
            } else {
                Value = false;
            }
        } // CheckedChanged


        protected override void ClearControl() {
            m_Button1.Checked = false;
            m_Button2.Checked = false;
        }


        protected override void FillControl() {
            // A non-bool Value, such as null or DBNull, leaves both buttons as they are.
            if(!(Value is bool)) {
                return;
            }
            if((bool)Value) {
                m_Button1.Checked = true;
                m_Button2.Checked = false;
            } else {
                m_Button1.Checked = false;
                m_Button2.Checked = true;
            }
        }
    }
}

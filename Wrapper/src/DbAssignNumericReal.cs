/*
 * Binds a text-style control to a decimal column and parses each edit as the user types. A
 * successful parse writes Value and remembers it in CorrectValue. A failed parse shows an error,
 * either through the error label or by colouring the text red. FillControl formats Value back into
 * the text, and Escape restores the last good number. FormatInput and FormatOutput are virtual, so
 * subclasses can change the text format.
 */
using System;
using System.Windows.Forms;


namespace Wrapper
{
    public class DbAssignNumericReal : DbAssignSingle {
        private Control m_Control;
        private Control m_ErrorLabel;
        /// <summary>
        /// Last value that parsed or was filled without error. Escape writes it back.
        /// </summary>
        private decimal CorrectValue;

        public DbAssignNumericReal(DbBasicView view, Control control,
                                   Control caption, Control ErrorLabel,
                                   int par, string column, bool ReadOnly)
            : base(view, caption, par, column, typeof(decimal)) {
            m_Control = control;
            AddControl(control);
            m_ErrorLabel = ErrorLabel;
            if(m_ErrorLabel != null) {
                AddControl(ErrorLabel);
            }

            // Read-only bindings get no handlers, so typing never writes Value.
            if(!ReadOnly) {
                m_Control.TextChanged += new EventHandler(m_Control_TextChanged);
                m_Control.KeyDown += new KeyEventHandler(m_Control_KeyDown);
            }
        }

        /// <summary>
        /// Escape rolls Value back. For example, after "1.5" is accepted and then "1.5x" fails,
        /// Value returns to 1.5.
        /// </summary>
        void m_Control_KeyDown(object sender, KeyEventArgs e) {
            if(e.KeyCode == Keys.Escape) {
                Value = CorrectValue;
            }
        }

        /// <summary>
        /// Flags a bad entry. If an error label exists it is shown in red; otherwise the input text
        /// itself turns red.
        /// </summary>
        private void InputErr() {
            if(m_ErrorLabel != null) {
                m_ErrorLabel.Visible = true;
                m_ErrorLabel.ForeColor = System.Drawing.Color.Red;
            } else {
                m_Control.ForeColor = System.Drawing.Color.Red;
            }
        }

        private void m_Control_TextChanged(object sender, EventArgs e) {
            try {
                decimal d;
                // A false return, or an OverflowException or FormatException from the parse, all
                // end in InputErr. The last good value is kept.
                if(!FormatInput(m_Control.Text, out d)) {
                    InputErr();
                } else {
                    Value = CorrectValue = d;
                    if(m_ErrorLabel != null) {
                        // Clears the error marking that InputErr set, using whichever of the two
                        // paths is active.
                        m_ErrorLabel.Visible = false;
                    } else {
                        m_Control.ForeColor = System.Drawing.SystemColors.WindowText;
                    }
                }
            } catch(OverflowException) {
                InputErr();
            } catch(FormatException) {
                InputErr();
            }
        } // m_Control_TextChanged

        protected override void ClearControl() {
            m_Control.Text = "";
        }

        /// <summary>
        /// Cast and format failures, such as a Value that is not a boxed decimal, leave the control
        /// empty instead of throwing.
        /// </summary>
        protected sealed override void FillControl() {
            try {
                CorrectValue = (decimal)Value;
                m_Control.Text = FormatOutput(CorrectValue);
            } catch(OverflowException) {
                ClearControl();
            } catch(FormatException) {
                ClearControl();
            } catch(InvalidCastException) {
                ClearControl();
            }
        } // FillControl

        /// <summary>
        /// Konvertiert einen decimal in einen String.
        /// </summary>
        protected virtual string FormatOutput(decimal d) {
            return d.ToString();
        }

        protected virtual bool FormatInput(string s, out decimal d) {
            d = (decimal)Convert.ToDouble(s);
            return true;
        }

    }
}

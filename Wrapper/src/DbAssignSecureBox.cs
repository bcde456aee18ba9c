/*
 * Edits a secured column through a password text box that shows a fixed mask instead of the stored
 * content. Entering the box clears it so a new text can be typed. Return or leaving the box writes
 * the typed text, converted to DbSecuredColumn, into the first row of the view, but only if a
 * change was seen. Escape discards the entry. m_TextBoxChange records whether the text was edited
 * since the mask was last shown.
 */
using System;
using System.Windows.Forms;
using System.Data;


namespace Wrapper {
    public class DbAssignSecureBox : DbAssignCommon {
        private const string m_PasswordMaskText = "*****";
        private TextBox m_TextBox;
        private int m_ColumnIndex;
        private string m_ColumnName;
        /// <summary>
        /// Set by every TextChanged, including changes made by the code itself. Each code-made
        /// change must reset it afterwards.
        /// </summary>
        private bool m_TextBoxChange;

        public DbAssignSecureBox(DbBasicView view, TextBox textBox, Label caption, int par, string columnName) : base(view) {
            m_ColumnName = columnName;
            m_ColumnIndex = AddPar(par, false, m_ColumnName, typeof(DbSecuredColumn));
            m_TextBox = textBox;
            m_TextBox.PasswordChar = '*';
            m_TextBox.TextChanged += new System.EventHandler(TextBoxChanged);
            m_TextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(TextBoxKeyDown);
            m_TextBox.Enter += new System.EventHandler(TextBoxEnter);
            m_TextBox.Leave += new System.EventHandler(TextBoxLeave);
            AddControl(m_TextBox);
            AddControl(caption);
        }

        /// <summary>
        /// The text parameter is not read; the value written comes from m_TextBox.Text. The row is
        /// written only when a change was flagged and the view, column and column type all check
        /// out.
        /// </summary>
        private void ConsumeText(string text) {
            if(m_TextBoxChange) {
                DataView view = GetPar(m_ColumnIndex);
                if(view != null && view.Count != 0) {
                    int index = GetIndex(view, m_ColumnName);
                    if(index >= 0) {
                        if(view.Table.Columns[index].DataType == typeof(DbSecuredColumn)) {
                            view[0].Row[index] = (DbSecuredColumn)m_TextBox.Text;
                        } else {
                            Accessible = false;
                        }
                    }
                }
            }
            // Restoring the mask fires TextChanged and sets the flag again. The reset after it
            // must therefore stay last.
            m_TextBox.Text = m_PasswordMaskText;
            m_TextBox.SelectAll();
            m_TextBoxChange = false;
        } // ConsumeText


        /// <summary>
        /// Loading data never shows the stored value; the box shows the mask instead.
        /// </summary>
        public override void SetData(SetDataEvent e) {
            m_TextBox.Text = m_PasswordMaskText;
            m_TextBoxChange = false;
        }


        private void TextBoxChanged(object sender, EventArgs e) {
            m_TextBoxChange = true;
        }


        private void TextBoxKeyDown(object sender, KeyEventArgs e) {
            if(e.KeyCode == Keys.Escape) {
                m_TextBoxChange = false;
                ConsumeText(m_TextBox.Text);
            } else if(e.KeyCode == Keys.Return) {
                // Typing over the mask and then pressing Return counts as a change even if the
                // flag was already cleared. Leaving the mask as it is does not.
                m_TextBoxChange = m_TextBoxChange || m_TextBox.Text != m_PasswordMaskText;
                ConsumeText(m_TextBox.Text);
            }
        }


        private void TextBoxEnter(object sender, EventArgs e) {
            // Clear also fires TextChanged, so the flag is reset after it; otherwise an untouched
            // box would write an empty secret on Leave.
            m_TextBox.Clear();
            m_TextBoxChange = false;
        }


        private void TextBoxLeave(object sender, EventArgs e) {
            ConsumeText(m_TextBox.Text);
        }
    }
}

/*
 * A text box that lets only digits be typed, along with backspace and the copy, cut and select-all
 * keys. A Ctrl+V paste is stripped of non-digits before it reaches the text. OnKeyPress handles
 * both cases by setting Handled to block the default action.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace CommonUtils.Components
{
    public class NumberTextBox : TextBox
    {
        private IContainer components;

        public NumberTextBox()
        {
            InitializeComponent();
        }

        public NumberTextBox(IContainer container)
        {
            container.Add(this);
            InitializeComponent();
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {

            if (e.KeyChar == (char) 22) // Ctrl+V
            {
                string clipText = Clipboard.GetText();
                string pasteText = "";
                // Each clipboard character is kept only if it is a digit, so "12-34" becomes
                // "1234".
                for (int i = 0; i < clipText.Length; i++)
                {
                    if (Char.IsDigit(clipText[i]))
                        pasteText += clipText[i];
                }
                // If the clipboard held only digits, the default paste runs unchanged; otherwise
                // the filtered text replaces the selection and the caret moves after it, so with
                // start 2 and four digits it lands at 6.
                if (clipText != pasteText)
                {
                    int iSelStart = SelectionStart;
                    string txt = Text;
                    txt = txt.Remove(SelectionStart, SelectionLength);
                    txt = txt.Insert(SelectionStart, pasteText);
                    e.Handled = true;
                    Text = txt;
                    SelectionStart = iSelStart + pasteText.Length;
                }
            }
            else if (!Char.IsDigit(e.KeyChar) && e.KeyChar != (char) 8 && e.KeyChar != (char) 3 && e.KeyChar != (char) 24 && e.KeyChar != (char) 1) // Backspace, Ctrl+C, Ctrl+X, Ctrl+A
                e.Handled = true;
            // The base call still runs so that KeyPress subscribers see the event, including the
            // Handled value set above.
            base.OnKeyPress(e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
        }
    }
}

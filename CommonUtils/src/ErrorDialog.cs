/*
 * Shows a modal error box whose text is the header, then the remarks, then the optional exception
 * message, separated by blank lines.
 */
using System;
using System.Windows.Forms;

namespace CommonUtils
{
    public static class ErrorDialog
    {
        /// <summary>
        /// Shows an error; with translate the texts are language keys.
        /// </summary>
        public static void Show(bool translate, string title, string header, string remarks, Exception details = null)
        {
            // With translate, the title, header and remarks are looked up as language keys; the
            // exception message is always shown as is.
            if (translate)
            {
                title = National.GetText(title);
                header = National.GetText(header);
                remarks = National.GetText(remarks);
            }
            string text = header + Environment.NewLine + Environment.NewLine + remarks;
            if (details != null) text += Environment.NewLine + Environment.NewLine + details.Message;
            MessageBox.Show(text, title, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }
}

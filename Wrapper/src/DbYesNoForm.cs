/*
 * Builds a modal yes/no question: a label fills the form and a right-to-left button panel sits at
 * the bottom. Each button sets m_ChosenOption when clicked and closes the dialog through its
 * DialogResult.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Wrapper
{
    /// <summary>
    /// Yes/No question (optionally with Cancel) showing an optional error icon; the answer in m_ChosenOption.
    /// </summary>
    public class DbYesNoForm : Form
    {
        public enum DbYesNoFormResult
        {
            Yes,
            No,
            Cancel
        }

        /// <summary>
        /// Stays Cancel when the form closes without a button click, for example through the title
        /// bar, even if no Cancel button is shown.
        /// </summary>
        public DbYesNoFormResult m_ChosenOption = DbYesNoFormResult.Cancel;

        public DbYesNoForm(string title, string text, bool with_cancel, DbYesNoFormImage image)
        {
            Text = title;
            Label label = new Label();
            label.Text = text;
            label.Dock = DockStyle.Fill;
            if (image == DbYesNoFormImage.Error)
            {
                label.Image = SystemIcons.Error.ToBitmap();
                label.ImageAlign = ContentAlignment.MiddleLeft;
                label.TextAlign = ContentAlignment.MiddleRight;
            }
            FlowLayoutPanel buttons = new FlowLayoutPanel();
            buttons.Dock = DockStyle.Bottom;
            buttons.FlowDirection = FlowDirection.RightToLeft;
            buttons.AutoSize = true;
            // Buttons flow right to left in the order added, so they read Yes, No, Cancel from
            // left to right; their captions are the DialogResult names.
            if (with_cancel)
                AddButton(buttons, DialogResult.Cancel, DbYesNoFormResult.Cancel);
            AddButton(buttons, DialogResult.No, DbYesNoFormResult.No);
            AddButton(buttons, DialogResult.Yes, DbYesNoFormResult.Yes);
            // The label is added before the bottom-docked panel, so docking places the panel first
            // and the label fills only the space above it.
            Controls.Add(label);
            Controls.Add(buttons);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            Size = new Size(400, 160);
        }

        void AddButton(FlowLayoutPanel panel, DialogResult result, DbYesNoFormResult option)
        {
            Button b = new Button();
            b.Text = result.ToString();
            b.DialogResult = result;
            b.Click += delegate { m_ChosenOption = option; };
            panel.Controls.Add(b);
        }
    }
}

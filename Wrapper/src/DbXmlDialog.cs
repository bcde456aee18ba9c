using System.Windows.Forms;

namespace Wrapper
{
    /// <summary>
    /// Input dialog of the XML 'dialog' command: the command adds its fields, OK (button1) at the bottom.
    /// </summary>
    public class DbXmlDialog : Form
    {
        public Button button1;

        public DbXmlDialog()
        {
            button1 = new Button();
            button1.Text = "OK";
            button1.DialogResult = DialogResult.OK;
            // Docked to the bottom, so the field layout must leave space for it. Clicking it
            // closes the form with DialogResult.OK.
            button1.Dock = DockStyle.Bottom;
            Controls.Add(button1);
            AcceptButton = button1;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false;
            MinimizeBox = false;
        }
    }
}

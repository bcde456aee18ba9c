using System.Windows.Forms;
using CommonUtils;

namespace Wrapper
{
    /// <summary>
    /// Asks whether to save the changes: Yes, No or Cancel.
    /// </summary>
    public class DbSaveChanges : Form
    {
        public DbSaveChanges()
        {
            Text = National.GetText("COMMON_APP_NAME");
            Label label = new Label();
            label.Text = National.GetText("WRAPPER_SAVE_CHANGES");
            label.Dock = DockStyle.Fill;
            FlowLayoutPanel buttons = new FlowLayoutPanel();
            buttons.Dock = DockStyle.Bottom;
            buttons.FlowDirection = FlowDirection.RightToLeft;
            buttons.AutoSize = true;
            // With RightToLeft flow the first button sits rightmost, so they read Yes, No, Cancel.
            // The captions are the enum names.
            foreach (DialogResult r in new DialogResult[] { DialogResult.Cancel, DialogResult.No, DialogResult.Yes })
            {
                Button b = new Button();
                b.Text = r.ToString();
                b.DialogResult = r;
                buttons.Controls.Add(b);
            }
            // Docking is laid out in reverse order of addition. The Fill label is added first so
            // it only takes the space left above the bottom panel.
            Controls.Add(label);
            Controls.Add(buttons);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            Size = new System.Drawing.Size(360, 140);
        }
    }
}

using System.Windows.Forms;

namespace Wrapper
{
    /// <summary>
    /// Progress of a save to the device in the offline-connected mode: messages and a progress bar.
    /// </summary>
    public class DbSaveForm : Form
    {
        public ListBox listBox1;
        public ProgressBar progressBar;

        public DbSaveForm()
        {
            listBox1 = new ListBox();
            listBox1.Dock = DockStyle.Fill;
            progressBar = new ProgressBar();
            progressBar.Dock = DockStyle.Bottom;
            progressBar.Visible = false;
            // The Fill list is added first so the bottom-docked progress bar claims its strip
            // before the list fills the rest.
            Controls.Add(listBox1);
            Controls.Add(progressBar);
            Text = CommonUtils.National.GetText("WRAPPER_SAVE_TITLE");
            StartPosition = FormStartPosition.CenterParent;
            Size = new System.Drawing.Size(400, 300);
        }

        /// <summary>
        /// Resets the bar to 0 before showing it. maximum must not be negative.
        /// </summary>
        public void ShowProgress(int maximum)
        {
            progressBar.Maximum = maximum;
            progressBar.Value = 0;
            progressBar.Visible = true;
        }
    }
}

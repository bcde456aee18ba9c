/*
 * Forwards Maximum, Value and Visible to one WinForms progress bar, so that a library can drive it
 * through this type.
 */
using System.Windows.Forms;

namespace CommonUtils.Misc
{
    /// <summary>
    /// A progress bar of the application that a library drives.
    /// </summary>
    public class ProgressBarProxy
    {
        private ProgressBar m_ProgressBar;

        public ProgressBarProxy(ProgressBar progressBar)
        {
            m_ProgressBar = progressBar;
        }

        public int Maximum
        {
            get { return m_ProgressBar.Maximum; }
            set { m_ProgressBar.Maximum = value; }
        }

        public int Value
        {
            get { return m_ProgressBar.Value; }
            // The progress bar rejects a value outside Minimum..Maximum, so Maximum should be
            // raised before Value.
            set { m_ProgressBar.Value = value; }
        }

        public bool Visible
        {
            get { return m_ProgressBar.Visible; }
            set { m_ProgressBar.Visible = value; }
        }
    }
}

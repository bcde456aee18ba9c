/*
 * Wraps one WinForms control and forwards focus, visibility and enabling to it.
 */
using System.Windows.Forms;

namespace CommonUtils.Proxies
{
    /// <summary>
    /// A control of the application as the libraries see it.
    /// </summary>
    public class CommonControl
    {
        private Control m_Control;

        public CommonControl(Control control)
        {
            m_Control = control;
        }

        public bool CanFocus
        {
            get { return m_Control.CanFocus; }
        }

        public bool Visible
        {
            get { return m_Control.Visible; }
        }

        /// <summary>
        /// Write-only: callers cannot read the enabled state back through this wrapper.
        /// </summary>
        public bool Enabled
        {
            set { m_Control.Enabled = value; }
        }

        public void Focus()
        {
            m_Control.Focus();
        }
    }
}

/*
 * Status window of a connection attempt, driven through IConnecting. LogInfo feeds log lines, the
 * caption and a status line. ShowProgress and UpdateProgress move a progress bar. The buttons hand
 * Try again and Cancel to WrapperMain. The window is shown modeless and hidden rather than closed,
 * so the same instance can be shown again.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using CommonUtils;

namespace Wrapper
{
    /// <summary>
    /// Modeless status window of a connection: log, link, bytes read, time remaining; Try again and Cancel.
    /// </summary>
    public class Connecting : Form, IConnecting
    {
        private ListBox m_Log = new ListBox();
        private Label m_Status = new Label();
        private ProgressBar m_ProgressBar = new ProgressBar();
        private Button m_TryAgain = new Button();
        private Button m_Cancel = new Button();
        /// <summary>
        /// The last reported parts of the status line; each one stays until it is reported again,
        /// and m_Error stays until ResetError.
        /// </summary>
        private string m_ConType, m_PeerVersion, m_BytesRead, m_TimeRemain, m_Error;

        public Connecting()
        {
            Text = National.GetText("WRAPPER_CONNECTING");
            ClientSize = new Size(420, 260);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ShowInTaskbar = false;
            m_Log.SetBounds(8, 8, 404, 150);
            m_Status.SetBounds(8, 164, 404, 36);
            m_ProgressBar.SetBounds(8, 202, 404, 16);
            m_ProgressBar.Visible = false;
            m_TryAgain.SetBounds(228, 226, 88, 26);
            m_TryAgain.Text = National.GetText("WRAPPER_TRY_AGAIN");
            m_TryAgain.Click += (s, e) => WrapperMain.TryAgain();
            m_Cancel.SetBounds(324, 226, 88, 26);
            m_Cancel.Text = National.GetText("COMMON_CANCEL");
            m_Cancel.Click += (s, e) => { CancelDialog(); WrapperMain.CancelConnection(); };
            Controls.AddRange(new Control[] { m_Log, m_Status, m_ProgressBar, m_TryAgain, m_Cancel });
            // Closing by the user becomes Cancel, which hides the form and cancels the connection,
            // so the form object stays usable.
            FormClosing += (s, e) => { if (e.CloseReason == CloseReason.UserClosing) { e.Cancel = true; m_Cancel.PerformClick(); } };
        }

        public void StartDialog(IWin32Window win)
        {
            // Does nothing while the window is already shown; a given owner keeps the window above
            // it.
            if (Visible) return;
            if (win == null) Show(); else Show(win);
        }

        public void CancelDialog()
        {
            Hide();
        }

        public void ShowProgress(int maximum)
        {
            // A maximum of 0 or less hides the bar, and the maximum is then set to 0.
            m_ProgressBar.Visible = maximum > 0;
            m_ProgressBar.Maximum = Math.Max(maximum, 0);
            m_ProgressBar.Value = 0;
        }

        public void UpdateProgress(int value)
        {
            // A value above the maximum is ignored; for example, 120 with a maximum of 100 leaves
            // the bar as it was.
            if (value <= m_ProgressBar.Maximum) m_ProgressBar.Value = value;
        }

        public void LogInfo(EInfoType type, string str, bool is_loc)
        {
            // is_loc marks str as a National key to translate.
            string text = is_loc ? National.GetText(str) : str;
            switch (type)
            {
                // Init clears the log but keeps the parts of the status line.
                case EInfoType.Init: m_Log.Items.Clear(); break;
                case EInfoType.Info: m_Log.Items.Add(text); break;
                // A null error clears the error part without adding a log line.
                case EInfoType.Error: m_Error = text; if (text != null) m_Log.Items.Add(text); break;
                case EInfoType.Disconnected: m_Log.Items.Add(National.GetText("WRAPPER_DISCONNECTED")); break;
                case EInfoType.Status: Text = text; break;
                case EInfoType.ConType: m_ConType = text; break;
                case EInfoType.PeerVersion: m_PeerVersion = text; break;
                case EInfoType.BytesRead: m_BytesRead = text; break;
                case EInfoType.TimeRemain: m_TimeRemain = text; break;
            }
            // Scrolls so the newest line is visible.
            if (m_Log.Items.Count > 0) m_Log.TopIndex = m_Log.Items.Count - 1;
            // Null parts join as empty; for example, with only an error E set, four gaps of three
            // spaces come before E.
            m_Status.Text = string.Join("   ", new string[] { m_ConType, m_PeerVersion, m_BytesRead, m_TimeRemain, m_Error });
        }

        public void TryAgainEnabled(bool enabled)
        {
            m_TryAgain.Enabled = enabled;
        }

        public void ResetError()
        {
            m_Error = null;
        }
    }
}

/*
 * A small fixed-size dialog implementing IProgress: callers set its message, progress bar and
 * optional button, then show it as modal or modeless. Texts set through SetTextLoc keep their
 * translation keys, so SetTexts can translate them again later. The button always reports Cancel
 * through Result, which also hides the window.
 */
using System.Drawing;
using System.Windows.Forms;
using CommonUtils;
using CommonUtils.Proxies;

namespace Wrapper
{
    /// <summary>
    /// Progress window of a long operation: text, progress bar and an optional button (Cancel).
    /// </summary>
    public class Progress : Form, IProgress
    {
        private Label m_Text = new Label();
        private ProgressBar m_ProgressBar = new ProgressBar();
        private Button m_Button = new Button();
        private string m_TextKey, m_ButtonKey;

        public Progress()
        {
            ClientSize = new Size(360, 100);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            // Manual placement means the position comes only from SetLocation, not from the owner
            // or the screen.
            StartPosition = FormStartPosition.Manual;
            ShowInTaskbar = false;
            Text = National.GetText("COMMON_APP_NAME");
            m_Text.SetBounds(8, 8, 344, 32);
            m_ProgressBar.SetBounds(8, 44, 344, 16);
            m_Button.SetBounds(264, 66, 88, 26);
            m_Button.Click += (s, e) => Result = DialogResult.Cancel;
            Controls.AddRange(new Control[] { m_Text, m_ProgressBar, m_Button });
        }

        public DialogResult Result
        {
            get { return DialogResult; }
            // Setting DialogResult ends a modal ShowDialog; Hide also closes the window when it
            // was opened modeless with Show.
            set { DialogResult = value; Hide(); }
        }

        public void SetText(string text, string text_butt, bool progress)
        {
            // Keys are cleared so that a later SetTexts does not overwrite this literal text.
            m_TextKey = null;
            m_ButtonKey = null;
            m_Text.Text = text;
            m_Button.Visible = text_butt != null;
            m_Button.Text = text_butt;
            m_ProgressBar.Visible = progress;
        }

        public void SetTextLoc(string text, string text_butt, bool progress)
        {
            SetText(National.GetText(text), text_butt == null ? null : National.GetText(text_butt), progress);
            // The keys are stored after SetText, which clears them; doing it the other way round
            // would lose them.
            m_TextKey = text;
            m_ButtonKey = text_butt;
        }

        public void SetTexts()
        {
            Text = National.GetText("COMMON_APP_NAME");
            if (m_TextKey != null) m_Text.Text = National.GetText(m_TextKey);
            if (m_ButtonKey != null) m_Button.Text = National.GetText(m_ButtonKey);
        }

        public void SetProgress(bool visible) { m_ProgressBar.Visible = visible; }
        public void SetProgressBarValue(int value) { m_ProgressBar.Value = value; }
        public void SetProgressBarMaximum(int value) { m_ProgressBar.Maximum = value; }
        public void SetBusyIndicatorVisible(bool value) { m_ProgressBar.Style = value ? ProgressBarStyle.Marquee : ProgressBarStyle.Blocks; }
        public int GetProgressBarMaximum() { return m_ProgressBar.Maximum; }
        public int GetProgressBarValue() { return m_ProgressBar.Value; }
        /// <summary>
        /// Stops at Maximum, so the ProgressBar never gets a value out of its range.
        /// </summary>
        public void IncProgressBarValue() { if (m_ProgressBar.Value < m_ProgressBar.Maximum) m_ProgressBar.Value++; }
        /// <summary>
        /// The button shows only if it has a text, so it stays hidden after SetText was given a
        /// null button text.
        /// </summary>
        public void SetCancelButtonVisibility(bool value) { m_Button.Visible = value && m_Button.Text != null; }
        public void SetLocation(int x, int y) { Location = new Point(x, y); }

        public void Show(CommonForm form)
        {
            if (form == null) Show(); else Show((IWin32Window)form);
        }

        public DialogResult ShowDialog(CommonForm form)
        {
            return form == null ? ShowDialog() : ShowDialog((IWin32Window)form);
        }
    }
}

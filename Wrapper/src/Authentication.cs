/*
 * A dialog built in code that asks for a user name, a password and whether to remember the
 * password. OK and Cancel set the dialog result, and the caller reads User, Password and
 * RememberPassword after it closes. Every caption comes from National, so a missing key shows the
 * key itself.
 */
using System.Drawing;
using System.Windows.Forms;
using CommonUtils;

namespace Wrapper
{
    /// <summary>
    /// Asks for the user name and password the device requires.
    /// </summary>
    public class Authentication : Form
    {
        private TextBox m_User = new TextBox();
        private TextBox m_Password = new TextBox();
        private CheckBox m_Remember = new CheckBox();

        public Authentication()
        {
            // Texts are read once, at construction, so a later language switch does not change a
            // dialog that is already open.
            Text = National.GetText("WRAPPER_AUTH_NEEDED");
            ClientSize = new Size(300, 130);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
            Label user = new Label();
            user.Text = National.GetText("WRAPPER_AUTH_USER");
            user.SetBounds(8, 10, 90, 20);
            m_User.SetBounds(100, 8, 192, 20);
            Label password = new Label();
            password.Text = National.GetText("WRAPPER_AUTH_PASSWORD");
            password.SetBounds(8, 36, 90, 20);
            m_Password.SetBounds(100, 34, 192, 20);
            m_Password.UseSystemPasswordChar = true;
            m_Remember.Text = National.GetText("WRAPPER_AUTH_REMEMBER");
            m_Remember.SetBounds(100, 60, 192, 20);
            Button ok = new Button();
            ok.Text = National.GetText("COMMON_OK");
            ok.DialogResult = DialogResult.OK;
            ok.SetBounds(116, 96, 84, 26);
            Button cancel = new Button();
            cancel.Text = National.GetText("COMMON_CANCEL");
            cancel.DialogResult = DialogResult.Cancel;
            cancel.SetBounds(208, 96, 84, 26);
            // Enter clicks OK and Escape clicks Cancel. When the dialog is shown with ShowDialog,
            // each button closes it with its DialogResult.
            AcceptButton = ok;
            CancelButton = cancel;
            Controls.AddRange(new Control[] { user, m_User, password, m_Password, m_Remember, ok, cancel });
        }

        /// <summary>
        /// These properties read the boxes directly, so the caller reads them after the dialog has
        /// returned.
        /// </summary>
        public string User { get { return m_User.Text; } }
        public string Password { get { return m_Password.Text; } }
        public bool RememberPassword { get { return m_Remember.Checked; } }
    }
}

using System.Windows.Forms;
using CommonUtils;

namespace Wrapper
{
    /// <summary>
    /// Asks for a name (textBox1); shown again with a notice when the name given is already used.
    /// </summary>
    public class DbStdName : Form
    {
        public TextBox textBox1;
        Label m_Notice;

        public DbStdName()
        {
            textBox1 = new TextBox();
            textBox1.Dock = DockStyle.Top;
            m_Notice = new Label();
            m_Notice.Dock = DockStyle.Top;
            m_Notice.Text = National.GetText("WRAPPER_NAME_EXISTS");
            Button ok = new Button();
            ok.Text = "OK";
            ok.DialogResult = DialogResult.OK;
            ok.Dock = DockStyle.Bottom;
            Controls.Add(textBox1);
            Controls.Add(m_Notice);
            Controls.Add(ok);
            AcceptButton = ok;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            Size = new System.Drawing.Size(300, 130);
        }

        /// <summary>
        /// change shows or hides the already-used notice, and name pre-fills the box. Returns the
        /// modal result; OK comes from the button or from Enter, since the button is also
        /// AcceptButton.
        /// </summary>
        public DialogResult ShowDialog(bool change, string name)
        {
            m_Notice.Visible = change;
            textBox1.Text = name;
            return ShowDialog();
        }
    }
}

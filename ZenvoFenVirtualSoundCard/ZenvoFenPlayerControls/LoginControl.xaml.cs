using System.Windows.Controls;

namespace ZenvoFenPlayerControls
{
    /// <summary>
    /// Login form: server, port, user, password, auto-login and the login button
    /// </summary>
    public partial class LoginControl : UserControl
    {
        public LoginControl()
        {
            // Loads the XAML markup; named elements stay null until this has run.
            InitializeComponent();
        }
    }
}

/*
 * A login window whose normal close only hides it. Its own Close sets m_canClose so the close
 * really happens. Localize sets the control texts and builds the title from the Prefix and
 * AplicationName settings plus the localized LOGIN_TITLE text.
 */
using System.Windows;
using System.Runtime.CompilerServices;
using System.ComponentModel;
using System.Windows.Interop;
using CommonUtils;
using ZenvoFenPlayerControls;

namespace ZenvoFen.VirtualSoundCard.Login
{
    public partial class LoginWindow : Window
    {
        public bool m_canClose = false;

        public LoginWindow()
        {
            InitializeComponent();
        }

        public void Localize()
        {
            WpfNational.SetTexts(this);
            this.Title = Properties.Settings.Default.Prefix + ' ' + Properties.Settings.Default.AplicationName + " - " + National.GetText("LOGIN_TITLE");
        }

        public LoginControl LoginControl 
        {
            get { return loginControl; }
        }
        
        /// <summary>
        /// Unless m_canClose is set, the close is cancelled and the window is only hidden, so the
        /// same instance can be shown again.
        /// </summary>
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (m_canClose) return;

            e.Cancel = true;
            this.Visibility = System.Windows.Visibility.Hidden;
        }

        /// <summary>
        /// This hides Window.Close rather than overriding it, so a call made through a plain Window
        /// reference still only hides the window.
        /// </summary>
        public new void Close()
        {
            m_canClose = true;
            base.Close();
        }
    }
}

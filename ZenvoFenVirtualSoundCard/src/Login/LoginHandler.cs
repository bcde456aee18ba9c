/*
 * Connects the login form to the Wrapper's login. LoginData holds the form's server, port, user
 * and auto-login and calls OnPropertyChanged on every set. LoginHandler implements ILogin: Init
 * fills LoginData from the stored device connection, and Login writes the form back into that
 * connection, saves settings and calls WrapperMain.Login. The Wrapper's callbacks are mapped onto
 * the three-value LoginState, and the form's controls are enabled only while that state is
 * UNCONNECTED. LoginPerformed fires once for each login started here, when the Wrapper then calls
 * Logged.
 */
using System;
using System.Windows.Controls;
using CommonUtils;
using Wrapper;

namespace ZenvoFen.VirtualSoundCard
{
    /// <summary>
    /// Login states the program shows (the Wrapper's states mapped by LoginHandler)
    /// </summary>
    public enum LoginState { UNCONNECTED, CONNECTING, ONLINE_LOGGED }
}

namespace ZenvoFen.VirtualSoundCard.Login
{
    /// <summary>
    /// Server, port, user and auto-login shown by the login control
    /// </summary>
    public class LoginData : ANotifyPropertyChanged
    {
        private string m_server = string.Empty;
        private string m_port = string.Empty;
        private string m_login = string.Empty;
        private bool m_autoLogin;

        public string Server
        {
            get { return m_server; }
            set { m_server = value; OnPropertyChanged("Server"); }
        }

        public string Port
        {
            get { return m_port; }
            set { m_port = value; OnPropertyChanged("Port"); }
        }

        public string Login
        {
            get { return m_login; }
            set { m_login = value; OnPropertyChanged("Login"); }
        }

        public bool AutoLogin
        {
            get { return m_autoLogin; }
            set { m_autoLogin = value; OnPropertyChanged("AutoLogin"); }
        }
    }

    /// <summary>
    /// Logs the Wrapper in with the login control's data (kept as the Wrapper's device connection)
    /// and reports the login states
    /// </summary>
    public class LoginHandler : ILogin
    {
        public delegate void LoginInfoEventChangedDel(LoginState state);
        public event LoginInfoEventChangedDel LoginInfoEventChanged;
        public event EventHandler LoginPerformed;

        /// <summary>
        /// Name of both the device entry and its first connection in the Wrapper's device list;
        /// FindDevice matches on it.
        /// </summary>
        private const string DeviceName = "ZenvoFenVirtualSoundCard";

        private AppStorage m_appStorage;
        private Action<bool> m_enableControls;
        private DevicePref m_device;
        private DeviceConnection m_connection;
        /// <summary>
        /// Set by Login and cleared by Logged, so a Logged call with no preceding Login here raises
        /// nothing.
        /// </summary>
        private bool m_loginRequested;

        public LoginData Data { get; private set; }

        public LoginHandler(AppStorage appStorage, Button loginButton, PasswordBox password,
            TextBox server, TextBox login, TextBox port, CheckBox autoLog)
            : this(appStorage)
        {
            // The password is read from the PasswordBox when the button is clicked; it does not
            // pass through LoginData.
            loginButton.Click += delegate { Login(password.Password); };
            // All form controls share one enabled state, which OnStateChanged sets.
            m_enableControls = delegate(bool enabled)
            {
                loginButton.IsEnabled = password.IsEnabled = server.IsEnabled = login.IsEnabled = port.IsEnabled = autoLog.IsEnabled = enabled;
            };
        }

        /// <summary>
        /// A handler without the login control (its overload-free name keeps the WPF types out of reach)
        /// </summary>
        internal static LoginHandler CreateWithoutControls(AppStorage appStorage)
        {
            return new LoginHandler(appStorage);
        }

        private LoginHandler(AppStorage appStorage)
        {
            m_appStorage = appStorage;
            Data = new LoginData();
            // Starts true; no other code here changes it.
            ChosenIsOnline = true;
        }

        /// <summary>
        /// Stores the data in the device connection and starts the Wrapper's login
        /// </summary>
        internal void Login(string password)
        {
            FindDevice();
            int port;
            // A port text that doesn't parse, such as "" or "80a", leaves the stored port as it
            // was instead of stopping the login.
            if (int.TryParse(Data.Port, out port))
                m_connection.m_Port = port;
            m_connection.m_Address = Data.Server;
            m_connection.m_Username = Data.Login;
            // Goes through DeviceStorage.EncryptString before being stored; SaveSettings below
            // then persists the whole connection before the login starts.
            m_connection.m_Password = DeviceStorage.EncryptString(password);
            m_connection.m_UsePassw = true;
            // Checked maps to DbMode.Online and unchecked to DbMode.Login; Init reads it back by
            // treating any mode other than Login as checked.
            m_connection.m_AutoLogin = Data.AutoLogin ? DbMode.Online : DbMode.Login;
            DeviceStorage.SaveSettings();

            ChosenDevice = m_device;
            ChosenDeviceConnection = m_connection;
            m_loginRequested = true;
            // The form is disabled before WrapperMain.Login runs, and only a callback that reports
            // UNCONNECTED enables it again.
            OnStateChanged(LoginState.CONNECTING);
            WrapperMain.Login();
        }

        /// <summary>
        /// The device of this program in the Wrapper's device list (created when missing)
        /// </summary>
        private void FindDevice()
        {
            // Matches by name only; List.Find returns the first device with that name.
            m_device = DeviceStorage.m_MainDeviceGroup.m_Devices.Find(d => d.m_Name == DeviceName);
            if (m_device == null)
            {
                m_device = new DevicePref();
                m_device.m_Name = DeviceName;
                // A new device gets exactly one connection, which becomes m_connection below.
                m_device.m_Connections.Add(new DeviceConnection());
                m_device.m_Connections[0].m_Name = DeviceName;
                DeviceStorage.m_MainDeviceGroup.m_Devices.Add(m_device);
            }
            m_device.m_Storage = m_appStorage.GetDataPath();
            m_connection = m_device.m_Connections[0];
        }

        private void OnStateChanged(LoginState state)
        {
            if (m_enableControls != null)
                m_enableControls(state == LoginState.UNCONNECTED);
            if (LoginInfoEventChanged != null)
                LoginInfoEventChanged(state);
        }

        #region ILogin

        public void AuthenticationFailed()
        {
            OnStateChanged(LoginState.UNCONNECTED);
        }

        public void OnDevicesImported()
        {
            Init();
        }

        /// <summary>
        /// Login mode: the data of the stored connection
        /// </summary>
        public void Init()
        {
            FindDevice();
            Data.Server = m_connection.m_Address;
            Data.Port = m_connection.m_Port.ToString();
            Data.Login = m_connection.m_Username;
            Data.AutoLogin = m_connection.m_AutoLogin != DbMode.Login;
        }

        /// <summary>
        /// The Wrapper left the login mode; a login asked for by Login() is performed
        /// </summary>
        public void Logged()
        {
            if (!m_loginRequested) return;
            m_loginRequested = false;
            if (LoginPerformed != null)
                LoginPerformed(this, EventArgs.Empty);
        }

        public void Exit()
        {
            DeviceStorage.SaveSettings();
        }

        public void LoginInfoEvent(Wrapper.LoginState state, object value)
        {
            // Wrapper states not listed below leave the shown state unchanged.
            switch (state)
            {
                case Wrapper.LoginState.Logged:
                    OnStateChanged(LoginState.ONLINE_LOGGED);
                    break;
                case Wrapper.LoginState.Logouted:
                // A logout and a failed attempt both map to UNCONNECTED, which enables the form
                // again.
                case Wrapper.LoginState.UnsuccesfullTryToLog:
                    OnStateChanged(LoginState.UNCONNECTED);
                    break;
            }
        }

        /// <summary>
        /// These are part of ILogin; Login sets the first two to this program's device and its
        /// first connection.
        /// </summary>
        public DevicePref ChosenDevice { get; set; }
        public DeviceConnection ChosenDeviceConnection { get; set; }
        public bool ChosenIsOnline { get; set; }
        public bool RememberPasswordFromAuth { get; set; }

        #endregion
    }
}

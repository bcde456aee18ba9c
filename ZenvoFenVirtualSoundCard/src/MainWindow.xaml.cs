/*
 * Main window behind the tray icon that wires the application together. The constructor binds the
 * view model, then sets up preferences and ApiMain, the wrapper and database hooks, languages and
 * login, in that order, since the language step reads the loaded preferences. Login state changes
 * update IsLogged and pick a balloon message from the previous and new state. Database mode
 * changes either prepare the API cache or clear destinations. Tray menu items open settings, login
 * or the database viewer, deactivate sessions, or save preferences and close.
 */
using System;
using Wrapper;
using System.Windows;
using CommonUtils;
using System.Windows.Threading;
using Microsoft.Win32;
using System.Windows.Shell;
using System.Security.Cryptography;
using System.Xml.Serialization;
using ZenvoFen.VirtualSoundCard.Xml;
using System.Windows.Controls;
using CommonAppAPI.WPF;
using ZenvoFenUtils.Storage;
using System.Windows.Media.Animation;
using ZenvoFen.VirtualSoundCard.Settings;
using ZenvoFen.VirtualSoundCard.Login;
using ZenvoFen.VirtualSoundCard.User;
using H.NotifyIcon;
using ZenvoFen.VirtualSoundCard.Destinations;
using ZenvoFen.VirtualSoundCard.Properties;
using Wrapper.TracePrint;
using CommonAppAPI;
using ZenvoFenUtils;
using ZenvoFen.VirtualSoundCard.Tables;

namespace ZenvoFen.VirtualSoundCard {
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : System.Windows.Window {

        #region members
        private const string DbCacheDirectory = "DatabaseCache";
        private const string LanguagesConfigurationFile = "ZenvoFenVirtualSoundCardLangs.xml";

        /// <summary>
        /// Public and static, so these three can be read without a MainWindow instance; the
        /// preference handler exists from the start but loads nothing until InitializeMembers calls
        /// Init and then InitUserPref.
        /// </summary>
        public static UserPrefHandler m_userPrefHandler = new UserPrefHandler();
        private SettingsWindow m_settingsWindow;
        public static LoginHandler m_loginHandler2;
        public static ApiMain m_apiMain;
        DbWpfViewer m_dbWpfViewer;
        /// <summary>
        /// Starts at the enum's default value and is compared with each incoming state to detect
        /// transitions.
        /// </summary>
        LoginState m_previousLoginState;

        /// <summary>
        /// Set as DataContext; the same Destinations collection is handed to ApiMain and is emptied
        /// when the database goes offline.
        /// </summary>
        ZenvoFenVirtualSoundCardData m_data = new ZenvoFenVirtualSoundCardData();
        /// <summary>
        /// A single instance, reused each time the tray login item opens it.
        /// </summary>
        LoginWindow m_loginWindow = new LoginWindow();

        AppMainWindow m_AppMainWindow = new AppMainWindow();

        #endregion
        #region construction + destruction

        /// <summary>
        /// initialize main window
        /// </summary>
        public MainWindow() {
            InitializeComponent();
            DataContext = m_data;

            BalloonNotificator.Instance.Initialize(TrayIcon);

            // InitializeMembers must run before InitializeLanguages, which reads ActUser.
            InitializeMembers();
            InitWrapper();                           
            ZenvoFenUtils.Main.Init();
            InitializeLanguages();
            InitializeLogin();
        }
        #endregion
        #region login

        /// <summary>
        /// Only two transitions produce a balloon, and both end in UNCONNECTED.
        /// </summary>
        void m_loginHandler2_LoginInfoEventChanged(LoginState state)
        {
            m_data.IsLogged = (state == LoginState.ONLINE_LOGGED);

            #region balloon message
            // A drop from CONNECTING straight to UNCONNECTED is shown as an error, with four
            // localized hint lines joined by new lines.
            if (m_previousLoginState == LoginState.CONNECTING && state == LoginState.UNCONNECTED)
            {
                string s = Environment.NewLine + National.GetText("BALLOON_ERROR_03") + Environment.NewLine +
                    National.GetText("BALLOON_ERROR_04") + Environment.NewLine +
                    National.GetText("BALLOON_ERROR_05") + Environment.NewLine +
                    National.GetText("BALLOON_ERROR_06");
                BalloonNotificator.Instance.ShowError(National.GetText("BALLOON_ERROR_02"), s);
            }

            // From ONLINE_LOGGED the message is chosen in order: no freeride access first, then
            // connected from another PC, otherwise a plain logout; if both flags are true, only
            // the freeride message appears.
            if (m_previousLoginState == LoginState.ONLINE_LOGGED && state == LoginState.UNCONNECTED)
            {
                if (m_apiMain.UserHasNoFreeride == true)
                {
                    // The freeride text gets the login name and the Prefix setting as format
                    // arguments 0 and 1.
                    BalloonNotificator.Instance.ShowInfo(National.GetText("BALLOON_INFO_01"), string.Format(National.GetText("BALLOON_INFO_FREERIDE_NO_ACCESS"), m_loginHandler2.Data.Login, ZenvoFen.VirtualSoundCard.Properties.Settings.Default.Prefix));
                }
                else if (m_apiMain.ConnectedFromOtherPC == true)
                {
                    BalloonNotificator.Instance.ShowInfo(National.GetText("BALLOON_INFO_01"), National.GetText("BALLOON_INFO_FREERIDE_OTHER_PC"));
                }
                else
                {
                    BalloonNotificator.Instance.ShowInfo(National.GetText("BALLOON_INFO_01"), National.GetText("BALLOON_INFO_LOGOUT"));
                }
            }
            #endregion
            // Stored only after the checks, so the next call compares against this one; CONNECTING
            // followed by UNCONNECTED shows the error balloon exactly once.
            m_previousLoginState = state;
        }
        
        /// <summary>
        /// Builds the login handler over the login window's controls, subscribes to its state and
        /// completion events, binds its Data to the form and registers it with WrapperMain.
        /// </summary>
        private void InitializeLogin()
        {
            m_loginWindow.loginControl.Login_button.Click += Login_button_Click;
            m_loginHandler2 = new LoginHandler(
                ZenvoFenProgram.AppStorage,
                m_loginWindow.loginControl.Login_button,
                m_loginWindow.loginControl.TextBox_Password,
                m_loginWindow.loginControl.TextBox_Server,
                m_loginWindow.loginControl.TextBox_Login,
                m_loginWindow.loginControl.TextBox_Port,
                m_loginWindow.loginControl.CheckBox_AutoLog);
            m_loginHandler2.LoginInfoEventChanged += new LoginHandler.LoginInfoEventChangedDel(m_loginHandler2_LoginInfoEventChanged);
            m_loginHandler2.LoginPerformed += new EventHandler(m_loginHandler2_LoginPerformed);
            m_loginWindow.loginControl.DataContext = m_loginHandler2.Data;
            WrapperMain.ILogin = m_loginHandler2;

        }

        /// <summary>
        /// Setting DialogResult on a window opened with ShowDialog closes it and makes ShowDialog
        /// return true, which ends the modal login started in miLogin_Click.
        /// </summary>
        private void m_loginHandler2_LoginPerformed(object sender, EventArgs e)
        {
            m_loginWindow.DialogResult = true;
        }

        /// <summary>
        /// The balloon appears on every click, whatever the outcome of the attempt.
        /// </summary>
        void Login_button_Click(object sender, RoutedEventArgs e)
        {
            BalloonNotificator.Instance.ShowInfo(National.GetText("BALLOON_INFO_01"), National.GetText("BALLOON_INFO_LOGIN_TRY"));
        }
        #endregion
        #region language

        /// <summary>
        /// Only on the first run does a found post-installation language replace LastLanguage; the
        /// handler is attached before SwitchLanguage so it is in place for the initial switch as
        /// well.
        /// </summary>
        private void InitializeLanguages()
        {
            string pil;
            if (m_userPrefHandler.ActUser.FirstRun && National.GetPostInstallationLanguage(ZenvoFenProgram.AppStorage, out pil))
            {
                m_userPrefHandler.ActUser.LastLanguage = pil;
            }
            National.OnLanguageChanged += new National.LanguageChanged(National_OnLanguageChanged);
            National.SwitchLanguage(m_userPrefHandler.ActUser.LastLanguage);
        }

        /// <summary>
        /// Re-applies localized texts to the tray context menu; lang_id is not used.
        /// </summary>
        void National_OnLanguageChanged(string lang_id)
        {
            WpfNational.SetTexts(TrayIcon.ContextMenu);
        }
        #endregion
        #region initialization

        /// <summary>
        /// Init must precede InitUserPref, because it stores the AppStorage that supplies the load
        /// path and creates the config directory; CanSeeDatabase is copied into the view model only
        /// here.
        /// </summary>
        private void InitializeMembers()
        {
            m_apiMain = ApiMain.Instance;
            ApiMain.Instance.DestsData = m_data.Destinations;
            m_userPrefHandler.Init(ZenvoFenProgram.AppStorage);
            m_userPrefHandler.InitUserPref();
            m_data.CanSeeDatabase = m_userPrefHandler.ActUser.CanSeeDatabase;
        }

        private void InitWrapper()
        {
            m_dbWpfViewer = new DbWpfViewer();

            AppConsts.DbCacheDir = DbCacheDirectory;
            DbMain.OnDataSetCreated += new DbMain.DataSetCreatedHandler(DbMain_OnDataSetCreated);
            WrapperMain.ConnectionAutoCancel = true;
            WrapperMain.ShowAuthenticationDialog = false;
            WrapperMain.ShowAuthenticationErrorDialog = false;
            WrapperMain.DbViewer = m_dbWpfViewer.DbViewer;
            WrapperMain.m_ActOnline = true;
            WrapperMain.SetActivateProgress(false);


            // Each mask is formatted with ApplicationName as its only argument, which yields the
            // help, index, ini and language file names.
            m_AppMainWindow.HelpFileName = String.Format(AppStorage.HelpFileMask, ZenvoFenProgram.ApplicationName);
            m_AppMainWindow.HixFileName = String.Format(AppStorage.HixFileMask, ZenvoFenProgram.ApplicationName);
            m_AppMainWindow.IniFileName = String.Format(AppStorage.IniFileMask, ZenvoFenProgram.ApplicationName);
            m_AppMainWindow.LangFileName = String.Format(AppStorage.LangsFileMask, ZenvoFenProgram.ApplicationName);

            m_AppMainWindow.ModeChanged += new AppMainWindow.ModeChangedDel(m_AppMainWindow_ModeChanged);
            m_AppMainWindow.WrapperComponents = WrapperComponent.WRP_DB_CLIENT
                | WrapperComponent.WRP_DB_APPMODEPROXY
                | WrapperComponent.WRP_DB_LOCAL_DATABASE
                | WrapperComponent.WRP_TRACKER
                | WrapperComponent.WRP_DEBUG_OUTPUT
                | WrapperComponent.WRP_AUTHORIZATION;
            m_AppMainWindow.ShowAuthenticationDialog = false;

            WrapperMain.DebugOutput = new DebugOutput();

            String name = System.AppDomain.CurrentDomain.FriendlyName;
            // FriendlyName is cut at its last dot, so "App.exe" becomes "App", the extension-free
            // form GetProcessesByName takes.
            var processes = System.Diagnostics.Process.GetProcessesByName(name.Substring(0, name.LastIndexOf('.')));
            // The first matching process handle is passed as a decimal string followed by
            // ",CONSOLE".
            m_AppMainWindow.Init(ZenvoFenProgram.AppStorage, null, this, null, processes[0].Handle.ToInt32().ToString() + ",CONSOLE");
        }

        /// <summary>
        /// callback for appmainwindow debugoutput toolbarbutton
        /// </summary>
        void m_AppMainWindow_ShowDebugOutput()
        {
            XmlExecutorDebugOutput.Show(null, AppMainWindow.DebugOutput);

        }

        /// <summary>
        /// callback for database mode change by appmainwindow
        /// </summary>
        void m_AppMainWindow_ModeChanged(DbMode mode)
        {
            // Online prepares the API cache and Offline empties the destinations; any other mode
            // changes nothing.
            if (mode == DbMode.Online)
            {
                m_apiMain.PrepareCache();
                return;
            }

            if (mode == DbMode.Offline)
            {                
                Clear();
                return;
            }
        }
        
        /// <summary>
        /// init incoming database data set
        /// </summary>
        void DbMain_OnDataSetCreated(DbDataSet data_set, bool local_db, DbDataSetType type)
        {
            // Only local datasets are adjusted, and their table names carry the "loc_" prefix, so
            // for example Flags_ACTIVE is set to auto-update in loc_ELLELIX_SEST_SESSIONS; remote
            // datasets stay as created.
            if (local_db)
            {
                string prefix = "loc_";
                DbMain.SetAutoUpdateColumn(data_set, prefix + "ELLELIX_SEST_SESSIONS", "Flags_ACTIVE", true);
                DbMain.SetAutoUpdateColumn(data_set, prefix + "ELLELIX_SEST_SESSIONS_SOURCES", "Flags_MUTED", true);
                DbMain.SetAutoUpdateColumn(data_set, prefix + "ELLELIX_SEST_SESSIONS_SOURCES", "Flags_ACTIVE", true);
                DbMain.SetAutoUpdateColumn(data_set, prefix + "ELLELIX_SEST_SESSIONS_DESTS", "Flags_ACTIVE", true);
            }
        }

        #endregion

        private void Clear()
        {
            // ApiMain holds this same collection through DestsData, so both it and the bound UI
            // see the list emptied.
            m_data.Destinations.Clear();
        }

        #region settings_saved

        /// <summary>
        /// save gui configuration
        /// </summary>
        void SaveSettings()
        {
            // Clearing FirstRun before saving makes the next start skip the post-installation
            // language lookup.
            m_userPrefHandler.ActUser.FirstRun = false;
            m_userPrefHandler.SaveUserPref();
        }

        #endregion
        #region tray icon context menu clicked

        private void miClose_Click(object sender, RoutedEventArgs e)
        {
            // Sessions are deactivated and preferences saved before either window closes; the
            // login window is a separate instance and is closed on its own.
            m_apiMain.DeactivateSessions();
            SaveSettings();
            this.m_loginWindow.Close();
            this.Close();
        }

        private void miSettings_Click(object sender, RoutedEventArgs e)
        {
            // ShowDialog blocks until the dialog closes, and the field is then reset, so it is
            // non-null only while the dialog is open; a click arriving then activates the open
            // dialog instead of creating a second one.
            if (m_settingsWindow == null)
            {
                m_settingsWindow = new SettingsWindow();
                m_settingsWindow.Initialize();
                m_settingsWindow.ShowDialog();
                m_settingsWindow.Close();
                m_settingsWindow = null;
            }
            else
            {
                m_settingsWindow.Activate();
            }
        }

        private void miLogin_Click(object sender, RoutedEventArgs e)
        {
            // The window is localized before each modal showing; if it is already visible, it is
            // only brought forward.
            if (m_loginWindow.Visibility != Visibility.Visible)
            {
                m_loginWindow.Localize();
                m_loginWindow.ShowDialog();
            }
            else
                m_loginWindow.Activate();
        }

        private void miLogout_Click(object sender, RoutedEventArgs e)
        {
            // Logout only deactivates sessions through ApiMain; nothing here calls the login
            // handler.
            m_apiMain.DeactivateSessions();
        }

        private void miShowDatabase_Click(object sender, RoutedEventArgs e)
        {
            // Reuses the DbWpfViewer whose DbViewer was given to WrapperMain in InitWrapper, with
            // this window as owner.
            DbViewerWindow.Show(this, new DbViewerWindow(), m_dbWpfViewer);
        }

        #endregion
    }
}

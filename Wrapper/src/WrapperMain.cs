/*
 * Runs the application's connection lifecycle as one static hub. It starts and stops communication
 * with a chosen device connection, switches the DbMode, and keeps the status-bar items, the
 * connecting dialog and a progress window in step. Init must run once. It creates a 1 ms timer and
 * hooks Application.Idle to the same handler, and that handler drains WrapperExternal.Process and
 * dispatches each event to mode changes, authentication, database, trace and statistics handling.
 * User actions such as Login, Logout, Connect, Disconnect and TryAgain share static state with
 * that event loop, mainly m_ActDevice, m_ActCon, m_Mode and m_Components. Activate keeps a
 * reference count that disables the main form while work is pending and, after a delay, shows a
 * modal progress window.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Threading;
using System.Text.RegularExpressions;

using CommonUtils;
using CommonUtils.Proxies;
using Wrapper.TracePrint;

using Timer = System.Windows.Forms.Timer;

namespace Wrapper
{
    public static class WrapperMain
    {

        // ##################################################
        // Variables
        // ##################################################

        // --------------------------------------------------
        // External vars
        // --------------------------------------------------

        public static AppStorage m_AppStorage;
        /// <summary>
        /// Copy of the component flags given to Init. Login rebuilds m_Components from it every
        /// time, so removing Db for one connection does not carry over to the next login.
        /// </summary>
        private static WrapperComponent m_ComponentsAferInit = WrapperComponent.None;
        /// <summary>
        /// Current component flags. Every optional subsystem call below tests its bit first, for
        /// example (m_Components &amp; WrapperComponent.Db) != 0 before any DbMain work. Login may
        /// clear the Db bit for a connection that does not use a database.
        /// </summary>
        public static WrapperComponent m_Components = WrapperComponent.None;

        /// <summary>
        /// Set once stored credentials have been sent, or once any Authentication event has been
        /// handled. A second Authentication event is then reported as unsuccessful and goes to the
        /// dialog instead of resending the stored password. An Info event carrying DataLayerActive
        /// clears it.
        /// </summary>
        public static bool m_AutoAuthTried = false;


        /// <summary>
        /// Only shown in PbxInfoControl while the mode is OfflineTrace.
        /// </summary>
        public static string m_ActTraceFile;

        public static IProgress Progress
        {
            get { return m_Progress; }
            set { m_Progress = value; }
        }

        public static bool ShowAuthenticationDialog
        {
            get { return m_ShowAuthenticationDialog; }
            set { m_ShowAuthenticationDialog = value; }
        }

        public static bool ShowAuthenticationErrorDialog
        {
            get { return m_ShowAuthenticationErrorDialog; }
            set { m_ShowAuthenticationErrorDialog = value; }
        }

        public static bool ConnectionAutoCancel
        {
            get { return m_ConnectionAutoCancel; }
            set { m_ConnectionAutoCancel = value; }
        }

        public static CommonForm MainForm
        {
            get { return m_MainForm; }
            set { m_MainForm = value; }
        }

        public static bool DisableMainForm
        {
            get { return m_DisableMainForm; }
            set { m_DisableMainForm = value; }
        }

        public static ILogin ILogin
        {
            get { return m_ILogin; }
            set { m_ILogin = value; }
        }

        public static StatViewer StatViewer
        {
            get { return m_StatViewer; }
            set
            {
                m_StatViewer = value;
                // Before Init, the setter does not load settings; Init loads them for any viewer
                // assigned earlier. Either order therefore ends with settings loaded exactly once
                // after Init.
                if (m_StatViewer != null && Inited)
                    m_StatViewer.LoadSettings();
            }
        }

        public static DbViewer DbViewer
        {
            get { return m_DbViewer; }
            set
            {
                m_DbViewer = value;
                if (m_DbViewer != null && Inited)
                    m_DbViewer.LoadSettings();
            }
        }

        public static DebugOutput DebugOutput
        {
            get { return m_DebugOutput; }
            set { m_DebugOutput = value; }
        }

        public static DbMode Mode
        {
            get { return m_Mode; }
        }

        public static bool IsConnected
        {
            // Offline, OfflineTrace and Login all count as not connected; only a live link in
            // OfflineConnected or Online mode does.
            get { return m_Mode == DbMode.OfflineConnected || m_Mode == DbMode.Online; }
        }

        public static bool Inited
        {
            // Derived from the main timer, which Init creates right after its guard. Inited
            // therefore becomes true even if a later step of Init throws, and a second Init call
            // is refused.
            get { return m_MainTimer != null; }
        }

        public static string ActualUser
        {
            get { return m_ActUser; }
            set { m_ActUser = value; }
        }

        public static TraceMain TraceMain
        {
            get { return m_TraceMain; }
        }

        // --------------------------------------------------
        // Internal vars
        // --------------------------------------------------

        private static bool m_ShowAuthenticationDialog = true;
        private static bool m_ShowAuthenticationErrorDialog = true;

        /// <summary>
        /// True while the connecting dialog is open. ShowConnecting sets it, while ConnectionDone
        /// and CancelConnection clear it. While it is set, progress text, progress values and the
        /// byte counter are routed to that dialog.
        /// </summary>
        public static bool m_IsConnecting = false;
        /// <summary>
        /// One-shot flag set by the auto-cancel branches of the Disconnect and Info events. The
        /// ShowConnecting call at the end of the same event then returns without reopening the
        /// dialog just closed, and clears the flag.
        /// </summary>
        private static bool m_AutoCancelActive = false;
        private static bool m_ConnectionAutoCancel = false;
        private static CommonForm m_MainForm = null;
        private static bool m_DisableMainForm = true;
        public static ILogin m_ILogin = null;
        private static StatViewer m_StatViewer = null;
        private static DbViewer m_DbViewer = null;
        private static DebugOutput m_DebugOutput = null;
        /// <summary>
        /// Starts in Login; only SetMode writes it, so every mode change also updates labels, trace
        /// and login callbacks.
        /// </summary>
        private static DbMode m_Mode = DbMode.Login;

        public static ToolStripItem PbxInfoControl = null;
        public static ToolStripItem ModeInfoControl = null;
        public static ToolStripItem MemUsedInfoControl = null;
        public static ToolStripItem ViewsCountInfoControl = null;
        private static string m_ActUser;

        private static TraceMain m_TraceMain = null;

        public static string m_CdriPrefName = "WrapperCdri.xml";

        private static Timer m_MainTimer = null;
        /// <summary>
        /// Drives the reconnect countdown: it shows the remaining time and starts a new attempt
        /// once the time has run out.
        /// </summary>
        private static Timer m_TryAgainTimer = null;

        public static DevicePref m_ActDevice = null;
        public static DeviceConnection m_ActCon = null;
        /// <summary>
        /// Chosen by Login or by the auto-login scan; StartPbx uses it to decide whether to start
        /// communication right away.
        /// </summary>
        public static bool m_ActOnline = false;


        /// <summary>
        /// Set by every Authentication event and cleared by StopCommunication.
        /// </summary>
        public static bool m_AuthRequested = false;
        /// <summary>
        /// DateTime.Now.Ticks at the moment the reconnect countdown began; m_TryAgainTimer_Tick
        /// measures elapsed time from here.
        /// </summary>
        public static long m_TryAgainStart = 0;
        /// <summary>
        /// Gates TryAgain and is mirrored to the connecting dialog's retry control. It is turned
        /// off while an attempt runs and turned on after disconnects and failures.
        /// </summary>
        public static bool m_TryAgainEnabled = false;

        public static IConnecting m_Connecting;
        public static DbSaveForm m_DbSaveForm;
        public static Authentication m_Authentication = null;
        public static IProgress m_Progress;

        /// <summary>
        /// Defaults to an empty handler, so SetMode, RightsChanged and the Ready event can invoke
        /// it without a null check. Assigning null would make those calls throw.
        /// </summary>
        public static WrapperInfoEventDel InfoEventDelegate = new WrapperInfoEventDel(DefaultInfoEvent);

        /// <summary>
        /// Count of outstanding Activate(true) calls. Only the change from 0 to 1 and the return to
        /// 0 alter the UI.
        /// </summary>
        private static int m_ProcessReq = 0;
        private static int m_ViewsCount = 0;
        private static Timer m_ActivationTimer = null;
        private static Timer m_ProgressTimer = null;
        /// <summary>
        /// Control that had focus when the count first reached 1; the activation tick gives focus
        /// back to it once the count is 0 again.
        /// </summary>
        private static CommonControl m_FocusedControl = null;
        /// <summary>
        /// Set by InitProgress while the progress window is hidden, and passed to SetTextLoc when
        /// the delayed progress window opens, so that window is created with a progress bar.
        /// </summary>
        private static bool m_ProgressWant = false;
        private static int m_ProgressMaximum = 0;
        private static int m_ProgressValue = 0;
        /// <summary>
        /// When false, Activate does not arm the delayed progress window, and the activation tick
        /// leaves a visible progress window open.
        /// </summary>
        private static bool m_ActivateProgressEnabled = true;


        // ##################################################
        // Functions
        // ##################################################

        private static void DefaultInfoEvent(WrapperInfoEvent ev, params object[] pars) { }


        /// <summary>
        /// Creates the connecting dialog, the save form and the progress window before any member
        /// runs, so the methods below use them without null checks, even before Init.
        /// </summary>
        static WrapperMain()
        {
            m_Connecting = new Connecting();
            m_DbSaveForm = new DbSaveForm();
            m_Progress = new Progress();
            m_TraceMain = null;
        }

        /// <summary>
        /// Order matters here. The timers come first, then DbMain.Init, then the external path,
        /// WrapperExternal.Init, each selected component, InitDone, stored settings, trace and
        /// viewer settings, and finally the local database. Component inits run only after
        /// WrapperExternal.Init, and the local database opens last.
        /// </summary>
        public static void Init(AppStorage appStorage, WrapperComponent components, TraceMain TraceMain, string startParam)
        {

            // Inited is already true after any earlier call, even one that failed partway, so the
            // wrapper can be set up only once per process.
            if (Inited) throw new SystemException("Wrapper can be initialized only once");

            m_TraceMain = TraceMain;

            m_AppStorage = appStorage;

            // A 1 ms timer plus Application.Idle both call the same handler, so external events
            // are pumped while the UI is busy and also whenever the message queue empties.
            m_MainTimer = new Timer();
            m_MainTimer.Interval = 1;
            m_MainTimer.Enabled = true;
            m_MainTimer.Tick += new EventHandler(m_MainTimer_Tick);
            Application.Idle += new EventHandler(m_MainTimer_Tick);
            m_TryAgainTimer = new Timer();
            // 100 ms matches the tenths of a second shown in the countdown text.
            m_TryAgainTimer.Interval = 100;
            m_TryAgainTimer.Tick += new EventHandler(m_TryAgainTimer_Tick);

            DbMain.Init();

            m_Components = components;
            m_ComponentsAferInit = components;

            // The external path must exist before WrapperExternal.Init receives it.
            if (!Directory.Exists(appStorage.GetWrapperExternalPath()))
            {
                Directory.CreateDirectory(appStorage.GetWrapperExternalPath());
            }

            WrapperExternal.Init(appStorage.GetWrapperExternalPath(), startParam);

            if ((m_Components & WrapperComponent.Trace) != 0) Wrapper.Trace.TraceExternal.Init();
            if ((m_Components & WrapperComponent.Db) != 0) DbExternal.Init();
            if ((m_Components & WrapperComponent.Cdri) != 0) CdriExternal.Init();
            if ((m_Components & WrapperComponent.Xml) != 0) CtiWrapper.Init();
            if ((m_Components & WrapperComponent.Stat) != 0) StatExternal.Init();
            if ((m_Components & WrapperComponent.Audio) != 0) AudioExternal.Init();
            if ((m_Components & WrapperComponent.Sp) != 0) SpExternal.Init();
            if ((m_Components & WrapperComponent.Scanner) != 0) Wrapper.Scanner.ScannerExternal.Init();

            // Called after the component inits, so InitDone sees every selected component.
            WrapperExternal.InitDone();

            DeviceStorage.LoadSettings();
            if (m_TraceMain != null) m_TraceMain.Init();
            if (m_StatViewer != null) m_StatViewer.LoadSettings();
            if (m_DbViewer != null) m_DbViewer.LoadSettings();

            // The local database opens only if Db was in the flags passed to Init.
            if ((m_Components & WrapperComponent.Db) != 0) DbMain.InitLocalDb();
        }

        public static void Exit()
        {
            // The login screen is told to exit only while the mode is still Login; in any other
            // mode nothing happens here.
            if (m_ILogin != null && m_Mode == DbMode.Login) m_ILogin.Exit();
        }

        /// <summary>
        /// Opens the connecting dialog at most once. The dialog stays open until ConnectionDone or
        /// CancelConnection clears m_IsConnecting. When an auto-cancel has just closed the dialog,
        /// this call only clears m_AutoCancelActive.
        /// </summary>
        private static void ShowConnecting()
        {
            if (m_IsConnecting) return;
            if (m_AutoCancelActive)
            {
                m_AutoCancelActive = false;
                return;
            }
            m_IsConnecting = true;
            m_Connecting.StartDialog(m_MainForm);
        }

        /// <summary>
        /// Ends an attempt in two ways. In Offline mode the user stays Offline: the countdown
        /// stops, communication stops and the database link is dropped. In any other mode the
        /// active connection is forgotten and the mode returns to Login.
        /// </summary>
        public static void CancelConnection()
        {
            m_IsConnecting = false;
            LoginInfoEvent(LoginState.UnsuccesfullTryToLog, null);
            if (m_Mode == DbMode.Offline)
            {
                m_TryAgainTimer.Enabled = false;
                StopCommunication();
                DbMain.Disconnect();
            }
            else
            {
                m_ActDevice = null;
                m_ActCon = null;
                SetMode(DbMode.Login);
            }

            // A stored transaction (any value other than -1) forces the return to Login even when
            // the Offline branch above kept the mode.
            if (DbMain.m_StoredTransaction != -1)
            {
                m_ActDevice = null;
                m_ActCon = null;
                StopCommunication();
                SetMode(DbMode.Login);
            }
        }

        /// <summary>
        /// Called once a connection is fully usable. It closes the dialog, but still falls back to
        /// Login if a stored transaction remains.
        /// </summary>
        public static void ConnectionDone()
        {
            m_IsConnecting = false;
            m_Connecting.CancelDialog();

            if (DbMain.m_StoredTransaction != -1)
            {
                m_ActDevice = null;
                m_ActCon = null;
                StopCommunication();
                SetMode(DbMode.Login);
            }
        }

        public static void TryAgain()
        {
            // Ignored while an attempt is running, because StartCommunication clears
            // m_TryAgainEnabled.
            if (!m_TryAgainEnabled) return;
            StopCommunication();
            StartCommunication(false);

        }

        /// <summary>
        /// Builds StartParam from m_ActCon and hands it to WrapperExternal, then fills the
        /// connecting dialog with status lines and opens it. It does nothing when no connection is
        /// selected. With init true, the dialog log is first reset through EInfoType.Init, as
        /// StartPbx and Connect do; retries pass false.
        /// </summary>
        public static void StartCommunication(bool init)
        {
            if (m_ActCon == null) return;

            StartParam sp = new StartParam();

            // When no device matches the connection's device name, GetDevice falls back to the
            // first known device.
            GetDevice(m_ActCon.m_Device, out sp.Device);

            sp.Address = m_ActCon.m_Address;
            sp.Port = m_ActCon.m_Port;

            // Trace is requested only when the Trace component is present. For New, the trace is
            // read from the end; for Whole, it is read from the start; for Never, it is off.
            if ((m_Components & WrapperComponent.Trace) != 0)
            {
                switch (m_ActCon.m_Trace)
                {
                    case DeviceTrace.Never:
                        sp.WantTrace = false;
                        break;
                    case DeviceTrace.New:
                        sp.WantTrace = true;
                        sp.TraceFromEnd = true;
                        break;
                    case DeviceTrace.Whole:
                        sp.WantTrace = true;
                        sp.TraceFromEnd = false;
                        break;
                }
            }
            else
            {
                sp.WantTrace = false;
            }

            sp.TryAgain = false;

            WrapperExternal.StartCommunication(sp);

            if (init) m_Connecting.LogInfo(EInfoType.Init, null, false);

            m_Connecting.LogInfo(EInfoType.Status, string.Format(National.GetText("WRAPPER_CONNECTING_TO"), GetActConnName()), false);
            // The connection-type line depends on the device type. A modem shows the device and
            // the address, TCP shows the address and the port, and UART or USB show only the
            // device.
            if (sp.Device.Type == EDeviceType.Modem)
                m_Connecting.LogInfo(EInfoType.ConType, string.Format(National.GetText("WRAPPER_CON_MODEM"), m_ActCon.m_Device, m_ActCon.m_Address), false);
            else if (sp.Device.Type == EDeviceType.Tcp)
                m_Connecting.LogInfo(EInfoType.ConType, string.Format(National.GetText("WRAPPER_CON_TCP"), m_ActCon.m_Address, m_ActCon.m_Port), false);
            else if (sp.Device.Type == EDeviceType.Uart || sp.Device.Type == EDeviceType.Usb)
                m_Connecting.LogInfo(EInfoType.ConType, string.Format(National.GetText("WRAPPER_CON_DEV"), m_ActCon.m_Device), false);

            m_Connecting.LogInfo(EInfoType.TimeRemain, "WRAPPER_PROCEEDING", true);
            m_Connecting.ResetError();
            // Retry is disabled while this attempt runs; the Disconnect and Info events or failure
            // paths enable it again.
            m_TryAgainEnabled = false;
            m_Connecting.TryAgainEnabled(m_TryAgainEnabled);

            AddStatus("WRAPPER_CONNECTING");

            // A running countdown is stopped so that it cannot start a second attempt on top of
            // this one.
            m_TryAgainTimer.Enabled = false;

            ShowConnecting();
        }

        /// <summary>
        /// Tears down everything tied to a live link. It closes all DbModalForm windows, aborts an
        /// open authentication dialog, closes the progress window with OK, and then stops the
        /// external communication.
        /// </summary>
        public static void StopCommunication()
        {

            DbModalForm.CloseAll();

            m_AuthRequested = false;

            if (m_Authentication != null) m_Authentication.DialogResult = DialogResult.Abort;

            if (m_Progress.Visible) m_Progress.Result = DialogResult.OK;

            WrapperExternal.StopCommunication();
        }

        /// <summary>
        /// Returns true when a device with that exact name exists. Otherwise it returns false and
        /// hands back WrapperExternal.m_Devices[0], so the device list must not be empty.
        /// </summary>
        public static Boolean GetDevice(string name, out Device dev)
        {
            foreach (Device devLoc in WrapperExternal.m_Devices)
                if (devLoc.Name == name)
                {
                    dev = devLoc;
                    return true;
                }
            dev = WrapperExternal.m_Devices[0];
            return false;
        }

        /// <summary>
        /// Switches the mode and applies its side effects. The ModeChanged event fires after m_Mode
        /// is set, so handlers already read the new Mode. Trace, the PBX label and the memory label
        /// are updated last.
        /// </summary>
        public static void SetMode(DbMode mode)
        {
            // Leaving Login for any other mode tells the login screen it has logged in and
            // disables the scanner. Going back to Login turns the scanner on again below.
            if (m_Mode == DbMode.Login && mode != DbMode.Login && m_ILogin != null)
                m_ILogin.Logged();

            if (m_Mode == DbMode.Login && mode != DbMode.Login && (m_Components & WrapperComponent.Scanner) != 0)
                Wrapper.Scanner.ScannerExternal.Enable(false);

            m_Mode = mode;

            InfoEventDelegate(WrapperInfoEvent.ModeChanged);

            switch (mode)
            {
                case DbMode.Login:
                    // Entering Login stops the database, the retry countdown and communication,
                    // then resets the login screen through Logouted and Init.
                    if ((m_Components & WrapperComponent.Db) != 0) DbMain.Stop();
                    if ((m_Components & WrapperComponent.Scanner) != 0) Wrapper.Scanner.ScannerExternal.Enable(true);
                    m_TryAgainTimer.Enabled = false;
                    StopCommunication();
                    if (ModeInfoControl != null) ModeInfoControl.Text = National.GetText("WRAPPER_LOGIN");
                    if (m_ILogin != null)
                    {
                        LoginInfoEvent(LoginState.Logouted, null);
                        m_ILogin.Init();
                    }
                    break;
                case DbMode.Offline:
                    if (ModeInfoControl != null) ModeInfoControl.Text = National.GetText("WRAPPER_OFFLINE");
                    // 63 sets the bit with value 8 (63 & 8 = 8), so RightsChanged enables saving
                    // in Offline mode.
                    WrapperExternal.m_Rights = 63;
                    RightsChanged();
                    break;
                case DbMode.OfflineConnected:
                    if (ModeInfoControl != null) ModeInfoControl.Text = National.GetText("WRAPPER_OFFLINE_CONNECTED");
                    // Both connected modes record the external version on the active device, so
                    // m_ActDevice must be set before entering them.
                    m_ActDevice.SetLastConnectionVersion(GetStringVersion());
                    break;
                case DbMode.Online:
                    if (ModeInfoControl != null) ModeInfoControl.Text = National.GetText("WRAPPER_ONLINE");
                    m_ActDevice.SetLastConnectionVersion(GetStringVersion());
                    break;
                case DbMode.OfflineTrace:
                    if (ModeInfoControl != null) ModeInfoControl.Text = National.GetText("WRAPPER_OFFLINE_TRACE");
                    break;
            }

            if (m_TraceMain != null) m_TraceMain.ModeChanged(Mode);

            ShowPbxName();

            if (MemUsedInfoControl != null) MemUsedInfoControl.Text = "0 bytes used";

            // A mode change drops every pending activation request. Setting the count to 1 and
            // calling Activate(false) brings it to 0, which re-enables the main form through the
            // activation timer.
            if (m_ProcessReq > 0)
            {
                m_ProcessReq = 1;
                Activate(false);
            }
        }

        private static void ShowPbxName()
        {
            // The label has three cases: the trace file in OfflineTrace mode, otherwise the active
            // device and connection, otherwise a "no PBX" text.
            if (PbxInfoControl != null)
            {
                if (m_Mode == DbMode.OfflineTrace)
                {
                    PbxInfoControl.Text = "Offline log from file '" + m_ActTraceFile + "'...";
                }
                else if (m_ActDevice != null)
                {
                    PbxInfoControl.Text = National.GetText("WRAPPER_PBX") + " " + GetActConnName();
                }
                else
                {
                    PbxInfoControl.Text = National.GetText("WRAPPER_NO_PBX");
                }
            }
        }

        public static DevicePref GetActDevice()
        {
            return m_ActDevice;
        }

        /// <summary>
        /// Reference-counted busy state. The first Activate(true) captures focus, disables the main
        /// form and every DbModalForm, and arms the 500 ms progress timer. The matching last
        /// Activate(false) restarts the 100 ms activation timer, which restores everything if the
        /// count is still 0 when it fires. Extra Activate(false) calls at 0 are ignored.
        /// </summary>
        public static void Activate(bool active)
        {

            // Both timers are created on first use, so Activate works even before Init.
            if (m_ActivationTimer == null || m_ProgressTimer == null)
            {
                m_ActivationTimer = new Timer();
                m_ActivationTimer.Interval = 100;
                m_ActivationTimer.Tick += new EventHandler(m_ActivationTimer_Tick);
                m_ProgressTimer = new Timer();
                m_ProgressTimer.Interval = 500;
                m_ProgressTimer.Tick += new EventHandler(m_ProgressTimer_Tick);
            }

            if (active)
                m_ProcessReq++;
            else if (m_ProcessReq > 0)
                m_ProcessReq--;

            if (m_ProcessReq > 0)
            {
                // While busy, the views-count label shows "P" plus the request count, for example
                // "P2" for two nested requests.
                if (ViewsCountInfoControl != null) ViewsCountInfoControl.Text = "P" + m_ProcessReq;
                if (m_ProcessReq == 1)
                {
                    m_FocusedControl = null;
                    if (m_MainForm != null)
                    {
                        m_FocusedControl = m_MainForm.FindFocus();
                        if (m_DisableMainForm) m_MainForm.Enabled = false;
                    }
                    // The progress window appears only if the work is still running 500 ms later,
                    // and only when no progress window is already visible.
                    if (!m_Progress.Visible)
                    {
                        m_ProgressTimer.Enabled = m_ActivateProgressEnabled;
                    }
                    DbModalForm.SetAllEnabled(false);
                    // A release pending from an earlier burst must not re-enable the form while
                    // the count is positive again.
                    m_ActivationTimer.Enabled = false;
                }
            }
            else
            {
                if (ViewsCountInfoControl != null) ViewsCountInfoControl.Text = m_ViewsCount.ToString();
                // Disabling and re-enabling restarts the 100 ms interval, so quick
                // Activate(false)/Activate(true) pairs never flash the form enabled.
                m_ActivationTimer.Enabled = false;
                m_ActivationTimer.Enabled = true;
            }
        }

        public static void SetActivateProgress(bool enabled)
        {
            m_ActivateProgressEnabled = enabled;
        }

        public static void ViewsCountChanged(int count)
        {
            m_ViewsCount = count;
            // While busy, the label keeps its "P" count; the views count reappears once the count
            // returns to 0.
            if (m_ProcessReq == 0 && ViewsCountInfoControl != null)
                ViewsCountInfoControl.Text = m_ViewsCount.ToString();
        }

        public static DialogResult ShowProgress(string text, string text_but, int maximum, bool showCancel)
        {
            // Localizes both keys; a null button key stays null, which makes the progress window
            // modeless further on.
            return ShowProgressNoLoc(National.GetText(text), text_but == null ? null : National.GetText(text_but), maximum, showCancel);
        }

        public static DialogResult ShowProgress(string text, string text_but, int maximum)
        {
            return ShowProgress(text, text_but, maximum, true);
        }

        /// <summary>
        /// Sends the message to whichever surface is active. That is the connecting dialog while
        /// connecting, else the save form's list while it is visible, else the progress window.
        /// Both counters are reset first. Only a modal progress window with a button returns a real
        /// dialog result; every other path returns OK.
        /// </summary>
        public static DialogResult ShowProgressNoLoc(string text, string text_but, int maximum, bool showCancel)
        {

            m_ProgressValue = 0;
            m_ProgressMaximum = maximum;

            if (m_IsConnecting)
            {
                m_Connecting.LogInfo(EInfoType.Info, text, false);
                if (maximum != 0) m_Connecting.ShowProgress(maximum);
            }
            else if (m_DbSaveForm.Visible)
            {
                // Removing when the list holds more than 15 entries, before adding, caps it at 16
                // lines.
                if (m_DbSaveForm.listBox1.Items.Count > 15) m_DbSaveForm.listBox1.Items.RemoveAt(0);
                m_DbSaveForm.listBox1.Items.Add(text);
                if (maximum != 0) m_DbSaveForm.ShowProgress(maximum);
                m_DbSaveForm.Refresh();
            }
            else
            {
                m_Progress.SetText(text, text_but, maximum > 0);
                m_Progress.Refresh();

                m_Progress.SetProgressBarValue(0);
                m_Progress.SetProgressBarMaximum(maximum);
                m_Progress.SetCancelButtonVisibility(showCancel);

                if (m_Progress.Visible)
                {
                    m_Progress.SetTexts();
                    m_Progress.Refresh();
                }
                else
                {
                    int locX, locY;

                    if (m_MainForm != null)
                    {
                    // Centers on the main form. A 300x100 window over an 800x600 form gets offsets
                    // 250 and 250, added to the form's screen position. A negative offset is
                    // clamped to 0, which aligns the window with the form's corner.
                    locX = (m_MainForm.Size.Width - m_Progress.Width) / 2;
                    locY = (m_MainForm.Size.Height - m_Progress.Height) / 2;
                    if (locX <= 0) locX = 0;
                    if (locY <= 0) locY = 0;
                    m_Progress.SetLocation(locX + m_MainForm.Location.X, locY + m_MainForm.Location.Y);
                    }
                    m_Progress.SetTexts();

                    // Without button text the window is modeless and the method returns OK at
                    // once; with button text it blocks in ShowDialog and returns the user's
                    // choice.
                    if (text_but == null)
                    {
                        m_Progress.Show(m_MainForm);
                        m_Progress.Refresh();
                    }
                    else
                    {
                        return m_Progress.ShowDialog(m_MainForm);
                    }
                }
            }

            return DialogResult.OK;
        }

        /// <summary>
        /// Clears all three progress surfaces, whichever one was in use.
        /// </summary>
        public static void HideProgress()
        {
            m_Progress.ControlBox = true;
            m_Progress.Hide();
            m_Connecting.ShowProgress(0);
            m_DbSaveForm.progressBar.Visible = false;
        }

        /// <summary>
        /// Starts a new progress range on every surface that is showing. If the progress window is
        /// hidden, m_ProgressWant is set so the delayed window still opens with a bar.
        /// </summary>
        public static void InitProgress(int maximum)
        {
            if (m_Progress.Visible)
            {
                m_Progress.SetProgressBarValue(0);
                m_Progress.SetProgressBarMaximum(maximum);
            }
            else
            {
                m_ProgressWant = true;
            }

            if (m_IsConnecting)
            {
                m_Connecting.ShowProgress(maximum);
            }

            if (m_DbSaveForm.Visible)
            {
                m_DbSaveForm.ShowProgress(maximum);
            }

            m_ProgressValue = 0;
            m_ProgressMaximum = maximum;

            // A maximum of 0 leaves the progress window without a bar.
            if (maximum > 0)
                m_Progress.SetProgress(true);

        }

        /// <summary>
        /// Adds to the shared value and clamps it at the maximum. With a maximum of 100 and a value
        /// of 95, adding 10 gives 100, not 105. Each bar is updated only if the value fits that
        /// bar's own maximum.
        /// </summary>
        public static void AddProgress(int add)
        {
            m_ProgressValue += add;
            if (m_ProgressValue > m_ProgressMaximum) m_ProgressValue = m_ProgressMaximum;

            if (m_IsConnecting) m_Connecting.UpdateProgress(m_ProgressValue);
            if (m_DbSaveForm.Visible && m_ProgressValue <= m_DbSaveForm.progressBar.Maximum) m_DbSaveForm.progressBar.Value = m_ProgressValue;
            if (m_Progress.Visible && m_ProgressValue <= m_Progress.GetProgressBarMaximum()) m_Progress.SetProgressBarValue(m_ProgressValue);
        }

        /// <summary>
        /// Unlike AddProgress, this updates only the progress window.
        /// </summary>
        public static void SetProgressValue(int val)
        {
            m_ProgressValue = val;
            if (m_ProgressValue > m_ProgressMaximum) m_ProgressValue = m_ProgressMaximum;
            if (m_Progress.Visible) m_Progress.SetProgressBarValue(m_ProgressValue);
        }

        /// <summary>
        /// Fires 500 ms after work began. It opens the modal progress window only if there is a
        /// main form, the form was actually disabled (or disabling is turned off), and no progress
        /// window is open yet.
        /// </summary>
        private static void m_ProgressTimer_Tick(object sender, EventArgs e)
        {
            if (m_MainForm == null) return;
            if ((m_MainForm != null && m_DisableMainForm && m_MainForm.Enabled) || m_Progress.Visible) return;
            m_ProgressTimer.Enabled = false;

            m_Progress.SetTextLoc("PROGRESS_PROGRESS", "COMMON_CANCEL", m_ProgressWant);

            int locX, locY;

            locX = (m_MainForm.Size.Width - m_Progress.Width) / 2;
            locY = (m_MainForm.Size.Height - m_Progress.Height) / 2;
            if (locX <= 0) locX = 0;
            if (locY <= 0) locY = 0;
            m_Progress.SetLocation(locX + m_MainForm.Location.X, locY + m_MainForm.Location.Y);
            m_Progress.SetProgressBarValue(0);
            m_Progress.SetProgressBarMaximum(m_ProgressMaximum);
            m_Progress.SetProgressBarValue(m_ProgressValue);
            // The flag is consumed once SetTextLoc has used it, so the next delayed window starts
            // without a bar unless InitProgress sets it again.
            m_ProgressWant = false;
            DbAssignCommon.m_SuspendChangeAutomat = true;
            // ShowDialog blocks, but its message loop keeps the event pump running. The activation
            // tick closes the window with OK when work ends. Cancel by the user returns to Login.
            // m_SuspendChangeAutomat is held only for the duration of the dialog, and all views
            // reload afterwards.
            if (m_Progress.ShowDialog(m_MainForm) == DialogResult.Cancel) SetMode(DbMode.Login);
            DbAssignCommon.m_SuspendChangeAutomat = false;
            DbCommonView.ReloadAll();
        }

        /// <summary>
        /// Runs 100 ms after the count fell to 0. If it is still 0, the main form, focus and modal
        /// forms are restored and an automatic progress window is closed. The progress timer is
        /// stopped in every case, so a tick arriving during a new busy phase also cancels the
        /// pending window.
        /// </summary>
        private static void m_ActivationTimer_Tick(object sender, EventArgs e)
        {
            if (m_ProcessReq == 0)
            {
                SetMainFormEnabled();
                if (m_FocusedControl != null && m_FocusedControl.CanFocus && m_FocusedControl.Visible)
                    m_FocusedControl.Focus();
                m_ActivationTimer.Enabled = false;
                if (m_Progress.Visible && m_ActivateProgressEnabled)
                    m_Progress.Result = DialogResult.OK;
                m_ProgressWant = false;
                DbModalForm.SetAllEnabled(true);
            }
            m_ProgressTimer.Enabled = false;
        }

        public static void SetMainFormEnabled()
        {
            if (m_MainForm == null) return;
            // The main form is re-enabled only when this class is the one disabling it and no
            // DbModalForm is showing a modal.
            if (m_MainForm != null && m_DisableMainForm && !DbModalForm.ModalShowed)
                m_MainForm.Enabled = true;
        }

        internal static void LoginInfoEvent(LoginState state, object value)
        {
            if (m_ILogin != null) m_ILogin.LoginInfoEvent(state, value);
        }

        public static int OutDebug(WrapperOutputType type, String text)
        {
            // Returns -1 when no DebugOutput is attached; otherwise the value comes from
            // ProcessOutput.
            if (m_DebugOutput == null) return -1;
            return m_DebugOutput.ProcessOutput(type, text);
        }

        public static int OutDebug(int pos, WrapperOutputType type, String text)
        {
            if (m_DebugOutput == null) return -1;
            return m_DebugOutput.ProcessOutput(pos, type, text);
        }

        /// <summary>
        /// Scans a device's connections for an auto-login setting other than Login. Every match
        /// overwrites the previous one, so the last match in scan order wins, and Online selects
        /// online start.
        /// </summary>
        private static void CheckAutoLoad(DevicePref dev)
        {
            foreach (DeviceConnection deviceConnection in dev.m_Connections)
            {
                if (deviceConnection.m_AutoLogin != DbMode.Login)
                {
                    m_ActDevice = dev;
                    m_ActCon = deviceConnection;
                    m_ActOnline = (deviceConnection.m_AutoLogin == DbMode.Online);
                }
            }
        }

        /// <summary>
        /// Depth-first walk over the device tree: subgroups are visited before the group's own
        /// devices, so a device directly in a group beats auto-login devices in its subgroups.
        /// </summary>
        private static void CheckAutoLoad(DeviceGroupPref group)
        {
            foreach (DeviceGroupPref groupLoc in group.m_DeviceGroups)
                CheckAutoLoad(groupLoc);
            foreach (DevicePref devLoc in group.m_Devices)
                CheckAutoLoad(devLoc);
        }

        private static string GetActConnName()
        {
            // Gives text of the form 'Device - Connection' (device text); with no active selection
            // it returns an empty string.
            if (m_ActCon != null && m_ActDevice != null)
                return "'" + m_ActDevice.m_Name + " - " + m_ActCon.m_Name + "' (" + Wrapper.PbxTree.Filler.GetDeviceText(m_ActCon) + ")";
            return "";

        }

        public static void AddStatus(String str, params object[] pars)
        {
            string txt;

            try
            {
                // Localizes and formats the status text. If formatting with pars throws, the text
                // is formatted again with no arguments.
                txt = string.Format(National.GetText(str), pars);
            }
            catch
            {
                txt = string.Format(National.GetText(str));
            }
            m_Connecting.LogInfo(EInfoType.Info, txt, false);
        }

        public static void LogoutWithoutPrompts()
        {
            // Logs out only when CheckSaved, called with false, false and null, returns true;
            // otherwise the session stays.
            if (DbMain.CheckSaved(false, false, null))
            {
                LogoutForced();
            }
        }

        public static void Logout()
        {
            // Logs out only when the parameterless CheckSaved returns true.
            if (DbMain.CheckSaved())
            {
                LogoutForced();
            }
        }

        /// <summary>
        /// Skips any save check; clearing the selection before SetMode lets ShowPbxName show "no
        /// PBX".
        /// </summary>
        public static void LogoutForced()
        {
            m_ActCon = null;
            m_ActDevice = null;
            SetMode(DbMode.Login);
        }

        /// <summary>
        /// Takes the device, connection and online choice from the login screen. Each login starts
        /// again from the component set given to Init and drops Db when the connection does not use
        /// it. For example, Db|Trace with m_UseDb false runs with Trace only.
        /// </summary>
        public static void Login()
        {
            if (m_ILogin == null) return;
            m_ActDevice = m_ILogin.ChosenDevice;
            m_ActCon = m_ILogin.ChosenDeviceConnection;
            m_ActOnline = m_ILogin.ChosenIsOnline;
            m_Components = m_ComponentsAferInit;
            if (!m_ActCon.m_UseDb && (m_Components & WrapperComponent.Db) > 0)
                m_Components &= ~WrapperComponent.Db;
            StartPbx();
        }

        /// <summary>
        /// Starts a selected connection. It shows its name, clears the user, and starts the
        /// database when that component is enabled. An offline start that finds a stored
        /// transaction asks the user first: Yes connects anyway to finish it, No reports a failed
        /// login and returns to Login. Online starts always begin communication.
        /// </summary>
        private static void StartPbx()
        {
            ShowPbxName();
            m_ActUser = null;
            if ((m_Components & WrapperComponent.Db) != 0)
            {
                DbMain.Start();
                if (m_ActOnline == false && DbMain.m_StoredTransaction != -1)
                {
                    if (DialogResult.Yes ==
                        MessageBox.Show(National.GetText("WRAPPER_TRANSACTION_UNFINISHED"),
                            CommonUtils.National.GetText("COMMON_APP_NAME"), MessageBoxButtons.YesNo, MessageBoxIcon.Warning)
                        )
                    {
                        StartCommunication(true);
                    }
                    else
                    {
                        m_ActDevice = null;
                        m_ActCon = null;
                        LoginInfoEvent(LoginState.UnsuccesfullTryToLog, null);
                        LoginInfoEvent(LoginState.Logouted, null);
                        WrapperMain.SetMode(DbMode.Login);
                        return;
                    }
                }
            }
            if (m_ActOnline) StartCommunication(true);
        }

        static int m_WasTick = 0;
        private static void ShowBytesRead()
        {
            if (!m_IsConnecting) return;
            // Updates at most once per 300 ms to decrease flickering.
            if (Environment.TickCount - m_WasTick < 300) return; // to decrese flickering
            m_WasTick = Environment.TickCount;
            int val = WrapperExternal.m_BytesRead;
            if (val == 0)
            {
                m_Connecting.LogInfo(EInfoType.BytesRead, "0 B", false);
                return;
            }

            // Groups digits by thousands with dots. 1234567 gives 567 then 234 then 1, producing
            // "1.234.567", and "D3" keeps inner zeros, so 1000 becomes "1.000".
            string txt = "";
            while (true)
            {
                int first = val % 1000;
                val /= 1000;
                if (val <= 0)
                {
                    txt = first + txt;
                    break;
                }
                txt = "." + first.ToString("D3") + txt;
            }
            m_Connecting.LogInfo(EInfoType.BytesRead, txt + " B", false);  // space printed !!
        }

        /// <summary>
        /// The event pump behind both the timer and Application.Idle. Each call runs five rounds,
        /// each with a 1 ms sleep, and every round drains all events WrapperExternal.Process
        /// reports. For each event the main event is dispatched, and then any pending database,
        /// trace and statistics events are handled.
        /// </summary>
        private static void m_MainTimer_Tick(object sender, EventArgs e)
        {
            for (int i = 0; i < 5; i++)
            {
                Thread.Sleep(1);
                while (WrapperExternal.Process())
                {

                    // --------------------------------------------------
                    // ShowBytesRead
                    // --------------------------------------------------

                    ShowBytesRead();

                    // --------------------------------------------------
                    // External Main Event
                    // --------------------------------------------------

                    switch (WrapperExternal.m_Event)
                    {

                        // --------------------------------------------------
                        // Ready
                        // --------------------------------------------------

                        case EExternalMainEvent.Ready:
                            {
                                // The external side is ready. Its state is reset to Login, and the
                                // first auto-login connection found in the device tree, if any, is
                                // started.
                                m_ActCon = null;
                                WrapperMain.InfoEventDelegate(WrapperInfoEvent.InitDone);
                                WrapperMain.SetMode(DbMode.Login);
                                CheckAutoLoad(DeviceStorage.m_MainDeviceGroup);
                                if (m_ActCon != null) StartPbx();
                            }
                            break;

                        // --------------------------------------------------    
                        // Authentication
                        // --------------------------------------------------    

                        case EExternalMainEvent.Authentication:
                            // The peer asks for credentials. The first request uses stored
                            // credentials when the connection has a password and a user name;
                            // later requests open the dialog or fail.
                            m_ActUser = null;
                            m_AuthRequested = true;
                            if (m_AutoAuthTried)
                                AddStatus("WRAPPER_AUTH_UNSUC");
                            else
                                AddStatus("WRAPPER_AUTH_NEEDED");

                            // This return, like the one after auto-authentication, ends the whole
                            // tick rather than just the case. Any further events wait for the next
                            // timer tick or idle call.
                            if (m_ActCon == null) return;

                            string password;
                            if (!m_AutoAuthTried && m_ActCon.m_UsePassw && m_ActCon.m_Username.Length > 0)
                            {
                                m_AutoAuthTried = true;
                                password = DeviceStorage.DecryptString(m_ActCon.m_Password);
                                WrapperExternal.Authentize(m_ActCon.m_Username, password);
                                m_ActUser = m_ActCon.m_Username;
                                return;
                            }
                            m_AutoAuthTried = true;

                            DialogResult res;

                            if (m_ShowAuthenticationDialog)
                            {
                                // An open dialog (m_Authentication not null) means this tick is
                                // re-entered from ShowDialog's message loop, so no second dialog
                                // is opened. Other events close the open dialog by setting Abort,
                                // which leaves res neither OK nor Cancel.
                                if (m_Authentication == null)
                                {
                                    m_Authentication = new Authentication();
                                    res = m_Authentication.ShowDialog(m_MainForm);
                                    if (res == DialogResult.OK)
                                    {
                                        if (string.IsNullOrEmpty(m_Authentication.User)) NotAuthenticated();
                                        WrapperExternal.Authentize(m_Authentication.User, m_Authentication.Password);
                                        m_ActUser = m_Authentication.User;
                                        m_ILogin.RememberPasswordFromAuth = m_Authentication.RememberPassword;
                                        // Remembered credentials are written back into the
                                        // connection encrypted and enable auto-authentication for
                                        // the next attempt.
                                        if (m_Authentication.RememberPassword)
                                        {
                                            m_ActCon.m_Password = DeviceStorage.EncryptString(m_Authentication.Password);
                                            m_ActCon.m_Username = m_Authentication.User;
                                            m_ActCon.m_UsePassw = true;
                                        }
                                    }
                                    else if (res == DialogResult.Cancel)
                                    {
                                        NotAuthenticated();
                                    }
                                    m_Authentication = null;
                                }
                            }
                            else
                            {
                                // With the dialog turned off, an authentication request ends the
                                // attempt: optional error box, the not-authenticated steps, dialog
                                // closed, login screen told, connection cancelled.
                                if (m_ShowAuthenticationErrorDialog)
                                {
                                    ErrorDialog.Show(true, "COMMON_APP_NAME", "WRAPPER_AUTH_ERROR_CAPTION", "WRAPPER_AUTH_ERROR_TEXT");
                                }
                                NotAuthenticated();
                                m_Connecting.CancelDialog();
                                m_ILogin.AuthenticationFailed();
                                CancelConnection();
                            }
                            break;

                        // --------------------------------------------------
                        // Connect
                        // --------------------------------------------------

                        case EExternalMainEvent.Connect:
                            // Link established. Without Db the session is online immediately. With
                            // Db the database connects now if m_StartDb is set, or later on a
                            // StartDb event, and that path decides the final mode.
                            RightsChanged();
                            if ((m_Components & WrapperComponent.Db) != 0)
                            {
                                AddStatus("WRAPPER_WAIT_DB");
                                if (WrapperExternal.m_StartDb) DbMain.Connect();
                            }
                            else
                            {
                                if (m_IsConnecting)
                                {
                                    LoginInfoEvent(LoginState.Logged, null);
                                    ConnectionDone();
                                }
                                SetMode(DbMode.Online);
                            }
                            if (m_TraceMain != null) m_TraceMain.OnConnect();
                            if ((m_Components & WrapperComponent.Stat) != 0) StatExternal.ReadCores();
                            // A connect makes any open credential prompt pointless, so it is
                            // aborted.
                            if (m_Authentication != null) m_Authentication.DialogResult = DialogResult.Abort;

                            if (WrapperExternal.m_PeerVersion != null)
                            {
                                m_Connecting.LogInfo(EInfoType.PeerVersion, WrapperExternal.m_PeerVersion, false);
                            }

                            break;

                        // --------------------------------------------------
                        // Start Db
                        // --------------------------------------------------

                        case EExternalMainEvent.StartDb:
                            {
                                if ((m_Components & WrapperComponent.Db) != 0) DbMain.Connect();
                            }
                            break;

                        // --------------------------------------------------
                        // Disconnect
                        // --------------------------------------------------

                        case EExternalMainEvent.Disconnect:
                            {
                                // Auto-cancel closes the dialog and cancels first.
                                // m_AutoCancelActive then stops the ShowConnecting call at the end
                                // of this case from reopening the dialog.
                                if (m_ConnectionAutoCancel)
                                {
                                    m_AutoCancelActive = m_ConnectionAutoCancel;
                                    m_Connecting.CancelDialog();
                                    CancelConnection();
                                }

                                AddStatus("WRAPPER_DISCONNECTED");
                                if ((m_Components & WrapperComponent.Db) != 0) DbMain.Disconnect();
                                if (m_Authentication != null) m_Authentication.DialogResult = DialogResult.Abort;
                                if (m_Progress.Visible) m_Progress.Result = DialogResult.OK;
                                if ((m_Components & WrapperComponent.Stat) != 0) StatExternal.ReadCores();
                                // Losing the link drops Online to Login but only OfflineConnected
                                // to Offline, so offline work is kept.
                                if (m_Mode == DbMode.Online)
                                    SetMode(DbMode.Login);
                                else if (m_Mode == DbMode.OfflineConnected)
                                    SetMode(DbMode.Offline);
                                m_Connecting.LogInfo(EInfoType.Disconnected, null, false);
                                m_TryAgainEnabled = true;
                                // A retry countdown starts only when the connection asks for
                                // retries. Retry stays enabled either way, so the user can still
                                // retry manually.
                                if (m_ActCon != null && m_ActCon.m_TryAgain)
                                {
                                    m_TryAgainTimer.Enabled = true;
                                    m_TryAgainStart = DateTime.Now.Ticks;
                                }
                                else
                                {
                                    m_TryAgainTimer.Enabled = false;
                                }
                                ShowConnecting();
                            }
                            break;

                        // --------------------------------------------------
                        // Info
                        // --------------------------------------------------

                        case EExternalMainEvent.Info:
                            if (WrapperExternal.m_Event == 0) break;
                            // Reconnect stops communication and, if the connection allows retries,
                            // starts the countdown. The immediate tick shows the remaining time at
                            // once, or with a zero timeout starts the new attempt right away.
                            if (WrapperExternal.m_Info == EExternalInfo.Reconnect)
                            {
                                bool tryAgain = false;
                                StopCommunication();
                                if (m_ActCon != null) tryAgain = m_ActCon.m_TryAgain;
                                m_TryAgainEnabled = true;
                                m_Connecting.TryAgainEnabled(m_TryAgainEnabled);
                                if (tryAgain)
                                {
                                    m_TryAgainStart = DateTime.Now.Ticks;
                                    m_TryAgainTimer.Enabled = true;
                                    m_TryAgainTimer_Tick(null, null);
                                }
                                else
                                {
                                    m_Connecting.LogInfo(EInfoType.TimeRemain, "WRAPPER_ENDED", true);
                                }
                            }
                            else
                            {
                                // Uses the localized text for the info name when a key
                                // "WRAPPER_CON_INFO_" plus the name exists; otherwise it shows the
                                // raw name and passes a null key to the error log.
                                string name, locName, key;
                                name = WrapperExternal.m_Info.ToString();
                                locName = name;
                                key = "WRAPPER_CON_INFO_" + name;
                                if (National.TextExists(key))
                                    locName = National.GetText("WRAPPER_CON_INFO_" + name);
                                else
                                    key = null;
                                m_Connecting.LogInfo(EInfoType.Info, locName, false);
                                if (m_Authentication != null) m_Authentication.DialogResult = DialogResult.Abort;
                                if (WrapperExternal.m_PeerVersion != null)
                                {
                                    m_Connecting.LogInfo(EInfoType.PeerVersion, WrapperExternal.m_PeerVersion, false);
                                }

                                // Zero and the listed progress and success infos are not errors.
                                // Any other info logs an error, and an auto-cancel closes the
                                // attempt.
                                if (
                                    WrapperExternal.m_Info != 0
                                    && WrapperExternal.m_Info != EExternalInfo.Reconnect
                                    && WrapperExternal.m_Info != EExternalInfo.Done
                                    && WrapperExternal.m_Info != EExternalInfo.DeviceAlloc
                                    && WrapperExternal.m_Info != EExternalInfo.ModemDialing
                                    && WrapperExternal.m_Info != EExternalInfo.ModemProceeding
                                    && WrapperExternal.m_Info != EExternalInfo.ModemClearingNormal
                                    && WrapperExternal.m_Info != EExternalInfo.DataLayerActive
                                    )
                                {
                                    if (m_ConnectionAutoCancel)
                                    {
                                        m_AutoCancelActive = m_ConnectionAutoCancel;
                                        m_Connecting.CancelDialog();
                                        CancelConnection();
                                    }
                                    m_Connecting.LogInfo(EInfoType.Error, key, true);

                                }
                            }
                            // A newly active data layer allows stored credentials to be tried once
                            // more.
                            if (WrapperExternal.m_Info == EExternalInfo.DataLayerActive) m_AutoAuthTried = false;
                            ShowConnecting();
                            break;

                        // --------------------------------------------------
                        // Rights
                        // --------------------------------------------------

                        case EExternalMainEvent.Rights:
                            RightsChanged();
                            break;
                    }

                    // --------------------------------------------------
                    // External DB Event
                    // --------------------------------------------------

                    if (DbExternal.m_Event != EDbEvent.None)
                    {
                        // Checked after every external event, whatever the main event was.
                        DbMain.ProcessEvent();
                    }

                    // --------------------------------------------------
                    // External Trace Event 
                    // --------------------------------------------------

                    if (Trace.TraceExternal.m_HasTrace && m_TraceMain != null && !m_TraceMain.OfflineTrace)
                    {
                        // Online trace data is forwarded only while TraceMain is not replaying an
                        // offline trace.
                        m_TraceMain.OnlineTrace(Trace.TraceExternal.m_Bytes, Trace.TraceExternal.m_Count);
                    }

                    // --------------------------------------------------
                    // StatEvent 
                    // --------------------------------------------------

                    if (StatExternal.m_Event != EStatExternalEvent.None && m_StatViewer != null)
                    {
                        m_StatViewer.StatEvent();
                    }

                }

                // Refreshes the byte counter after each drain, even when no events arrived; the
                // throttle in ShowBytesRead keeps this cheap.
                ShowBytesRead();

            }
        }


        /// <summary>
        /// Counts down in tenths of a second. DateTime ticks are 100 ns, so dividing by 1,000,000
        /// gives tenths, and the timeout times 10 is treated as seconds. With a 30 s timeout and
        /// 12.34 s elapsed, 300 − 123 = 177 tenths, shown as "0:00:17.7". At 0 or below, or with no
        /// active connection, a new attempt starts.
        /// </summary>
        private static void m_TryAgainTimer_Tick(object sender, EventArgs e)
        {
            long dif = -1;
            if (m_ActCon != null)
            {
                dif = (DateTime.Now.Ticks - m_TryAgainStart) / 1000000L;
                dif = m_ActCon.m_TryAgainTimeout * 10 - dif;
            }

            if (dif <= 0)
            {
                m_TryAgainTimer.Enabled = false;
                StartCommunication(false);
                return;
            }

            long hr, min, sec, x10;
            // 36000 tenths make an hour, 600 a minute and 10 a second.
            hr = dif / 36000L;
            dif %= 36000L;
            min = dif / 600L;
            dif %= 600L;
            sec = dif / 10L;
            dif %= 10L;
            x10 = dif;

            m_Connecting.LogInfo(EInfoType.TimeRemain, string.Format("{0}:{1:D2}:{2:D2}.{3}", hr, min, sec, x10), false);
        }

        public static void RightsChanged()
        {
            // The bit with value 8 of the external rights decides whether the database may be
            // saved; the full rights value goes to listeners and the DbViewer.
            DbMain.m_SaveEnabled = ((WrapperExternal.m_Rights & 8) != 0);

            WrapperMain.InfoEventDelegate(WrapperInfoEvent.RightsChanged, WrapperExternal.m_Rights);
            if (m_DbViewer != null) m_DbViewer.RightsChanged();
        }

        public static void Connect()
        {
            // Only valid from Offline, and only after DbMain.StoreAndSave succeeds; the attempt
            // then runs with a fresh dialog log.
            if (m_Mode != DbMode.Offline) return;

            if (!DbMain.StoreAndSave()) return;

            StartCommunication(true);
        }

        public static void Disconnect()
        {
            // Only valid from OfflineConnected. Once the save check passes, communication stops
            // and the database is disconnected; the resulting Disconnect event moves the mode back
            // to Offline.
            if (m_Mode != DbMode.OfflineConnected) return;

            if (DbMain.CheckSaved())
            {
                StopCommunication();
                DbMain.Disconnect();
            }
        }

        /// <summary>
        /// Shows an optional database error line and a fatal error, marks the attempt ended,
        /// enables manual retry and stops communication; the mode is left unchanged.
        /// </summary>
        public static void FatalDbError(string err)
        {
            if (err != null)
            {
                m_Connecting.LogInfo(EInfoType.Info, err, false);
            }
            m_Connecting.LogInfo(EInfoType.Error, "WRAPPER_FATAL_ERROR", true);
            m_Connecting.LogInfo(EInfoType.TimeRemain, "WRAPPER_ENDED", true);
            m_TryAgainEnabled = true;
            m_Connecting.TryAgainEnabled(m_TryAgainEnabled);

            StopCommunication();
        }

        /// <summary>
        /// Stops communication at the user's request, logs it as a disconnect and enables manual
        /// retry, but no automatic countdown.
        /// </summary>
        public static void CancelCommunication()
        {
            StopCommunication();
            AddStatus("WRAPPER_DISCONNECTED");
            m_Connecting.LogInfo(EInfoType.Disconnected, null, false);
            m_Connecting.LogInfo(EInfoType.TimeRemain, "WRAPPER_DISCONNECTED", true);
            m_TryAgainEnabled = true;
            m_Connecting.TryAgainEnabled(m_TryAgainEnabled);
            m_TryAgainTimer.Enabled = false;
        }

        /// <summary>
        /// Reports a failed login to the login screen, stops communication and leaves manual retry
        /// enabled.
        /// </summary>
        public static void NotAuthenticated()
        {
            WrapperMain.LoginInfoEvent(LoginState.UnsuccesfullTryToLog, null);
            StopCommunication();
            m_Connecting.LogInfo(EInfoType.TimeRemain, "WRAPPER_ENDED", true);
            m_TryAgainEnabled = true;
            m_Connecting.TryAgainEnabled(m_TryAgainEnabled);
            AddStatus("WRAPPER_ENDED");

        }

        /// <summary>
        /// Takes the first run of five dot-separated numbers from the external version text. "v
        /// 2.1.0.7.15 build" gives "2.1.0.7.15", while a four-part version gives null. Group 0 is
        /// the whole match.
        /// </summary>
        public static string GetStringVersion()
        {
            string s = WrapperExternal.GetVersion();
            Regex re = new Regex(@"[0-9]+\.[0-9]+\.[0-9]+\.[0-9]+\.[0-9]+");
            Match m = re.Match(s);
            if (!m.Success) return null;
            if (m.Groups == null || m.Groups.Count <= 0) return null;
            return m.Groups[0].Value;
        }

        public static int[] GetIntVersion()
        {
            string s = GetStringVersion();
            if (s == null) return null;
            return ParseVersion(s);
        }

        /// <summary>
        /// Splits on dots and parses each part, so "2.1.0.7.15" becomes {2, 1, 0, 7, 15}. A part
        /// that is not a valid int makes int.Parse throw.
        /// </summary>
        public static int[] ParseVersion(string version)
        {
            string[] parts = version.Split(new char[] { '.' });
            int[] res = new int[parts.Length];
            for (int i = 0; i < parts.Length; i++)
            {
                res[i] = int.Parse(parts[i]);
            }
            return res;
        }

        public static void SetActDbVersion(string version)
        {
            // Nothing is recorded while no device is active.
            if (m_ActDevice != null)
            {
                m_ActDevice.SetLastDbVersion(version);
            }
        }
    }
}

/*
 * Acts as the WPF counterpart of AppMainForm. Its properties read and write static fields of
 * AppMain and WrapperMain, so all instances share the same values, which should be set before
 * Init. Init subscribes to the Wrapper's info events and then starts AppMain through InitWPF. From
 * then on, every mode change the Wrapper reports is passed on through ModeChanged with the current
 * mode.
 */
using System.Windows;
using CommonUtils;
using Wrapper;
using Wrapper.TracePrint;

namespace CommonAppAPI.WPF
{
    /// <summary>
    /// Main application object of a WPF program: the file names and components of AppMain,
    /// starts AppMain and the Wrapper (AppMain.InitWPF) and reports the Wrapper's mode changes.
    /// </summary>
    public class AppMainWindow
    {
        public delegate void ModeChangedDel(DbMode mode);
        /// <summary>
        /// Raised with WrapperMain.Mode each time the Wrapper reports ModeChanged.
        /// </summary>
        public event ModeChangedDel ModeChanged;

        public string HelpFileName
        {
            get { return AppMain.m_HelpFileName; }
            set { AppMain.m_HelpFileName = value; }
        }

        public string HixFileName
        {
            get { return AppMain.m_HixFileName; }
            set { AppMain.m_HixFileName = value; }
        }

        public string IniFileName
        {
            get { return AppMain.m_IniFileName; }
            set { AppMain.m_IniFileName = value; }
        }

        public string LangFileName
        {
            get { return AppMain.m_LangFileName; }
            set { AppMain.m_LangFileName = value; }
        }

        public WrapperComponent WrapperComponents
        {
            get { return AppMain.WrapperComponents; }
            set { AppMain.WrapperComponents = value; }
        }

        public bool ShowAuthenticationDialog
        {
            get { return WrapperMain.ShowAuthenticationDialog; }
            set { WrapperMain.ShowAuthenticationDialog = value; }
        }

        /// <summary>
        /// Static, unlike the other properties, although all of them reach process-wide state.
        /// </summary>
        public static DebugOutput DebugOutput
        {
            get { return WrapperMain.DebugOutput; }
            set { WrapperMain.DebugOutput = value; }
        }

        public void Init(AppStorage appStorage, FrameworkElement parent, Window mainWindow, TraceMain traceMain, string startParam)
        {
            // Subscribed before InitWPF, so a mode change reported during start-up also reaches
            // ModeChanged.
            WrapperMain.InfoEventDelegate += new WrapperInfoEventDel(WrapperMain_InfoEvent);
            AppMain.InitWPF(appStorage, traceMain, startParam);
        }

        void WrapperMain_InfoEvent(WrapperInfoEvent ev, params object[] pars)
        {
            // Other event kinds are ignored, and the null check skips the call when nobody
            // listens.
            if (ev == WrapperInfoEvent.ModeChanged && ModeChanged != null)
                ModeChanged(WrapperMain.Mode);
        }
    }
}

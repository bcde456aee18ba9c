/*
 * Bootstraps a desktop app and holds its shared state in static fields: Init creates the config
 * directory, loads language data and help data from next to the entry assembly, starts the wrapper
 * layer, and loads the AppPref settings XML from the config path. If that XML cannot be read,
 * settings come from a legacy-format upgrade, or else from a fresh AppPref marked firstRun. Init
 * must run before SetMainForm, SaveAll or ShowHelp, because they read m_AppPref and m_AppStorage.
 * SetMainForm restores saved window geometry onto the main form, and SaveAll captures it back and
 * serializes the settings. Language switches raised by National are re-raised through
 * LanguageChanged.
 */
using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Windows.Markup;
using System.Xml;
using System.Xml.Serialization;
using CommonUtils;
using CommonUtils.Proxies;
using System.Xml.XPath;

namespace CommonAppAPI
{
	public static class AppMain
	{
        /// <summary>
        /// The settings file is resolved through the AppStorage config path, while the language and
        /// help-data files are read from the entry assembly's directory.
        /// </summary>
        public static string m_IniFileName = "App.xml";
        public static string m_LangFileName = "Lang.ini";
        public static string m_HixFileName = "Hix.ml";
        public static string m_ViewsFileName = "Views.xml";
        public static string m_CustomConfigsFileName = "CustomConfigs.xml";

        /// <summary>
        /// Used by the parameterless ShowHelp and placed under Help/&lt;language&gt;/ before
        /// reaching HelpService.
        /// </summary>
        public static string m_HelpFileName = "index.html";

        /// <summary>
        /// Assigned only in Init, and then used by both Init and SaveAll to build the settings file
        /// path.
        /// </summary>
        private static AppStorage m_AppStorage = null;

		/// <summary>
		/// Set by LoadSettings, which never leaves it null when the fields start out unset, so
		/// later readers can dereference it.
		/// </summary>
		public static AppPref m_AppPref;
		/// <summary>
		/// Set by LoadHelpSettings, which falls back to a default instance; InitWinForms hands its
		/// HelpHandler to DbBasicView.
		/// </summary>
		public static HelpPref m_HelpPref;
        /// <summary>
        /// When false, SetMainForm only records the form and leaves its position, size and window
        /// state untouched.
        /// </summary>
        internal static bool m_SolveSize = true;

		/// <summary>
		/// Written by SetMainForm and read by SaveMainForm, so a form must be set before SaveAll is
		/// called with saveMainForm true.
		/// </summary>
		public static CommonForm m_MainForm = null;

        public static event National.LanguageChanged LanguageChanged;

        private static Wrapper.WrapperComponent m_WrapperComponents;
        /// <summary>
        /// Must be assigned before Init, because Init passes the current value to WrapperMain.Init.
        /// </summary>
        public static Wrapper.WrapperComponent WrapperComponents
        {
            get { return AppMain.m_WrapperComponents; }
            set { AppMain.m_WrapperComponents = value; }
        }

        /// <summary>
        /// The order matters: the wrapper starts before the settings load, and the saved language
        /// is overridden by a post-installation language when one exists. Help data loads last.
        /// </summary>
        internal static void Init(AppStorage appStorage, Wrapper.TracePrint.TraceMain TraceMain, string startParam)
        {
            m_AppStorage = appStorage;

            // Ensure configuration directory exists
            if (!Directory.Exists(m_AppStorage.GetConfigPath()))
                Directory.CreateDirectory(m_AppStorage.GetConfigPath());

            // Language and help files come from the executable's folder, not from the writable
            // config folder.
            var assembly = Assembly.GetEntryAssembly();
            string path = Path.GetDirectoryName(assembly.Location);

            // Load and apply language settings
            National.LoadLanguages(Path.Combine(path, m_LangFileName));

            // Configure TraceMain
            if (TraceMain != null)
                TraceMain.IniFileName = "TraceMain.xml";

            Wrapper.WrapperMain.Init(appStorage, m_WrapperComponents, TraceMain, startParam);

            // Load the app settings
            LoadSettings(m_AppStorage.GetConfigFilePath(m_IniFileName));

            String SavedLanguage = null;
            // A language recorded at installation takes precedence over the one in the settings
            // file.
            if (National.GetPostInstallationLanguage(m_AppStorage, out SavedLanguage))
                m_AppPref.m_Language = SavedLanguage;

            // The handler is subscribed before SwitchLanguage, so any OnLanguageChanged raised by
            // this first switch is already forwarded to LanguageChanged.
            National.OnLanguageChanged += new National.LanguageChanged(National_OnLanguageChanged);
            National.SwitchLanguage(m_AppPref.m_Language);

            // Load help file data
            LoadHelpSettings(Path.Combine(path, m_HixFileName));
        }

        /// <summary>
        /// Runs the shared Init, then pushes the help handler and two display flags from the loaded
        /// settings into DbBasicView; Init guarantees both preference objects exist by this point.
        /// </summary>
        public static void InitWinForms(AppStorage appStorage, Wrapper.TracePrint.TraceMain TraceMain, string startParam)
        {
            Init(appStorage, TraceMain, startParam);

            // -------------------------------------------------------------------------- DbBasicView
            Wrapper.DbBasicView.InitHelpHandler(new EventHandler(m_HelpPref.HelpHandler));
            Wrapper.DbBasicView.ShowBasicViewName(m_AppPref.m_ShowBasicViewName);
            Wrapper.DbBasicView.ShowVisiblePar(m_AppPref.m_ShowVisiblePar);
        }

        public static void InitWPF(AppStorage appStorage, Wrapper.TracePrint.TraceMain TraceMain, string startParam)
        {
            Init(appStorage, TraceMain, startParam);
        }

        /// <summary>
        /// The null check covers the case where nobody has subscribed to LanguageChanged, because
        /// invoking a null event throws.
        /// </summary>
        private static void National_OnLanguageChanged(string lang_id)
        {
            if (LanguageChanged != null)
            {
                LanguageChanged(lang_id);
            }
        }

        #region Settings, file handling

        /// <summary>
        /// Load settings from path.
        /// </summary>
        /// <param name="fileName"></param>
        public static void LoadSettings(String fileName)
        {
            // The file is tried in up to three ways: normal deserialization, then on any exception
            // a legacy upgrade if the file exists, then a new AppPref with firstRun set. If the
            // file is missing and m_AppPref already holds a value, that value is kept and firstRun
            // is not set.
            var ser = new XmlSerializer(typeof(AppPref));
            try
            {
                using (Stream stream = new FileStream(fileName, FileMode.Open, FileAccess.Read))
                {
                    m_AppPref = (AppPref)ser.Deserialize(stream);
                }
            }
            catch
            {
                if (File.Exists(fileName))
                {
                    m_AppPref = UpgradeSettings(fileName);
                }
            }

            if (m_AppPref == null)
            {
                m_AppPref = new AppPref();
                // This is definitely the first time being run since no settings existed.
                m_AppPref.firstRun = true;
            }

            // Example: a StartView of Tree_Speakers becomes TREE_ZONES_WPF because that test
            // ignores case, whereas TREE_ZONES and TREE_SESSIONS are mapped only on an exact
            // match.
            ResolveDepricatedValues(m_AppPref);
        }

        /// <summary>
        /// Changes values that are deprecated to their current counterparts
        /// </summary>
        private static void ResolveDepricatedValues(AppPref appPref)
        {
            // TREE_ZONES and TREE_SPEAKERS are depricated and have been replaced by WPF versions
            if (appPref.m_StartView == "TREE_ZONES" || appPref.m_StartView.ToLower() == "TREE_SPEAKERS".ToLower())
            {
                appPref.m_StartView = "TREE_ZONES_WPF";
            }

            // TREE_SESSIONS is depricated and has been replaced by a WPF version
            if (appPref.m_StartView == "TREE_SESSIONS")
            {
                appPref.m_StartView = "TREE_SESSIONS_WPF";
            }
        }

        /// <summary>
        /// Loads the help file
        /// </summary>
        /// <param name="fileName"></param>
        public static void LoadHelpSettings(String fileName)
        {
            // Every read or parse failure is swallowed; a default HelpPref is used only if no
            // instance already exists.
            var ser = new XmlSerializer(typeof(HelpPref));
            try
            {
                using (Stream stream = new FileStream(fileName, FileMode.Open, FileAccess.Read))
                {
                    m_HelpPref = (HelpPref)ser.Deserialize(stream);
                }
            }
            catch
            {
            }

            if (m_HelpPref == null)
            {
                m_HelpPref = new HelpPref();
            }
        }

        /// <summary>
        /// Determines if any point of the rectangle is visible on the screen
        /// </summary>
        /// <param name="rect"></param>
        /// <returns></returns>
        private static bool IsVisibleOnAnyScreen(Rectangle rect)
        {
            // A single overlapping pixel counts as visible. WorkingArea excludes taskbars, so a
            // window that lies wholly under a taskbar is treated as off-screen.
            foreach (Screen screen in Screen.AllScreens)
            {
                if (screen.WorkingArea.IntersectsWith(rect))
                {
                    return true;
                }
            }
            return false;
        }
        
        /// <summary>
        /// Gets the point in the center of the current screen.
        /// </summary>
        /// <returns></returns>
        private static Point GetScreenCenter() {
            // Stays at (0,0) if the mouse lies on no screen's bounds.
            Point screenCenter = new Point();
            Screen currentScreen = null;
            // Determine what monitor the mouse is hovering over
            foreach (Screen screen in Screen.AllScreens)
            {
                Rectangle bounds = screen.Bounds;
                if (bounds.Contains(Form.MousePosition))
                { 
                    currentScreen = screen;
                    break;
                }
            }

            if (currentScreen != null)
            {
                // Determine where the center of the screen is
                Rectangle bounds = currentScreen.Bounds;
                // Example: a screen at X=1920, Y=0 with a size of 1920x1080 gives a centre of
                // (2880,540).
                screenCenter = new Point((bounds.Width / 2) + currentScreen.Bounds.X, (currentScreen.Bounds.Height / 2) + currentScreen.Bounds.Y);
            }

            return screenCenter;
        }

        /// <summary>
        /// Stores the MainForm info.
        /// </summary>
        /// <param name="form"></param>
        public static void SetMainForm(CommonForm form)
        {
            // Geometry is applied only when m_SolveSize is set and a width was saved; a width of 0
            // means no stored geometry, so the form keeps its own.
            m_MainForm = form;
            Wrapper.WrapperMain.MainForm = form;

            if (m_SolveSize)
            {
                if (m_AppPref.m_MainSizeX != 0)
                {
                    CommonForm.WindowStateEnum windowState = m_AppPref.m_IsMaximized ? CommonForm.WindowStateEnum.Maximized : CommonForm.WindowStateEnum.Normal;
                    Point point = new Point(m_AppPref.m_MainX, m_AppPref.m_MainY);
                    Size size = new Size(m_AppPref.m_MainSizeX, m_AppPref.m_MainSizeY);
                    Rectangle rect = new Rectangle(point, size);

                    // On later runs the saved rectangle is restored only if some screen shows it;
                    // otherwise Windows picks the position.
                    if (!m_AppPref.firstRun)
                    {
                        if (!IsVisibleOnAnyScreen(rect))
                        { // forget the location and size, go with Windows defaults
                            form.StartPosition = FormStartPosition.WindowsDefaultLocation;
                        }
                        else
                        {
                            form.Location = point;
                            form.Size = size;
                        }
                    }
                    else
                    { // center window on the middle of the current screen.
                        // Example: a centre of (960,540) with a saved size of 800x600 puts the
                        // top-left corner at (560,240), which centres the window.
                        Point screenCenter = GetScreenCenter();
                        // create an adjusted location point that will top and left portion of the application to the center of the current screen
                        form.Location = new Point(screenCenter.X - (size.Width / 2), screenCenter.Y - (size.Height / 2));
                        // set size
                        form.Size = size;

                    }
                    // The state is set after Location and Size, so the normal bounds are already
                    // in place underneath a maximized window.
                    m_MainForm.WindowState = windowState;
                }
            }
        }

		/// <summary>
		/// Stores the MainForm info.
		/// </summary>
		private static void SaveMainForm()
		{
			// The maximized flag is recorded first, and then the form is forced back to Normal so
			// that Location and Size report its normal bounds rather than the maximized ones. This
			// leaves the form in the Normal state.
			m_AppPref.m_IsMaximized = m_MainForm.WindowState == CommonForm.WindowStateEnum.Maximized;
            if (m_MainForm.WindowState != CommonForm.WindowStateEnum.Normal)
                m_MainForm.WindowState = CommonForm.WindowStateEnum.Normal;
			m_AppPref.SetLocation(m_MainForm.Location.X, m_MainForm.Location.Y);
			m_AppPref.SetSize(m_MainForm.Size.Width, m_MainForm.Size.Height);
		}

        /// <summary>
        /// Pass false when no window geometry should be captured, for example when no main form has
        /// been set, because SaveMainForm dereferences m_MainForm.
        /// </summary>
        public static void SaveAll(Boolean saveMainForm = true)
        {
            if (saveMainForm)
            {
                SaveMainForm();
            }

            SaveSettings(m_AppStorage.GetConfigFilePath(m_IniFileName));
        }


        /// <summary>
        /// Save settings to path.
        /// </summary>
        /// <param name="fileName"></param>
        public static void SaveSettings(String fileName)
        {
            var ser = new XmlSerializer(typeof(AppPref));
            // FileMode.Create replaces any existing file, so each save writes a complete XML
            // document in the format LoadSettings reads back.
            Stream stream = new FileStream(fileName, FileMode.Create);

            ser.Serialize(stream, m_AppPref);

            stream.Close();
        }

        #endregion Settings, file handling

        public static void ShowHelp(string helpFile)
        {
            //Note that for whatever reason the lang data from the Help file is backwards.  The english lang file is 'Fi'
            //In order to determine that 'fi' is english, we have to check if DB lang id is 'fi', and if so, set lang id to 'en'
            String langID = m_AppPref.m_Language == "Fi" ? "En" : m_AppPref.m_Language;
            //Show Help using our string into the HelpService, which requires pathname without the 
            //application name or path.
            HelpService.ShowHelp(Path.Combine("Help", langID, helpFile));
        }

        public static void ShowHelp()
        {
            ShowHelp(m_HelpFileName);
        }

        #region Version Upgrades

        /// <summary>
        /// Attempts to upgrade settings files saved in older versions of the program
        /// </summary>
        /// <param name="file"></param>
        private static AppPref UpgradeSettings(string file)
        {
            // Reads a legacy document whose root element is UserPref and copies each known child
            // field that is present; absent fields keep AppPref defaults. A readable document with
            // some other root returns a default AppPref, and LoadSettings keeps that without
            // setting firstRun.
            AppPref appPref = new AppPref();

            FileStream fileStream = null;
            XmlReader xmlReader = null;
            try
            {
                fileStream = new FileStream(file, FileMode.Open, FileAccess.Read);
                xmlReader = XmlReader.Create(fileStream);
                XPathDocument doc = new XPathDocument(xmlReader);
                XPathNavigator navigator = doc.CreateNavigator();

                // From Version Hix 1.3.30b7 to Hix 1.3.30b
                if (navigator.MoveToChild("UserPref", ""))
                {
                    // Each successful MoveToChild moves the navigator onto that child, and
                    // MoveToParent returns it to UserPref, so the next lookup searches siblings.
                    // Without that step, later fields would be looked for inside the previous
                    // child.
                    if (navigator.MoveToChild("m_ShowBasicViewName", ""))
                    {
                        // Convert.ToBoolean accepts True or false in any case but throws on values
                        // such as 1, and a throw discards the whole upgrade.
                        appPref.m_ShowBasicViewName = Convert.ToBoolean(navigator.Value);
                        navigator.MoveToParent();
                    }
                    if (navigator.MoveToChild("m_ShowVisiblePar", ""))
                    {
                        appPref.m_ShowVisiblePar = Convert.ToBoolean(navigator.Value);
                        navigator.MoveToParent();
                    }
                    if (navigator.MoveToChild("m_Language", ""))
                    {
                        appPref.m_Language = navigator.Value;
                        navigator.MoveToParent();
                    }
                    if (navigator.MoveToChild("m_MainX", ""))
                    {
                        appPref.m_MainX = Convert.ToInt32(navigator.Value);
                        navigator.MoveToParent();
                    }
                    if (navigator.MoveToChild("m_MainY", ""))
                    {
                        appPref.m_MainY = Convert.ToInt32(navigator.Value);
                        navigator.MoveToParent();
                    }
                    if (navigator.MoveToChild("m_MainSizeX", ""))
                    {
                        appPref.m_MainSizeX = Convert.ToInt32(navigator.Value);
                        navigator.MoveToParent();
                    }
                    if (navigator.MoveToChild("m_MainSizeY", ""))
                    {
                        appPref.m_MainSizeY = Convert.ToInt32(navigator.Value);
                        navigator.MoveToParent();
                    }
                    if (navigator.MoveToChild("m_StartView", ""))
                    {
                        appPref.m_StartView = navigator.Value;
                        navigator.MoveToParent();
                    }
                    if (navigator.MoveToChild("m_ShowDebugTexts", ""))
                    {
                        appPref.m_ShowDebugTexts = Convert.ToBoolean(navigator.Value);
                        navigator.MoveToParent();
                    }
                    if (navigator.MoveToChild("m_XmlDebugType", ""))
                    {
                        appPref.m_XmlDebugType = Convert.ToInt32(navigator.Value);
                        navigator.MoveToParent();
                    }
                    if (navigator.MoveToChild("m_XmlDebugTab", ""))
                    {
                        appPref.m_XmlDebugTab = Convert.ToInt32(navigator.Value);
                        navigator.MoveToParent();
                    }
                    if (navigator.MoveToChild("m_MainTabControlPosition", ""))
                    {
                        appPref.m_MainTabControlPosition = Convert.ToInt32(navigator.Value);
                        navigator.MoveToParent();
                    }
                }
            }
            catch
            {
                // Any XML or conversion error drops the partly filled object, so LoadSettings
                // falls back to a new AppPref marked firstRun.
                appPref = null;
            }
            finally
            {
                // Both are closed here whether or not reading succeeded; the reader is closed
                // before the stream it reads from.
                if (xmlReader != null)
                {
                    xmlReader.Close();
                }
                if (fileStream != null)
                {
                    fileStream.Close();
                }
            }

            return appPref;
        }

        #endregion Version Upgrades
	}
}

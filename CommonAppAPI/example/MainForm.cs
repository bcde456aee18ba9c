/*
 * Builds the example main window. It creates the File, Trace and Help menus from CommonAppAPI's
 * item classes and adds the tool, menu and status strips. It then registers the login form with
 * the Wrapper and starts everything through AppMainForm.Init. The strips must be in Controls
 * before Init, because Init finds them by scanning the form's controls.
 */
using System.Windows.Forms;
using CommonAppAPI;
using CommonAppAPI.WinForms;
using CommonUtils;
using Wrapper;
using Wrapper.TracePrint;

[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Tests")]

namespace CommonAppAPIExample
{
    /// <summary>
    /// Main window: the three strips of CommonAppAPI, an AppMainForm that runs them and a TraceMain.
    /// </summary>
    public class MainForm : Form
    {
        internal AppMenuStrip m_MenuStrip = new AppMenuStrip();
        internal AppToolStrip m_ToolStrip = new AppToolStrip();
        internal AppStatusStrip m_StatusStrip = new AppStatusStrip();
        internal AppMainForm m_AppMainForm = new AppMainForm();
        internal TraceMain m_TraceMain = new TraceMain();
        internal LoginForm m_LoginForm = new LoginForm();

        public MainForm(AppStorage storage)
        {
            Text = "CommonAppAPI example";
            StartPosition = FormStartPosition.Manual;

            ToolStripMenuItem language = new AppMenuStrip.Language();
            language.DropDownItems.AddRange(new ToolStripItem[] { new AppToolStrip.English(), new AppToolStrip.Czech() });
            ToolStripMenuItem file = new ToolStripMenuItem("File");
            // Tags are language keys: when the language changes, AppMainForm replaces the text of
            // each tagged item, including the nested ones.
            file.Tag = "MAIN_MENU_FILE";
            file.DropDownItems.AddRange(new ToolStripItem[] {
                new AppMenuStrip.Connect(), new AppMenuStrip.Disconnect(), new AppMenuStrip.Logout(), new ToolStripSeparator(),
                new AppMenuStrip.SaveData(), new AppMenuStrip.Undo(), new ToolStripSeparator(),
                new AppMenuStrip.Settings(), language, new ToolStripSeparator(), new AppMenuStrip.Close() });
            ToolStripMenuItem trace = new ToolStripMenuItem("Trace");
            trace.Tag = "MAIN_MENU_TRACE";
            trace.DropDownItems.AddRange(new ToolStripItem[] {
                new AppMenuStrip.TraceLoadFromFile(), new AppMenuStrip.TraceAppendFromFile(),
                new AppMenuStrip.TraceSaveToFile(), new AppMenuStrip.TraceAnalyzer() });
            m_MenuStrip.Items.AddRange(new ToolStripItem[] { file, trace, new AppMenuStrip.Help() });
            m_ToolStrip.FillDefaults = true;
            Controls.Add(m_ToolStrip);
            Controls.Add(m_MenuStrip);
            Controls.Add(m_StatusStrip);
            MainMenuStrip = m_MenuStrip;

            // Set before Init, which starts AppMain and the Wrapper, so the login form is already
            // known to them.
            WrapperMain.ILogin = m_LoginForm;
            // The flags are combined with |, so both the Trace and Db components are enabled.
            AppMain.WrapperComponents = WrapperComponent.Trace | WrapperComponent.Db;
            AppMainFormInitParams initParams = new AppMainFormInitParams();
            initParams.appStorage = storage;
            initParams.mainForm = this;
            initParams.TraceMain = m_TraceMain;
            // An empty start parameter is passed on to AppMain.InitWinForms.
            initParams.startParam = "";
            m_AppMainForm.Init(initParams);
        }
    }
}

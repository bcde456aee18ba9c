/*
 * Drives a WinForms program through AppMain and the Wrapper. Init links the strips it finds on the
 * form to this object, hands the status labels to WrapperMain, subscribes to mode and language
 * events and starts AppMain. After that, mode changes reset which strip items are visible and
 * enabled, and language changes retranslate the tagged items. The public command methods forward
 * to WrapperMain, DbMain, the trace objects or small dialogs, and closing the main form saves
 * everything and exits the Wrapper. Init must run after the strips are added to the form and
 * before any command.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Serialization;
using CommonUtils;
using CommonUtils.Proxies;
using Wrapper;

[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Tests")]

namespace CommonAppAPI.WinForms
{
    /// <summary>
    /// Bit flags: Local | Remote (3) makes Save and Undo act on both stores, the local one first.
    /// </summary>
    [Flags]
    public enum AppSaveDataType
    {
        None = 0,
        Local = 1,
        Remote = 2
    }

    /// <summary>
    /// Main application object of a WinForms program: starts AppMain and the Wrapper for the main form,
    /// carries out the commands of the strips on it and keeps them in step with the Wrapper's mode.
    /// </summary>
    public class AppMainForm : Component
    {
        /// <summary>
        /// Starts in the login mode until Init calls SetMode with the Wrapper's mode.
        /// </summary>
        internal int m_AppMode = AppMode.Login;
        internal AppMainFormInitParams m_Params;
        internal AppMenuStrip m_MenuStrip;
        internal AppToolStrip m_ToolStrip;
        /// <summary>
        /// Init turns on Multiselect here, so several trace files can be loaded or appended at
        /// once.
        /// </summary>
        internal OpenFileDialog m_OpenTraceDialog = new OpenFileDialog();
        internal SaveFileDialog m_SaveTraceDialog = new SaveFileDialog();

        public void Init(AppMainFormInitParams initParams)
        {
            m_Params = initParams;
            m_OpenTraceDialog.Multiselect = true;
            // Only direct children of parent are scanned, or of mainForm when parent is null, so
            // strips nested in panels are not found; if there are two strips of one kind, the
            // later one is kept.
            foreach (Control control in (initParams.parent ?? initParams.mainForm).Controls)
            {
                if (control is AppMenuStrip)
                    (m_MenuStrip = (AppMenuStrip)control).AppMainForm = this;
                if (control is AppToolStrip)
                    (m_ToolStrip = (AppToolStrip)control).AppMainForm = this;
                if (control is AppStatusStrip)
                {
                    WrapperMain.PbxInfoControl = ((AppStatusStrip)control).StatusLabel;
                    WrapperMain.ModeInfoControl = ((AppStatusStrip)control).ModeLabel;
                    WrapperMain.ViewsCountInfoControl = ((AppStatusStrip)control).LoadLabel;
                }
            }
            // Subscribed before InitWinForms, so mode changes during start-up already update the
            // strips.
            WrapperMain.InfoEventDelegate += new WrapperInfoEventDel(WrapperMain_InfoEvent);
            AppMain.LanguageChanged += new National.LanguageChanged(AppMain_LanguageChanged);

            AppMain.InitWinForms(initParams.appStorage, initParams.TraceMain, initParams.startParam);
            AppMain.SetMainForm(new CommonForm(initParams.mainForm));
            // Save and exit are tied to the closing event, so the Close command and the window's
            // own close button take the same path.
            initParams.mainForm.FormClosing += new FormClosingEventHandler(mainForm_FormClosing);
            // Applies the mode in force after start-up, whether or not an event reported it.
            SetMode(WrapperMain.Mode);
        }

        void mainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            AppMain.SaveAll();
            WrapperMain.Exit();
        }

        void AppMain_LanguageChanged(string lang_id)
        {
            // The language is stored in the preferences before the texts are retranslated, so it
            // is saved with them.
            AppMain.m_AppPref.m_Language = lang_id;
            National.SetTexts(m_Params.mainForm);
            // Only the container's top-level ToolStrips are walked here; SetTexts then recurses
            // into their drop-downs.
            foreach (Control control in (m_Params.parent ?? m_Params.mainForm).Controls)
                if (control is ToolStrip)
                    SetTexts(((ToolStrip)control).Items);
        }

        /// <summary>
        /// Translates the strips' items: their tags are the language keys.
        /// </summary>
        static void SetTexts(ToolStripItemCollection items)
        {
            // Items without a string tag keep their text, but their drop-downs are still visited;
            // for example, the File menu tagged MAIN_MENU_FILE gets that key's text, and then each
            // of its items is done.
            foreach (ToolStripItem item in items)
            {
                if (item.Tag is string)
                    item.Text = National.GetText((string)item.Tag);
                if (item is ToolStripDropDownItem)
                    SetTexts(((ToolStripDropDownItem)item).DropDownItems);
            }
        }

        void WrapperMain_InfoEvent(WrapperInfoEvent ev, params object[] pars)
        {
            if (ev == WrapperInfoEvent.ModeChanged)
                SetMode(WrapperMain.Mode);
        }

        internal void SetMode(DbMode mode)
        {
            // Maps the Wrapper's DbMode to one AppMode value that is shared by both strips.
            m_AppMode = AppMode.GetMode(mode);
            // Either strip may be missing from the form; the tool strip gets only visibility, not
            // the enabled state.
            if (m_MenuStrip != null)
            {
                m_MenuStrip.SetItemsVisibility(m_AppMode);
                m_MenuStrip.SetItemsEnabled(m_AppMode);
            }
            if (m_ToolStrip != null)
                m_ToolStrip.SetItemsVisibility(m_AppMode);
        }

        public void Connect()
        {
            WrapperMain.Connect();
        }

        public void Disconnect()
        {
            WrapperMain.Disconnect();
        }

        public void Logout()
        {
            WrapperMain.Logout();
        }

        public void Save(AppSaveDataType saveDataType)
        {
            // Local maps to DbMain.Save(true) and Remote to Save(false); None calls neither.
            if ((saveDataType & AppSaveDataType.Local) != 0)
                DbMain.Save(true);
            if ((saveDataType & AppSaveDataType.Remote) != 0)
                DbMain.Save(false);
        }

        public void Undo(bool useDialog, AppSaveDataType saveDataType)
        {
            // With useDialog, any answer other than Yes cancels before any data is touched.
            if (useDialog && MessageBox.Show(National.GetText("MAIN_MENU_UNDO_CHANGES") + "?", National.GetText("COMMON_APP_NAME"),
                MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                return;
            if ((saveDataType & AppSaveDataType.Local) != 0)
                DbMain.Undo(true);
            if ((saveDataType & AppSaveDataType.Remote) != 0)
                DbMain.Undo(false);
        }

        public void LoadTraceFromFile()
        {
            // Cancelling leaves the trace as it is; the same dialog object is reused between
            // calls, so it keeps its last file names.
            if (m_OpenTraceDialog.ShowDialog(m_Params.mainForm) == DialogResult.OK)
                m_Params.TraceMain.OfflineLogFromFile(m_OpenTraceDialog);
        }

        public void AppendTraceFromFile()
        {
            if (m_OpenTraceDialog.ShowDialog(m_Params.mainForm) == DialogResult.OK)
                m_Params.TraceMain.AppendLogFromFile(m_OpenTraceDialog);
        }

        public void SaveTraceToFile()
        {
            if (m_SaveTraceDialog.ShowDialog(m_Params.mainForm) == DialogResult.OK)
                m_Params.TraceMain.SaveLogToFile(m_SaveTraceDialog);
        }

        public void ShowTraceAnalyzer()
        {
            Form form = new Form();
            TabControl displayTab = new TabControl();
            displayTab.Dock = DockStyle.Fill;
            form.Controls.Add(displayTab);
            TraceAnalyzerManager manager = new TraceAnalyzerManager();
            manager.DisplayTab = displayTab;
            manager.ProgressBar = new ProgressBar();
            manager.ProgressBar.Dock = DockStyle.Bottom;
            form.Controls.Add(manager.ProgressBar);
            // Only the display tab and progress bar are placed on the form; the settings controls
            // are handed to the manager without being shown.
            manager.SettingsTab = new TabControl();
            manager.SettingsListView = new ListView();
            manager.InitFromForm(m_Params.TraceMain);
            manager.SetAnalyzeMode(TraceAnalyzerMode.Once);
            manager.Start();
            form.Show(m_Params.mainForm);
        }

        public void ShowHelp()
        {
            AppMain.ShowHelp();
        }

        /// <summary>
        /// Shows the settings (AppPref) one per line; OK keeps the edited values and saves them.
        /// </summary>
        public void ShowSettings()
        {
            Form form = new Form();
            form.Text = National.GetText("MAIN_MENU_SETTINGS");
            form.AutoSize = true;
            TableLayoutPanel panel = new TableLayoutPanel();
            panel.ColumnCount = 2;
            panel.AutoSize = true;
            form.Controls.Add(panel);
            Dictionary<FieldInfo, TextBox> boxes = new Dictionary<FieldInfo, TextBox>();
            // Every public instance field of AppPref without XmlIgnore gets a label and a text
            // box, in the order reflection returns them.
            foreach (FieldInfo field in typeof(AppPref).GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                if (field.IsDefined(typeof(XmlIgnoreAttribute), false))
                    continue;
                Label label = new Label();
                label.Text = field.Name;
                label.AutoSize = true;
                TextBox box = new TextBox();
                // Convert.ToString turns a null field value into an empty string.
                box.Text = Convert.ToString(field.GetValue(AppMain.m_AppPref));
                panel.Controls.Add(label);
                panel.Controls.Add(box);
                boxes.Add(field, box);
            }
            Button ok = new Button();
            ok.Text = "OK";
            ok.DialogResult = DialogResult.OK;
            // The button's DialogResult closes the modal form with OK; closing the form any other
            // way discards every edit.
            panel.Controls.Add(ok);
            form.AcceptButton = ok;
            if (form.ShowDialog(m_Params.mainForm) != DialogResult.OK)
                return;
            foreach (KeyValuePair<FieldInfo, TextBox> pair in boxes)
            {
                try
                {
                    // Parses the text back into the field's type, for example "42" into an int
                    // field; text that fails to parse or overflows leaves the old value, and any
                    // other exception propagates.
                    pair.Key.SetValue(AppMain.m_AppPref, Convert.ChangeType(pair.Value.Text, pair.Key.FieldType));
                }
                catch (FormatException)
                {
                }
                catch (OverflowException)
                {
                }
            }
            // Saves once all fields are written, even when some edits were rejected.
            AppMain.SaveAll(false);
        }

        public void Close()
        {
            // This raises the closing event, which saves and exits the Wrapper.
            m_Params.mainForm.Close();
        }
    }
}

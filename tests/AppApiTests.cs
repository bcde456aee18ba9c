/*
 * Each test runs the example WinForms program in a fresh AppDomain and drives it through an
 * AppApiHost proxy created in that domain. The test class constructor deletes App.xml so
 * preferences start from their defaults, and Dispose closes the form and unloads the domain.
 * AppApiHost starts the program on an STA thread, waits for its main form and login form, and then
 * runs every check on the UI thread through Invoke. Commands are found by their Tag across the
 * menu and tool strips. Any modal dialog a command opens is edited and accepted from a timer that
 * ticks on the UI thread.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Serialization;
using CommonAppAPI;
using CommonAppAPI.WinForms;
using CommonAppAPIExample;
using Wrapper;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Runs the example program in an AppDomain of its own (the Wrapper starts once per domain)
    /// and works its main form on the program's UI thread.
    /// </summary>
    public class AppApiHost : MarshalByRefObject
    {
        /// <summary>
        /// Stays null until Start finds the open MainForm; every UI call goes through this form's
        /// handle.
        /// </summary>
        MainForm m_Form;

        public void Start()
        {
            // ExecuteAssembly runs the program's Main in this domain and blocks until the program
            // exits, so it needs a thread of its own; WinForms needs that thread to be STA.
            Thread thread = new Thread(() => AppDomain.CurrentDomain.ExecuteAssembly(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "CommonAppAPIExample.exe")));
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            // Polls every 50 ms, 1200 times at most (about 60 seconds), until the main form is
            // open and has a handle, because Invoke needs the handle.
            for (int i = 0; i < 1200 && (m_Form == null || !m_Form.IsHandleCreated); i++, Thread.Sleep(50))
                m_Form = Application.OpenForms.OfType<MainForm>().FirstOrDefault();
            // Start returns only once the login form shows, so every test begins in Login mode.
            Wait(() => m_Form.m_LoginForm.Visible);
        }

        /// <summary>
        /// Runs f on the form's UI thread and blocks until it returns; Invoke returns object, hence
        /// the cast.
        /// </summary>
        T Ui<T>(Func<T> f) { return (T)m_Form.Invoke(f); }

        void Wait(Func<bool> done)
        {
            // Checks done on the UI thread every 50 ms for about 60 seconds, then gives up with a
            // TimeoutException.
            for (int i = 0; i < 1200; i++, Thread.Sleep(50))
                if (Ui(done))
                    return;
            throw new TimeoutException();
        }

        static IEnumerable<ToolStripItem> All(ToolStripItemCollection items)
        {
            // Flattens depth-first: each item comes before the items of its drop-down, so a menu
            // File holding Exit yields File, Exit.
            return items.Cast<ToolStripItem>().SelectMany(i => new[] { i }.Concat(i is ToolStripDropDownItem ? All(((ToolStripDropDownItem)i).DropDownItems) : new ToolStripItem[0]));
        }

        ToolStripItem Item(string tag)
        {
            // Menu items are searched before tool items; First throws InvalidOperationException
            // when no item has the tag.
            return All(m_Form.m_MenuStrip.Items).Concat(All(m_Form.m_ToolStrip.Items)).First(i => (string)i.Tag == tag);
        }

        /// <summary>Clicks a command and waits till it is done; a modal dialog it opens gets edited and accepted.</summary>
        public void Click(string tag, Action<Form> edit = null)
        {
            Do(Item(tag).PerformClick, edit);
        }

        void Do(Action action, Action<Form> edit)
        {
            // With no dialog to edit, accepted starts true and Wait only waits until no modal form
            // is open.
            bool accepted = edit == null;
            if (edit != null)
                Ui(() =>
                {
                    // The timer must exist before the command runs, because ShowDialog blocks; its
                    // Tick still fires inside the dialog's message loop on the UI thread.
                    System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100, Enabled = true };
                    timer.Tick += delegate
                    {
                        // Until the command has opened a modal form, each tick returns and the
                        // timer keeps ticking every 100 ms.
                        Form dialog = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal);
                        if (dialog == null)
                            return;
                        // Disposing first makes the edit run once per Do; without an AcceptButton
                        // the edit has to close the dialog itself.
                        timer.Dispose();
                        edit(dialog);
                        accepted = true;
                        if (dialog.AcceptButton != null)
                            dialog.AcceptButton.PerformClick();
                    };
                    // The 0 is only there because Ui needs a result type.
                    return 0;
                });
            // BeginInvoke rather than Invoke: a command that shows a modal dialog would block
            // Invoke until the dialog closed.
            m_Form.BeginInvoke(action);
            Wait(() => accepted && !Application.OpenForms.Cast<Form>().Any(f => f.Modal));
        }

        public string[] Window()
        {
            // Location, size, the Connect item's text and the language, all as strings so they
            // cross the domain boundary.
            return Ui(() => new[] { m_Form.Location.ToString(), m_Form.Size.ToString(), Item("MAIN_MENU_CONNECT").Text, AppMain.m_AppPref.m_Language });
        }

        public void MoveAndClose(int x, int y)
        {
            Ui(() => m_Form.Location = new System.Drawing.Point(x, y));
            Click("MAIN_MENU_EXIT");
            // Waits up to about 60 seconds for Exit to dispose the form; the test then reads the
            // saved position from App.xml.
            for (int i = 0; i < 1200 && !m_Form.IsDisposed; i++)
                Thread.Sleep(50);
            if (!m_Form.IsDisposed)
                throw new TimeoutException();
        }

        public void Close()
        {
            // Skipped after MoveAndClose, since Invoke on a disposed form would throw.
            if (!m_Form.IsDisposed)
                Ui(() => { m_Form.Close(); return 0; });
        }

        /// <summary>Visible menu commands, visible but disabled ones, visible tool buttons (tags without MAIN_MENU_).</summary>
        public string[] Commands(DbMode mode)
        {
            return Ui(() =>
            {
                // Sets the mode directly, without a device, so each mode's masks can be checked.
                m_Form.m_AppMainForm.SetMode(mode);
                var menu = All(m_Form.m_MenuStrip.Items).OfType<AppMenuStrip.CmdStripMenuItem>().Where(i => i.Available).ToList();
                var tools = All(m_Form.m_ToolStrip.Items).OfType<AppToolStrip.CmdStripItem>().Where(i => i.Available);
                // Strips the prefix, so MAIN_MENU_SAVE becomes SAVE.
                Func<IEnumerable<ToolStripItem>, string> tags = items => string.Join(" ", items.Select(i => ((string)i.Tag).Replace("MAIN_MENU_", "")));
                // The disabled list is taken from the visible menu items only.
                return new[] { tags(menu), tags(menu.Where(i => !i.Enabled)), tags(tools) };
            });
        }

        public string[] ClickLanguage(string tag)
        {
            Click(tag);
            return Ui(() => new[] { Item("MAIN_MENU_CONNECT").Text, AppMain.m_AppPref.m_Language });
        }

        public bool SetShowVisiblePar(string mainX)
        {
            Click("MAIN_MENU_SETTINGS", dialog =>
            {
                // The dialog's first control is taken as a table of label and editor pairs: a
                // label's text is the field name and the next child edits its value.
                TableLayoutPanel panel = (TableLayoutPanel)dialog.Controls[0];
                Control label = panel.Controls.Cast<Control>().First(c => c.Text == "m_ShowVisiblePar");
                panel.Controls[panel.Controls.GetChildIndex(label) + 1].Text = "True";
                if (mainX != null)
                    panel.Controls[panel.Controls.GetChildIndex(panel.Controls.Cast<Control>().First(c => c.Text == "m_MainX")) + 1].Text = mainX;
            });
            // Read after the dialog was accepted, so it shows whether the edit was applied.
            return Ui(() => AppMain.m_AppPref.m_ShowVisiblePar);
        }

        public string Status()
        {
            // The mode, then the status strip texts joined by "|"; the first item is the views
            // count, empty until set, hence "Login |Login|No device".
            return Ui(() => WrapperMain.Mode + " " + string.Join("|", m_Form.m_StatusStrip.Items.Cast<ToolStripItem>().Select(i => i.Text)));
        }

        public string Login(bool online)
        {
            // Calls Login directly instead of clicking, then waits until the mode leaves Login.
            Ui(() => { m_Form.m_LoginForm.m_Online.Checked = online; m_Form.m_LoginForm.Login(); return 0; });
            Wait(() => WrapperMain.Mode != DbMode.Login);
            return Status();
        }

        public string ViewsCount(int count)
        {
            Ui(() => { WrapperMain.ViewsCountChanged(count); return 0; });
            return Status();
        }

        /// <summary>Clicks a command (OK to a sync question it asks) and waits for the mode it leads to.</summary>
        public string Command(string tag, DbMode mode)
        {
            // Only Connect asks a sync question; OK is clicked among the buttons of the dialog's
            // first control.
            Click(tag, tag != "MAIN_MENU_CONNECT" ? null : (Action<Form>)(dialog => dialog.Controls[0].Controls.OfType<Button>().First(b => b.Text == "OK").PerformClick()));
            Wait(() => WrapperMain.Mode == mode);
            return Status();
        }

        /// <summary>Adds a user row to the database; then clicks Undo or Save (no dialog); rows and unsaved changes after.</summary>
        public string ChangeThen(string tag, decimal id)
        {
            return Ui(() =>
            {
                // Rows.Add relies on the column order, with UserId as the first column.
                System.Data.DataTable users = DbMain.m_ActDb.Tables["ELLELIX_SRVT_USERS"];
                users.Rows.Add(id, "user " + id);
                ((AppMenuStrip.Undo)Item("MAIN_MENU_UNDO_CHANGES")).UseDialog = false;
                Item(tag).PerformClick();
                // Returns whether the row is still there and whether unsaved changes remain, e.g.
                // "False False" after Undo and "True False" after Save.
                return users.Rows.Cast<System.Data.DataRow>().Any(r => (decimal)r["UserId"] == id) + " " + DbMain.m_ActDb.HasChanges();
            });
        }

        /// <summary>Loads a trace file as the Load trace command does with the file its dialog gives.</summary>
        public void LoadTrace(string file)
        {
            // Mono's file dialog does not always accept a file name set from code: the command's dialog is taken as answered.
            Ui(() => { m_Form.m_AppMainForm.m_OpenTraceDialog.FileName = file; m_Form.m_TraceMain.OfflineLogFromFile(m_Form.m_AppMainForm.m_OpenTraceDialog); return 0; });
        }

        /// <summary>Runs the Trace analyzer command; the displays on its window's tabs and its progress over the records.</summary>
        public string TraceAnalyzer()
        {
            // Do waits until no modal form is open; the analyzer window is then taken as the last
            // open form.
            Do(m_Form.m_AppMainForm.ShowTraceAnalyzer, null);
            return Ui(() =>
            {
                Form form = Application.OpenForms.Cast<Form>().Last();
                ProgressBar progress = form.Controls.OfType<ProgressBar>().Single();
                // The display types of the tabs and progress as value/maximum; two loaded records
                // give "RoutingDisplay 2/2".
                return string.Join(" ", form.Controls.OfType<TabControl>().Single().TabPages.Cast<TabPage>().Select(p => p.Controls[0].GetType().Name)) + " " + progress.Value + "/" + progress.Maximum;
            });
        }

        /// <summary>Clicks Help with a stand-in opener on the PATH; returns what it was asked to open.</summary>
        public string ShowHelp(string dir)
        {
            string opened = Path.Combine(dir, "opened");
            // A shell script named xdg-open that writes its first argument to the file opened;
            // chmod makes it executable.
            File.WriteAllText(Path.Combine(dir, "xdg-open"), "#!/bin/sh\necho \"$1\" > " + opened + "\n");
            System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("chmod", "+x " + Path.Combine(dir, "xdg-open")) { UseShellExecute = false }).WaitForExit();
            string path = Environment.GetEnvironmentVariable("PATH");
            // Prepending dir with the Unix ':' separator puts the script ahead of any other
            // xdg-open.
            Environment.SetEnvironmentVariable("PATH", dir + ":" + path);
            Click("MAIN_MENU_HELP");
            // A trailing newline shows echo has finished writing; if the file never appears,
            // ReadAllText below throws FileNotFoundException.
            for (int i = 0; i < 1200 && !(File.Exists(opened) && File.ReadAllText(opened).EndsWith("\n")); i++)
                Thread.Sleep(50);
            // PATH is restored before returning so later tests use the normal opener.
            Environment.SetEnvironmentVariable("PATH", path);
            return File.ReadAllText(opened).Trim();
        }
    }

    /// <summary>Runs alone: WinForms of other tests on other threads of the process can stall the example's UI thread.</summary>
    [CollectionDefinition("AppApi", DisableParallelization = true)]
    public class AppApiCollection { }

    [Collection("AppApi")]
    public class AppApiTests : IDisposable
    {
        /// <summary>
        /// Base directory of the test run, which holds App.xml and the Help folder.
        /// </summary>
        static readonly string Dir = AppDomain.CurrentDomain.BaseDirectory;
        /// <summary>
        /// xUnit makes a new instance for each test, so each test gets its own domain; the same
        /// setup lets it load assemblies from the same base directory.
        /// </summary>
        readonly AppDomain m_Domain = AppDomain.CreateDomain("AppApi", null, AppDomain.CurrentDomain.SetupInformation);
        readonly AppApiHost m_Host;

        public AppApiTests()
        {
            // File.Delete does nothing when App.xml is missing.
            File.Delete(Path.Combine(Dir, "App.xml"));
            // Returns a proxy; each call on m_Host runs in the other domain.
            m_Host = (AppApiHost)m_Domain.CreateInstanceAndUnwrap(typeof(AppApiHost).Assembly.FullName, typeof(AppApiHost).FullName);
        }

        public void Dispose()
        {
            m_Host.Close();
            // Unloading the domain ends the program that Start launched in it.
            AppDomain.Unload(m_Domain);
        }

        static AppPref SavedPref()
        {
            using (Stream stream = File.OpenRead(Path.Combine(Dir, "App.xml")))
                return (AppPref)new XmlSerializer(typeof(AppPref)).Deserialize(stream);
        }

        [Fact]
        public void Start_restores_the_saved_window_and_language_and_Close_saves_them()
        {
            // Written before Start so the program reads these preferences at startup.
            File.WriteAllText(Path.Combine(Dir, "App.xml"), "<AppPref><m_Language>Cz</m_Language><m_MainX>40</m_MainX><m_MainY>30</m_MainY>"
                + "<m_MainSizeX>500</m_MainSizeX><m_MainSizeY>400</m_MainSizeY></AppPref>");
            m_Host.Start();
            Assert.Equal(new[] { "{X=40,Y=30}", "{Width=500, Height=400}", "Připojit", "Cz" }, m_Host.Window());
            m_Host.MoveAndClose(60, 50);
            AppPref pref = SavedPref();
            // The moved position is saved; the width and language stay as they were restored.
            Assert.Equal(new object[] { 60, 50, 500, "Cz" }, new object[] { pref.m_MainX, pref.m_MainY, pref.m_MainSizeX, pref.m_Language });
        }

        /// <summary>
        /// Commands shown in every mode.
        /// </summary>
        const string Rest = "SETTINGS LANGUAGE EXIT LOAD_TRACE APPEND_TRACE SAVE_TRACE TRACE_ANALYZER HELP";

        /// <summary>
        /// Login shows only Rest with SAVE_TRACE disabled; Online adds LOGOUT, SAVE and
        /// UNDO_CHANGES and disables TRACE_ANALYZER.
        /// </summary>
        [Theory]
        [InlineData(DbMode.Login, Rest, "SAVE_TRACE", "LANGS_CS LANGS_EN")]
        [InlineData(DbMode.Online, "LOGOUT SAVE UNDO_CHANGES " + Rest, "TRACE_ANALYZER", "LOGOUT SAVE UNDO_CHANGES LANGS_CS LANGS_EN")]
        public void Commands_are_shown_and_enabled_in_the_modes_their_masks_say(DbMode mode, string menu, string disabled, string tools)
        {
            m_Host.Start();
            Assert.Equal(new[] { menu, disabled, tools }, m_Host.Commands(mode));
        }

        [Fact]
        public void Language_buttons_switch_the_texts_and_the_saved_language()
        {
            m_Host.Start();
            Assert.Equal(new[] { "Připojit", "Cz" }, m_Host.ClickLanguage("LANGS_CS"));
            Assert.Equal(new[] { "Connect", "En" }, m_Host.ClickLanguage("LANGS_EN"));
        }

        [Theory]
        [InlineData(null)]
        [InlineData("99999999999")]
        public void Settings_shows_the_settings_and_keeps_the_edited_ones(string mainX)
        {
            m_Host.Start();
            Assert.True(m_Host.SetShowVisiblePar(mainX));
            Assert.True(SavedPref().m_ShowVisiblePar);
        }

        [Fact]
        public void Status_strip_shows_the_device_the_mode_and_the_views_count()
        {
            m_Host.Start();
            Assert.Equal("Login |Login|No device", m_Host.Status());
            // The views count shows in the first status item.
            Assert.Equal("Login 3|Login|No device", m_Host.ViewsCount(3));
            Assert.Equal("Online 3|Online|Device 'Stand-in device - Local' (127.0.0.1:6992)", m_Host.Login(true));
        }

        [Fact]
        public void Logout_returns_to_the_login_from_online_and_offline()
        {
            m_Host.Start();
            // Offline login shows the device too; Logout returns to Login with no device.
            Assert.Equal("Offline |Offline|Device 'Stand-in device - Local' (127.0.0.1:6992)", m_Host.Login(false));
            Assert.Equal("Login |Login|No device", m_Host.Command("MAIN_MENU_LOGOUT", DbMode.Login));
            Assert.StartsWith("Online", m_Host.Login(true));
            Assert.Equal("Login |Login|No device", m_Host.Command("MAIN_MENU_LOGOUT", DbMode.Login));
        }

        [Fact]
        public void Connect_and_Disconnect_join_and_leave_the_device_offline()
        {
            m_Host.Start();
            m_Host.Login(false);
            Assert.Equal("OfflineConnected |Offline connected|Device 'Stand-in device - Local' (127.0.0.1:6992)", m_Host.Command("MAIN_MENU_CONNECT", DbMode.OfflineConnected));
            Assert.Equal("Offline |Offline|Device 'Stand-in device - Local' (127.0.0.1:6992)", m_Host.Command("MAIN_MENU_DISCONNECT", DbMode.Offline));
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void Undo_drops_and_Save_keeps_the_database_changes(bool online)
        {
            m_Host.Start();
            m_Host.Login(online);
            // A random id from 1000 to 99999; Save uses the next id so its row is not the one Undo
            // dropped.
            int id = new Random().Next(1000, 100000);
            Assert.Equal("False False", m_Host.ChangeThen("MAIN_MENU_UNDO_CHANGES", id));
            Assert.Equal("True False", m_Host.ChangeThen("MAIN_MENU_SAVE", id + 1m));
        }

        /// <summary>
        /// Builds one record in the 12-byte header layout: body length at offset 0 and trace id at
        /// 8, core, tick and the rest zero; "first" gives a 6-byte body with its NUL.
        /// </summary>
        static byte[] TraceRecord(string text)
        {
            byte[] body = System.Text.Encoding.ASCII.GetBytes(text + "\0");
            byte[] head = new byte[12];
            BitConverter.GetBytes((ushort)body.Length).CopyTo(head, 0);
            BitConverter.GetBytes((short)TracePrintGenerated.KerDefinesTraceIds.STRING).CopyTo(head, 8);
            return head.Concat(body).ToArray();
        }

        [Fact]
        public void Trace_analyzer_opens_on_the_loaded_records()
        {
            // A new directory under the temp path for each run, so records from other runs are
            // never loaded.
            string file = Path.Combine(Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "AppApiTrace" + Guid.NewGuid().ToString("N"))).FullName, "trace.bin");
            File.WriteAllBytes(file, TraceRecord("first").Concat(TraceRecord("second")).ToArray());
            m_Host.Start();
            m_Host.LoadTrace(file);
            Assert.Equal("RoutingDisplay 2/2", m_Host.TraceAnalyzer());
        }

        [Fact]
        public void Help_opens_the_help_page_of_the_language()
        {
            string dir = Path.Combine(Path.GetTempPath(), "AppApiHelp" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            m_Host.Start();
            // With App.xml deleted the language is En, so Help opens the English index under the
            // base directory.
            Assert.Equal(Path.Combine(Dir, "Help", "En", "index.html"), m_Host.ShowHelp(dir));
        }
    }
}

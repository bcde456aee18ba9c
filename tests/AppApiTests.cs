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
        MainForm m_Form;

        public void Start()
        {
            Thread thread = new Thread(() => AppDomain.CurrentDomain.ExecuteAssembly(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "CommonAppAPIExample.exe")));
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            for (int i = 0; i < 400 && (m_Form == null || !m_Form.IsHandleCreated); i++, Thread.Sleep(50))
                m_Form = Application.OpenForms.OfType<MainForm>().FirstOrDefault();
            Wait(() => m_Form.m_LoginForm.Visible);
        }

        T Ui<T>(Func<T> f) { return (T)m_Form.Invoke(f); }

        void Wait(Func<bool> done)
        {
            for (int i = 0; i < 400; i++, Thread.Sleep(50))
                if (Ui(done))
                    return;
            throw new TimeoutException();
        }

        static IEnumerable<ToolStripItem> All(ToolStripItemCollection items)
        {
            return items.Cast<ToolStripItem>().SelectMany(i => new[] { i }.Concat(i is ToolStripDropDownItem ? All(((ToolStripDropDownItem)i).DropDownItems) : new ToolStripItem[0]));
        }

        ToolStripItem Item(string tag)
        {
            return All(m_Form.m_MenuStrip.Items).Concat(All(m_Form.m_ToolStrip.Items)).First(i => (string)i.Tag == tag);
        }

        /// <summary>Clicks a command; a modal dialog it opens gets edited and accepted.</summary>
        public void Click(string tag, Action<Form> edit = null)
        {
            m_Form.BeginInvoke((Action)Item(tag).PerformClick);
            if (edit == null)
                return;
            Form dialog = null;
            Wait(() => (dialog = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal)) != null);
            Ui(() => { edit(dialog); dialog.AcceptButton.PerformClick(); return 0; });
        }

        public string[] Window()
        {
            return Ui(() => new[] { m_Form.Location.ToString(), m_Form.Size.ToString(), Item("MAIN_MENU_CONNECT").Text, AppMain.m_AppPref.m_Language });
        }

        public void MoveAndClose(int x, int y)
        {
            Ui(() => m_Form.Location = new System.Drawing.Point(x, y));
            Click("MAIN_MENU_EXIT");
            for (int i = 0; i < 400 && !m_Form.IsDisposed; i++)
                Thread.Sleep(50);
        }

        public void Close()
        {
            if (!m_Form.IsDisposed)
                Ui(() => { m_Form.Close(); return 0; });
        }

        /// <summary>Visible menu commands, visible but disabled ones, visible tool buttons (tags without MAIN_MENU_).</summary>
        public string[] Commands(DbMode mode)
        {
            return Ui(() =>
            {
                m_Form.m_AppMainForm.SetMode(mode);
                var menu = All(m_Form.m_MenuStrip.Items).OfType<AppMenuStrip.CmdStripMenuItem>().Where(i => i.Available).ToList();
                var tools = All(m_Form.m_ToolStrip.Items).OfType<AppToolStrip.CmdStripItem>().Where(i => i.Available);
                Func<IEnumerable<ToolStripItem>, string> tags = items => string.Join(" ", items.Select(i => ((string)i.Tag).Replace("MAIN_MENU_", "")));
                return new[] { tags(menu), tags(menu.Where(i => !i.Enabled)), tags(tools) };
            });
        }

        public string[] ClickLanguage(string tag)
        {
            Click(tag);
            return Ui(() => new[] { Item("MAIN_MENU_CONNECT").Text, AppMain.m_AppPref.m_Language });
        }

        public bool SetShowVisiblePar()
        {
            Click("MAIN_MENU_SETTINGS", dialog =>
            {
                TableLayoutPanel panel = (TableLayoutPanel)dialog.Controls[0];
                Control label = panel.Controls.Cast<Control>().First(c => c.Text == "m_ShowVisiblePar");
                panel.Controls[panel.Controls.GetChildIndex(label) + 1].Text = "True";
            });
            Wait(() => Application.OpenForms.Count == 2);
            return Ui(() => AppMain.m_AppPref.m_ShowVisiblePar);
        }

        /// <summary>Clicks Help with a stand-in opener on the PATH; returns what it was asked to open.</summary>
        public string ShowHelp(string dir)
        {
            string opened = Path.Combine(dir, "opened");
            File.WriteAllText(Path.Combine(dir, "xdg-open"), "#!/bin/sh\necho \"$1\" > " + opened + "\n");
            System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("chmod", "+x " + Path.Combine(dir, "xdg-open")) { UseShellExecute = false }).WaitForExit();
            string path = Environment.GetEnvironmentVariable("PATH");
            Environment.SetEnvironmentVariable("PATH", dir + ":" + path);
            Click("MAIN_MENU_HELP");
            for (int i = 0; i < 100 && !File.Exists(opened); i++)
                Thread.Sleep(50);
            Environment.SetEnvironmentVariable("PATH", path);
            return File.ReadAllText(opened).Trim();
        }
    }

    public class AppApiTests : IDisposable
    {
        static readonly string Dir = AppDomain.CurrentDomain.BaseDirectory;
        readonly AppDomain m_Domain = AppDomain.CreateDomain("AppApi", null, AppDomain.CurrentDomain.SetupInformation);
        readonly AppApiHost m_Host;

        public AppApiTests()
        {
            File.Delete(Path.Combine(Dir, "App.xml"));
            m_Host = (AppApiHost)m_Domain.CreateInstanceAndUnwrap(typeof(AppApiHost).Assembly.FullName, typeof(AppApiHost).FullName);
        }

        public void Dispose()
        {
            m_Host.Close();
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
            File.WriteAllText(Path.Combine(Dir, "App.xml"), "<AppPref><m_Language>Cz</m_Language><m_MainX>40</m_MainX><m_MainY>30</m_MainY>"
                + "<m_MainSizeX>500</m_MainSizeX><m_MainSizeY>400</m_MainSizeY></AppPref>");
            m_Host.Start();
            Assert.Equal(new[] { "{X=40,Y=30}", "{Width=500, Height=400}", "Připojit", "Cz" }, m_Host.Window());
            m_Host.MoveAndClose(60, 50);
            AppPref pref = SavedPref();
            Assert.Equal(new object[] { 60, 50, 500, "Cz" }, new object[] { pref.m_MainX, pref.m_MainY, pref.m_MainSizeX, pref.m_Language });
        }

        const string Rest = "SETTINGS LANGUAGE EXIT LOAD_TRACE APPEND_TRACE SAVE_TRACE TRACE_ANALYZER HELP";

        [Theory]
        [InlineData(DbMode.Login, Rest, "SAVE_TRACE", "LANGS_CS LANGS_EN")]
        [InlineData(DbMode.Online, "LOGOUT SAVE UNDO_CHANGES " + Rest, "TRACE_ANALYZER", "LOGOUT SAVE UNDO_CHANGES LANGS_CS LANGS_EN")]
        [InlineData(DbMode.Offline, "CONNECT LOGOUT SAVE UNDO_CHANGES " + Rest, "SAVE_TRACE TRACE_ANALYZER", "LOGOUT CONNECT SAVE UNDO_CHANGES LANGS_CS LANGS_EN")]
        [InlineData(DbMode.OfflineConnected, "DISCONNECT LOGOUT SAVE UNDO_CHANGES " + Rest, "TRACE_ANALYZER", "LOGOUT DISCONNECT SAVE UNDO_CHANGES LANGS_CS LANGS_EN")]
        [InlineData(DbMode.OfflineTrace, "LOGOUT " + Rest, "SAVE_TRACE TRACE_ANALYZER", "LOGOUT LANGS_CS LANGS_EN")]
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

        [Fact]
        public void Settings_shows_the_settings_and_keeps_the_edited_ones()
        {
            m_Host.Start();
            Assert.True(m_Host.SetShowVisiblePar());
            Assert.True(SavedPref().m_ShowVisiblePar);
        }

        [Fact]
        public void Help_opens_the_help_page_of_the_language()
        {
            string dir = Path.Combine(Path.GetTempPath(), "AppApiHelp" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            m_Host.Start();
            Assert.Equal(Path.Combine(Dir, "Help", "En", "index.html"), m_Host.ShowHelp(dir));
        }
    }
}

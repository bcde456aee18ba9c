/*
 * Tests the Wrapper library end to end against a device answering on 127.0.0.1. One shared fixture
 * starts a background STA thread with a WinForms message loop and a control living on it. Every
 * call into WrapperMain goes through that control's Invoke, so the wrapper's timers and callbacks
 * all run on that one thread. WrapperMain keeps static state across tests, so tests snapshot the
 * login counters first and compare deltas afterwards. WaitFor polls until each asynchronous answer
 * arrives.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using CommonUtils;
using Wrapper;
using Wrapper.TracePrint;
using Xunit;

// WinForms under Mono (libgdiplus) crashes when two threads build controls at once: test classes run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>Config and data in a temp folder.</summary>
    public class TempAppStorage : AppStorage
    {
        /// <summary>
        /// Config and data both resolve into this folder, so everything the wrapper writes stays
        /// inside the fixture's temp directory.
        /// </summary>
        private readonly string m_Dir;
        public TempAppStorage(string dir) : base("Tests", "", "1.0", "Contoso", "Tests", "Tests", AppStorageType.WorkingDir, AppStorageType.WorkingDir) { m_Dir = dir; }
        /// <summary>
        /// Config and data use the same mapping, so a config id and a data id with equal names
        /// point to one file.
        /// </summary>
        public override string GetConfigFilePath(string id) { return Path.Combine(m_Dir, id); }
        public override string GetDataFilePath(string id) { return Path.Combine(m_Dir, id); }
        public override string GetDataPath() { return m_Dir; }
        public override string GetConfigPath() { return m_Dir; }
    }

    /// <summary>The login screen as WrapperMain sees it.</summary>
    public class TestLogin : ILogin
    {
        /// <summary>
        /// Incremented by wrapper callbacks; the fixture is shared, so tests read these before
        /// acting and assert on the difference.
        /// </summary>
        public int Inits, LoggedCount, Failed;
        /// <summary>
        /// Guarded by a lock because the wrapper thread adds while test threads read; States hands
        /// out a copy so callers can enumerate without holding the lock.
        /// </summary>
        private readonly List<LoginState> m_States = new List<LoginState>();
        /// <summary>The states so far (written on the wrapper's thread).</summary>
        public List<LoginState> States { get { lock (m_States) return new List<LoginState>(m_States); } }
        public void AuthenticationFailed() { Failed++; }
        public void OnDevicesImported() { }
        public void Init() { Inits++; }
        public void Logged() { LoggedCount++; }
        public void Exit() { }
        /// <summary>
        /// Only the state is kept; the value argument is dropped.
        /// </summary>
        public void LoginInfoEvent(LoginState state, object value) { lock (m_States) m_States.Add(state); }
        /// <summary>
        /// LogIn sets these on the wrapper thread right before it calls WrapperMain.Login.
        /// </summary>
        public DevicePref ChosenDevice { get; set; }
        public DeviceConnection ChosenDeviceConnection { get; set; }
        public bool ChosenIsOnline { get; set; }
        public bool RememberPasswordFromAuth { get; set; }
    }

    /// <summary>
    /// WrapperMain.Init runs once per process: every test that goes through WrapperMain joins the
    /// "Wrapper" collection. The wrapper lives on its own thread with a message loop (its timers).
    /// </summary>
    public class WrapperFixture : IDisposable
    {
        public readonly TestLogin Login = new TestLogin();
        /// <summary>
        /// Holds the parameter array of each RightsChanged event in arrival order; tests check
        /// element 0 of the last entry (63 for admin, 7 for operator).
        /// </summary>
        public readonly List<object[]> Rights = new List<object[]>();
        public readonly TraceMain Trace = new TraceMain { IniFileName = "TraceMain.xml" };
        /// <summary>
        /// The Guid in "N" form (32 hex digits, no hyphens) gives each run its own folder.
        /// </summary>
        public readonly string Dir = Path.Combine(Path.GetTempPath(), "WrapperCoreTests" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Assigned on the loop thread before ready is set, so the constructor never sees it null.
        /// </summary>
        private Control m_Loop;

        public WrapperFixture()
        {
            Directory.CreateDirectory(Dir);
            // The constructor blocks on this event until the control has a handle; without
            // CreateControl, Invoke could not reach the loop thread.
            ManualResetEvent ready = new ManualResetEvent(false);
            Thread thread = new Thread(() => { m_Loop = new Control(); m_Loop.CreateControl(); ready.Set(); Application.Run(); });
            thread.SetApartmentState(ApartmentState.STA);
            thread.IsBackground = true;
            thread.Start();
            ready.WaitOne();
            // The hooks go in before Init, so events raised during Init already reach Login and
            // Rights.
            Do(() =>
            {
                WrapperMain.ILogin = Login;
                WrapperMain.ShowAuthenticationDialog = false;
                WrapperMain.ShowAuthenticationErrorDialog = false;
                WrapperMain.InfoEventDelegate = (ev, pars) => { if (ev == WrapperInfoEvent.RightsChanged) Rights.Add(pars); };
                WrapperMain.Init(new TempAppStorage(Dir), WrapperComponent.All, Trace, null);
            });
            // Init finishes asynchronously; the first Login.Init call marks the wrapper as ready.
            Assert.True(WaitFor(() => Login.Inits > 0));
        }

        /// <summary>Runs action on the wrapper's thread; its exception is thrown here.</summary>
        public void Do(Action action)
        {
            // An exception arriving wrapped in TargetInvocationException is rethrown as its inner
            // exception with the original stack; any other exception passes through unchanged.
            try { m_Loop.Invoke(action); }
            catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
        }

        public static bool WaitFor(Func<bool> done)
        {
            // Polls every 10 ms for at most 6000 tries, about a minute; the final check counts a
            // success that lands during the last sleep, and false means timeout.
            for (int i = 0; i < 6000 && !done(); i++) Thread.Sleep(10);
            return done();
        }

        /// <summary>Logs in to the stand-in device (at 127.0.0.1:6992) with stored credentials, without the database.</summary>
        public DbMode LogIn(string user, string password, int port = 6992, DeviceTrace trace = DeviceTrace.New)
        {
            // The device's storage is a subfolder of the temp folder; port 6993 is used for the
            // link-error case.
            DevicePref dev = new DevicePref { m_Name = "Office", m_Storage = Path.Combine(Dir, "Office") };
            DeviceConnection con = new DeviceConnection { m_Name = "LAN", m_Port = port, m_UseDb = false, m_UsePassw = true, m_Username = user, m_Trace = trace };
            dev.m_Connections.Add(con);
            Do(() =>
            {
                // The password is encrypted on the wrapper thread before it is stored in the
                // connection.
                con.m_Password = DeviceStorage.EncryptString(password);
                Login.ChosenDevice = dev;
                Login.ChosenDeviceConnection = con;
                Login.ChosenIsOnline = true;
                WrapperMain.Login();
            });
            // A failed login brings back the login screen and calls Init again, so a rise in Inits
            // ends the wait just as Online does.
            int inits = Login.Inits;
            Assert.True(WaitFor(() => WrapperMain.Mode == DbMode.Online || Login.Inits > inits));
            // The empty Invoke lets work already queued on the loop run first, so Mode is read
            // after the transition completes.
            Do(() => { });
            return WrapperMain.Mode;
        }

        public void LogOut()
        {
            // Logout is expected to switch to login mode synchronously, so Mode is checked without
            // waiting.
            Do(() => WrapperMain.Logout());
            Assert.Equal(DbMode.Login, WrapperMain.Mode);
        }

        public void Dispose()
        {
            // ExitThread ends the message loop of the calling thread, so it has to run on the loop
            // thread.
            Do(() => Application.ExitThread());
        }
    }

    /// <summary>
    /// Binds one WrapperFixture instance to every test class marked with the "Wrapper" collection.
    /// </summary>
    [CollectionDefinition("Wrapper")]
    public class WrapperCollection : ICollectionFixture<WrapperFixture> { }

    [Collection("Wrapper")]
    public class WrapperCoreTests
    {
        private readonly WrapperFixture f;
        public WrapperCoreTests(WrapperFixture fixture) { f = fixture; }

        [Fact]
        public void Init_reaches_login_mode_and_inits_the_login_screen()
        {
            Assert.True(WrapperMain.Inited);
            Assert.Equal(DbMode.Login, WrapperMain.Mode);
            Assert.Contains(LoginState.Logouted, f.Login.States);
            // A second Init must throw; Do unwraps the exception so Assert.Throws sees
            // SystemException itself.
            Assert.Throws<SystemException>(() => f.Do(() => WrapperMain.Init(new TempAppStorage(f.Dir), WrapperComponent.All, null, null)));
        }

        [Theory]
        [InlineData("admin123", DbMode.Online)]
        [InlineData("wrong", DbMode.Login)]
        public void Login_authenticates_against_the_device_users(string password, DbMode mode)
        {
            int logged = f.Login.LoggedCount, failed = f.Login.Failed, inits = f.Login.Inits, states = f.Login.States.Count;
            Assert.Equal(mode, f.LogIn("admin", password));
            if (mode == DbMode.Online)
            {
                Assert.Equal(logged + 1, f.Login.LoggedCount);
                Assert.Equal(LoginState.Logged, f.Login.States[f.Login.States.Count - 1]);
                // Admin receives rights value 63; the operator test expects 7.
                Assert.Equal(63, f.Rights[f.Rights.Count - 1][0]);
                Assert.Equal("admin", WrapperMain.ActualUser);
                Assert.Equal(WrapperMain.GetStringVersion(), WrapperMain.GetActDevice().GetLastConnectionVersion());
                f.LogOut();
                // Logging out brings back the login screen, which calls Init exactly once more.
                Assert.Equal(inits + 1, f.Login.Inits);
            }
            else
            {
                Assert.Equal(failed + 1, f.Login.Failed);
                // Skip(states) limits the check to states recorded during this attempt.
                Assert.Contains(LoginState.UnsuccesfullTryToLog, f.Login.States.Skip(states));
                Assert.Null(WrapperMain.GetActDevice());
            }
        }

        [Theory]
        [InlineData(DeviceTrace.New, true)]
        [InlineData(DeviceTrace.Never, false)]
        public void Device_traces_the_connection_and_the_login_when_the_connection_asks_for_trace(DeviceTrace trace, bool traced)
        {
            Assert.Equal(DbMode.Online, f.LogIn("admin", "admin123", trace: trace));
            string[] lines = null;
            // The device answers after the events it queued before: its trace is in by then.
            f.Do(() => new CtiGetObjectState(CtiObjectType.Station, 100, (res, calls) => lines = f.Trace.Records.SelectMany(r => { f.Trace.PrintRecord(r, true, false); return f.Trace.Lines; }).ToArray()).Send());
            Assert.True(WrapperFixture.WaitFor(() => lines != null));
            f.LogOut();
            // The connection number changes from run to run and is normalized to N; the trailing
            // spaces belong to the printed lines, and DeviceTrace.Never must produce no lines.
            Assert.Equal(traced ? new[] { "Connection N from 127.0.0.1 ", "User admin logged in " } : new string[0], lines.Select(l => Regex.Replace(l, @"^Connection \d+", "Connection N")));
        }

        [Fact]
        public void Link_error_cancels_the_connection_with_auto_cancel()
        {
            int states = f.Login.States.Count, failed = f.Login.Failed;
            // Auto cancel is turned off again right after the attempt so later logins run without
            // it.
            f.Do(() => WrapperMain.ConnectionAutoCancel = true);
            Assert.Equal(DbMode.Login, f.LogIn("admin", "admin123", 6993));
            f.Do(() => WrapperMain.ConnectionAutoCancel = false);
            Assert.Contains(LoginState.UnsuccesfullTryToLog, f.Login.States.Skip(states));
            // Failed stays unchanged: a link error does not count as an authentication failure.
            Assert.Equal(failed, f.Login.Failed);
            Assert.Null(WrapperMain.GetActDevice());
        }

        [Fact]
        public void Device_closing_the_connection_brings_back_login()
        {
            Assert.Equal(DbMode.Online, f.LogIn("operator", "op456"));
            Assert.Equal(7, f.Rights[f.Rights.Count - 1][0]);
            // The reboot request makes the device close the connection, which must bring the
            // wrapper back to login mode.
            f.Do(() => new CtiRequestGeneric(new CtiMessage("<msg Id=\"CTI_REBOOT_REQ\"/>")).Send());
            Assert.True(WrapperFixture.WaitFor(() => WrapperMain.Mode == DbMode.Login));
            f.Do(() => WrapperMain.CancelConnection());
        }

        [Fact]
        public void Cti_requests_are_answered_from_the_device_state()
        {
            Assert.Equal(DbMode.Online, f.LogIn("admin", "admin123"));
            var results = new List<object>();
            int newMsgUser = -1;
            f.Do(() =>
            {
                // Station 101 is expected to have one ACTIVE call to 102; the unknown station 999
                // answers InvalidObject with no calls.
                new CtiGetObjectState(CtiObjectType.Station, 101, (res, calls) => results.Add(res + ":" + calls.Count + ":" + calls[0].State + ":" + calls[0].CalledAddr.Number)).Send();
                new CtiGetObjectState(CtiObjectType.Station, 999, (res, calls) => results.Add(res + ":" + calls.Count)).Send();
                new CtiGetGlobalState(new List<CtiObject> { new CtiObject(CtiObjectType.Station, 100), new CtiObject(CtiObjectType.Station, 101) },
                    (res, states) => results.Add(res + ":" + states[0].State + ":" + states[1].State)).Send();
                new CtiGetMsg(1, 1, msgs => results.Add(msgs.Count + ":" + msgs[0].Text + ":" + msgs[0].Status)).Send();
                var hook = new CtiHookMsgProxy(1);
                hook.OnNewMsg += user => newMsgUser = user;
                hook.Subscribe();
                new CtiRequestGeneric(new CtiMessage("<msg Id=\"CTI_MSG_SEND_REQ\"><CTI_IE_USER Id=\"1\"/><CTI_IE_TEXT Text=\"Lunch?\"/></msg>")).Send();
            });
            // Results come in the order the requests were sent, which the next assertion depends
            // on.
            Assert.True(WrapperFixture.WaitFor(() => results.Count == 4 && newMsgUser == 1));
            Assert.Equal(new object[] { "Ok:1:ACTIVE:102", "InvalidObject:0", "Ok:IDLE:BUSY", "1:Meeting at 11:Readed" }, results);
            // Message 2 of user 1 is the one sent through CTI_MSG_SEND_REQ above.
            f.Do(() => new CtiGetMsg(1, 2, msgs => results.Add(msgs[0].Text)).Send());
            Assert.True(WrapperFixture.WaitFor(() => results.Count == 5));
            Assert.Equal("Lunch?", results[4]);
            f.LogOut();
        }

        [Fact]
        public void Device_preferences_are_saved_and_loaded()
        {
            f.Do(() =>
            {
                DeviceGroupPref group = new DeviceGroupPref { m_Name = "Branch" };
                DevicePref dev = new DevicePref { m_Name = "Pbx2", m_Storage = "pbx2" };
                dev.m_Connections.Add(new DeviceConnection { m_Name = "VPN", m_Address = "localhost", m_Port = 7000, m_AutoLogin = DbMode.Login });
                group.m_Devices.Add(dev);
                DeviceStorage.m_MainDeviceGroup.m_DeviceGroups.Add(group);
                dev.SetLastDbVersion("2.1.0.0.3");
                DeviceStorage.SaveSettings();
                // Clearing both statics makes LoadSettings rebuild everything from the saved file
                // instead of reusing what is in memory.
                DeviceStorage.m_MainDeviceGroup = null;
                DeviceStorage.m_DeviceStorageVersionsPref = null;
                DeviceStorage.LoadSettings();
            });
            DevicePref loaded = DeviceStorage.m_MainDeviceGroup.m_DeviceGroups.Find(g => g.m_Name == "Branch").m_Devices[0];
            Assert.Equal("pbx2", loaded.m_Storage);
            Assert.Equal(7000, loaded.m_Connections[0].m_Port);
            // m_Trace was never set, so its default value, New, must survive the round trip.
            Assert.Equal(DeviceTrace.New, loaded.m_Connections[0].m_Trace);
            Assert.Equal("2.1.0.0.3", loaded.GetLastDbVersion());
        }

        [Fact]
        public void National_switches_a_text_between_the_languages_of_the_file()
        {
            string path = Path.Combine(f.Dir, "Langs.xml");
            File.WriteAllText(path, "<Languages><Language Id=\"En\" Name=\"English\"><Text Id=\"WRAPPER_LOGIN\">Login</Text></Language>"
                + "<Language Id=\"Cz\" Name=\"Čeština\"><Text Id=\"WRAPPER_LOGIN\">Přihlášení</Text></Language></Languages>");
            string changed = null;
            // The handler is removed right after the switch so it does not fire for later language
            // changes.
            National.LanguageChanged handler = id => changed = id;
            National.LoadLanguages(path);
            National.OnLanguageChanged += handler;
            National.SwitchLanguage("Cz");
            National.OnLanguageChanged -= handler;
            Assert.Equal("Cz", changed);
            Assert.Equal("Přihlášení", National.GetText("WRAPPER_LOGIN"));
            Assert.False(National.TextExists("WRAPPER_NONE"));
            // An unknown id returns the id itself as its text.
            Assert.Equal("WRAPPER_NONE", National.GetText("WRAPPER_NONE"));
            // Switching back to En restores the English text and confirms that the switch works in
            // both directions.
            National.SwitchLanguage("En");
            Assert.Equal("Login", National.GetText("WRAPPER_LOGIN"));
        }
    }
}

/*
 * Drives the virtual sound card's login, session, destination and settings logic against the
 * shared Wrapper fixture, checking the results in the local database tables. Every call into the
 * Wrapper goes through Ui, which runs it via the fixture's Do, and each wait polls a condition
 * there until it holds. The program's LoginHandler is created once and installed as the Wrapper's
 * login for each test. Dispose logs out and puts the fixture's own login back, so the other tests
 * in the collection find it as they expect. PrepareSession repeats the program's start-up chain
 * and is the starting point of most tests.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using CommonUtils;
using Wrapper;
using ZenvoFen.VirtualSoundCard;
using ZenvoFen.VirtualSoundCard.Destinations;
using ZenvoFen.VirtualSoundCard.Login;
using ZenvoFen.VirtualSoundCard.User;
using ZenvoFenUtils;
using ZenvoFenUtils.LocalHw;

namespace Tests
{
    /// <summary>
    /// The Virtual Sound Card's jobs through its non-WPF code on the stand-in device. The Wrapper runs on
    /// its own UI thread, set up as MainWindow.InitWrapper sets it (AppMainWindow itself is WPF).
    /// </summary>
    [Collection("Wrapper")]
    public class VirtualSoundCardTests : IDisposable
    {
        /// <summary>
        /// Static because xUnit builds a new instance for each test, while the login handler and
        /// its state list must outlive those instances.
        /// </summary>
        static WrapperFixture s_wrapper;
        static LoginHandler s_login;
        /// <summary>
        /// Every login state the handler reports, in order; LogIn clears it before each attempt.
        /// </summary>
        static List<ZenvoFen.VirtualSoundCard.LoginState> s_states = new List<ZenvoFen.VirtualSoundCard.LoginState>();

        /// <summary>
        /// The Wrapper of the "Wrapper" collection, set up as MainWindow.InitWrapper sets it; the program's
        /// LoginHandler is the Wrapper's ILogin during each test
        /// </summary>
        public VirtualSoundCardTests(WrapperFixture wrapper)
        {
            s_wrapper = wrapper;
            // Done only once: the API singleton is created, the utilities are set up, connection
            // attempts are set to cancel on their own, and the handler is built without controls
            // with its state changes recorded.
            if (s_login == null)
            {
                Ui(() =>
                {
                    ApiMain api = ApiMain.Instance;
                    ZenvoFenUtils.Main.Init();
                    WrapperMain.ConnectionAutoCancel = true;
                    s_login = LoginHandler.CreateWithoutControls(ZenvoFenProgram.AppStorage);
                    s_login.LoginInfoEventChanged += s => s_states.Add(s);
                });
            }
            // Installed for every test, since Dispose swaps the fixture's login back.
            Ui(() => WrapperMain.ILogin = s_login);
        }

        public void Dispose()
        {
            Ui(() =>
            {
                // Logs out of whatever the test left online, then hands login back to the fixture.
                if (WrapperMain.Mode != DbMode.Login) WrapperMain.LogoutForced();
                WrapperMain.ILogin = s_wrapper.Login;
            });
        }

        static T Ui<T>(Func<T> f)
        {
            T result = default(T);
            // The result is written on the Wrapper's side and read after Do returns, so Do must
            // finish the action before it returns.
            s_wrapper.Do(() => result = f());
            return result;
        }

        static void Ui(Action a)
        {
            s_wrapper.Do(a);
        }

        static bool WaitFor(Func<bool> done)
        {
            // Checks up to 1200 times, 50 ms apart, for about 60 s in total. Each check runs on
            // the Wrapper's side, and false means the wait timed out.
            for (int i = 0; i < 1200; i++)
            {
                if (Ui(done)) return true;
                Thread.Sleep(50);
            }
            return false;
        }

        static void LogIn(string user, string password)
        {
            Ui(() =>
            {
                // Cleared so the states checked belong to this attempt only. Init resets the
                // handler before the server, port and user are set.
                s_states.Clear();
                s_login.Init();
                s_login.Data.Server = "127.0.0.1";
                s_login.Data.Port = "6992";
                s_login.Data.Login = user;
                s_login.Login(password);
            });
        }

        static void GoOnline()
        {
            // Logs in as admin only when not already online.
            if (Ui(() => WrapperMain.Mode) == DbMode.Online) return;
            LogIn("admin", "admin123");
            Assert.True(WaitFor(() => WrapperMain.Mode == DbMode.Online));
        }

        static DbXmlTask Execute(string func, params object[] pars)
        {
            DbXmlTask result = null;
            bool done = false;
            // Runs a named database function with its parameters and waits for its task to finish.
            Ui(() => DbXmlExecutor.Execute(func, t => { result = t; done = true; }, pars));
            Assert.True(WaitFor(() => done));
            Assert.NotNull(result);
            return result;
        }

        static void Save()
        {
            bool saved = false;
            Ui(() => DbMain.CheckSaved(false, false, ok => saved = true));
            Assert.True(WaitFor(() => saved));
        }

        static DataRow[] Rows(string table, string filter)
        {
            bool read = false;
            // Unlike in the console tests, the accessor is created on the test thread and is used
            // only inside Ui.
            DbAccessor accessor = new DbAccessor();
            Ui(() => { accessor.Begin(() => read = true); accessor.ReadRows(table, string.Empty); accessor.End(); });
            Assert.True(WaitFor(() => read));
            return Ui(() => accessor.GetTable(table).Select(filter));
        }

        /// <summary>
        /// ApiMain.PrepareCache's chain: authorized user, free-ride check, local tables, default playback device,
        /// PrepareVSCSession, local destinations, save; returns the session
        /// </summary>
        static decimal PrepareSession(out decimal userId, out DbXmlTask check, out Database database)
        {
            GoOnline();
            decimal id = -1;
            // -1 means no answer has arrived yet.
            Ui(() => ZenvoFenUtils.Main.GetActualAuthorizedUser(WrapperMain.ActualUser, (n, i) => id = i));
            Assert.True(WaitFor(() => id != -1));
            userId = id;
            check = Execute("CheckIfFreerideIsEnabled", userId);
            // Reads the four local tables as the chain does; the rows themselves are not used.
            Rows("loc_ELLELIX_SEST_HW_SOURCES", "");
            Rows("loc_ELLELIX_SEST_HW_SOURCES_DEFAULT", "");
            Rows("loc_ELLELIX_SEST_HW_SOURCES_CONTROL", "");
            Rows("loc_ELLELIX_SEST_SESSIONS_SOURCES", "");
            Database db = database = Ui(() => new Database());
            var playback = Ui(() => db.GetDefaultPlaybackDevice());
            // The session is prepared on the default playback device, passed by name and hardware
            // source id. Its id comes from the task's selectedSessionId variable.
            DbXmlTask session = Execute("PrepareVSCSession", userId, playback.Name, playback.HwSourceId, -1m);
            decimal sessionId = (decimal)session.GetVar("selectedSessionId", true);
            bool prepared = false;
            // Saving is chained in the destinations callback, so prepared is set only after both
            // steps have finished.
            Ui(() => DestinationsUtils.PrepareLocDestinations(sessionId, t => DbMain.CheckSaved(false, false, ok => prepared = true)));
            Assert.True(WaitFor(() => prepared));
            // Puts the session into ApiMain's SessionId property through reflection, as the
            // start-up chain leaves it there.
            typeof(ApiMain).GetProperty("SessionId").SetValue(ApiMain.Instance, sessionId);
            return sessionId;
        }

        [Fact]
        public void Start_gives_the_config_folder_and_keeps_the_user_preferences()
        {
            AppStorage storage = ZenvoFenProgram.AppStorage;
            // Deleting the preferences file makes this a first run. The folder check then shows
            // that the config folder exists after initialization.
            File.Delete(storage.GetConfigFilePath("UserPrefs.xml"));
            UserPrefHandler prefs = new UserPrefHandler();
            prefs.Init(storage);
            prefs.InitUserPref();
            Assert.True(Directory.Exists(storage.GetConfigPath()));
            Assert.True(prefs.ActUser.FirstRun);
            prefs.ActUser.FirstRun = false;
            prefs.ActUser.PlaybackName = "Virtual Sound Card 2";
            prefs.ActUser.LastLanguage = "Cz";
            // A fresh handler reads the saved values back, including the cleared first-run flag.
            prefs.SaveUserPref();

            UserPrefHandler again = new UserPrefHandler();
            again.Init(storage);
            again.InitUserPref();
            Assert.False(again.ActUser.FirstRun);
            Assert.Equal("Virtual Sound Card 2", again.ActUser.PlaybackName);
            Assert.Equal("Cz", again.ActUser.LastLanguage);
        }

        [Fact]
        public void Login_goes_online_a_wrong_password_fails_and_logout_deactivates_the_session()
        {
            // Starts logged out, so the wrong-password attempt begins from the login state.
            if (Ui(() => WrapperMain.Mode) == DbMode.Online)
                Ui(() => WrapperMain.LogoutForced());
            LogIn("admin", "wrong");
            // A wrong password ends in UNCONNECTED and never reaches Online.
            Assert.True(WaitFor(() => s_states.Contains(ZenvoFen.VirtualSoundCard.LoginState.UNCONNECTED)));
            Assert.NotEqual(DbMode.Online, Ui(() => WrapperMain.Mode));

            LogIn("admin", "admin123");
            Assert.True(WaitFor(() => WrapperMain.Mode == DbMode.Online));
            Assert.Contains(ZenvoFen.VirtualSoundCard.LoginState.ONLINE_LOGGED, s_states);
            Assert.Equal("admin", Ui(() => WrapperMain.ActualUser));

            decimal userId;
            DbXmlTask check;
            Database db;
            decimal sessionId = PrepareSession(out userId, out check, out db);
            Ui(() => db.ActivateSession());
            Save();
            // Deactivating from the API also logs out: the mode returns to Login and the last
            // state is UNCONNECTED. The session's rows stay in place, now inactive, with the
            // source muted and the three destinations kept.
            Ui(() => ApiMain.Instance.DeactivateSessions());
            Assert.True(WaitFor(() => WrapperMain.Mode == DbMode.Login));
            Assert.Equal(ZenvoFen.VirtualSoundCard.LoginState.UNCONNECTED, s_states.Last());
            Assert.False((bool)Rows("loc_ELLELIX_SEST_SESSIONS", "SessionId=" + sessionId)[0]["Flags_ACTIVE"]);
            Assert.True((bool)Rows("loc_ELLELIX_SEST_SESSIONS_SOURCES", "SessionId=" + sessionId)[0]["Flags_MUTED"]);
            Assert.Equal(3, Rows("loc_ELLELIX_SEST_SESSIONS_DESTS", "SessionId=" + sessionId).Length);
        }

        [Fact]
        public void Online_the_session_is_prepared_on_the_default_playback_device_and_activated()
        {
            decimal userId;
            DbXmlTask check;
            Database db;
            decimal sessionId = PrepareSession(out userId, out check, out db);
            // The admin's user id is 1. Free ride is enabled for that user and not taken by
            // another client.
            Assert.Equal(1m, userId);
            Assert.True((bool)check.GetVar("FreerideEnabled", true));
            Assert.False((bool)check.GetVar("FreerideFromAnotherClient", true));
            Ui(() => db.ActivateSession());
            Save();

            DataRow session = Rows("loc_ELLELIX_SEST_SESSIONS", "SessionId=" + sessionId)[0];
            // The prepared session is the user's free-ride session and is active after activation.
            // Its source is on hardware source 1 and unmuted, and its destinations, sorted as
            // type:id, are checked below.
            Assert.Equal("FREE_RIDE", session["pName"]);
            Assert.Equal(userId, session["FreeRideId"]);
            Assert.True((bool)session["Flags_ACTIVE"]);
            DataRow source = Rows("loc_ELLELIX_SEST_SESSIONS_SOURCES", "SessionId=" + sessionId)[0];
            Assert.Equal(1m, source["HwSourceId"]);
            Assert.False((bool)source["Flags_MUTED"]);
            DataRow[] dests = Rows("loc_ELLELIX_SEST_SESSIONS_DESTS", "SessionId=" + sessionId);
            Assert.Equal(new[] { "COMMON_DST:1", "SPEAKER:1", "SPEAKER:2" },
                dests.Select(d => d["Type"] + ":" + d["Id"]).OrderBy(s => s).ToArray());
        }

        [Fact]
        public void Destinations_are_built_from_the_zones_speakers_and_common_destinations()
        {
            decimal userId;
            DbXmlTask check;
            Database db;
            PrepareSession(out userId, out check, out db);
            ObservableCollection<DestinationItem> dests = new ObservableCollection<DestinationItem>();
            // The collection fills asynchronously, so the wait checks both the number of groups
            // and that every group has items.
            Ui(() => { db.Destinations = dests; db.GetDestinationsAsync(); });
            Assert.True(WaitFor(() => dests.Count == 2 && dests.All(g => g.Items.Count > 0)));
            DestinationItem hall = dests.Single(d => d.Text == "Hall");
            // Zones become groups that hold their speakers and common destinations: Hall has two
            // and Offices has one.
            Assert.Equal(new[] { "Entrance", "Lobby" }, hall.Items.Select(i => i.Text).OrderBy(t => t).ToArray());
            Assert.Equal("Background music", dests.Single(d => d.Text == "Offices").Items.Single().Text);
        }

        [Fact]
        public void Settings_keep_the_playback_device_its_volume_and_the_panel_delay()
        {
            decimal userId;
            DbXmlTask check;
            Database db;
            decimal sessionId = PrepareSession(out userId, out check, out db);
            bool done = false;
            // Each step starts in the previous step's callback. Device 2 with volume 1000 becomes
            // the free-ride playback device, then the panel delay is set to 500, then the changes
            // are saved.
            Ui(() => LocalHwUtils.UpdatePlaybackDevice("FREE_RIDE", userId, 2m, false, 1000m, () =>
                LocalHwUtils.SetSessionPanelDelay(sessionId, 500m, () => DbMain.CheckSaved(false, false, ok => done = true))));
            Assert.True(WaitFor(() => done));

            Assert.Equal(1000m, Ui(() => db.GetPlaybackDevices()).Single(d => d.Id == 2m).Volume);
            Assert.Equal(500m, Ui(() => db.GetSessionPanelDelay()));
            // The session's source follows the new device and now uses hardware source 2.
            Assert.Equal(2m, Rows("loc_ELLELIX_SEST_SESSIONS_SOURCES", "SessionId=" + sessionId)[0]["HwSourceId"]);
        }
    }
}

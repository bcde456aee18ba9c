/*
 * Drives the console's session, role, playlist and destination logic against the shared Wrapper
 * fixture and checks the results in the local database tables. Each step starts inside f.Do and
 * hands back its result through a callback that sets a local variable, which the test thread
 * polls. Save then asks DbMain to write pending changes before Rows reads a table back and filters
 * it in memory. Tests that need a session first log in through GoOnline and pick a role with
 * ChooseRole. The Wrapper collection shares one fixture among its classes, so xUnit runs them one
 * at a time and the static WrapperMain state carries over between them.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using CommonUtils;
using Wrapper;
using Xunit;
using ZenvoFenConsoleWpfAPI;
using ZenvoFenConsoleWpfAPI.Main;
using ZenvoFenConsoleWpfAPI.Roles;
using ZenvoFenUtils;

namespace Tests
{
    /// <summary>
    /// The console's (ZenvoFenConsoleWpfAPI) and ZenvoFenUtils' jobs through their non-WPF code on the stand-in device
    /// (pages and DbWpf sources are WPF and do not load under Mono).
    /// </summary>
    [Collection("Wrapper")]
    public class ConsoleTests
    {
        private readonly WrapperFixture f;
        public ConsoleTests(WrapperFixture fixture) { f = fixture; }

        static bool Wait(Func<bool> done)
        {
            // Polls up to 3000 times, 10 ms apart, for about 30 s in total. The final call after
            // the loop lets a result that arrives on the last poll still count.
            for (int i = 0; i < 3000 && !done(); i++) System.Threading.Thread.Sleep(10);
            return done();
        }

        /// <summary>Online with the database, as the console's host logs in; the ZenvoFenUtils scripts registered.</summary>
        void GoOnline()
        {
            f.Do(() => ZenvoFenUtils.Main.Init());
            // If already online as admin there is nothing to do. In any mode other than Login it
            // logs out first, so the login below starts from the login state.
            if (WrapperMain.Mode == DbMode.Online && WrapperMain.ActualUser == "admin") return;
            if (WrapperMain.Mode != DbMode.Login) f.LogOut();
            // A device preference with a single LAN connection on port 6992 that uses a user name
            // and password, chosen the way the host's login chooses one.
            DevicePref dev = new DevicePref { m_Name = "Console", m_Storage = Path.Combine(f.Dir, "Console") };
            DeviceConnection con = new DeviceConnection { m_Name = "LAN", m_Port = 6992, m_UsePassw = true, m_Username = "admin" };
            dev.m_Connections.Add(con);
            f.Do(() =>
            {
                // The password is stored encrypted. It is set together with the login choices
                // inside one f.Do call, before Login runs.
                con.m_Password = DeviceStorage.EncryptString("admin123");
                f.Login.ChosenDevice = dev;
                f.Login.ChosenDeviceConnection = con;
                f.Login.ChosenIsOnline = true;
                WrapperMain.Login();
            });
            // Login completes asynchronously, and only the mode reaching Online confirms it.
            Assert.True(Wait(() => WrapperMain.Mode == DbMode.Online));
        }

        DbXmlTask Run(Action<DbXmlTaskDone> start)
        {
            DbXmlTask result = null;
            bool done = false;
            // A debug output must exist so that failures logged during the task can be collected
            // for the assertion message.
            f.Do(() => { if (WrapperMain.DebugOutput == null) WrapperMain.DebugOutput = new DebugOutput(); });
            f.Do(() => start(t => { result = t; done = true; }));
            Assert.True(Wait(() => done));
            string errors = "";
            f.Do(() => { foreach (object o in WrapperMain.DebugOutput.Items) errors += o + "\n"; });
            // If the task never reports a result, every logged debug item goes into the failure
            // message.
            Assert.True(result != null, errors);
            return result;
        }

        void Save()
        {
            bool saved = false;
            // The ok flag is ignored; only the fact that the callback ran matters.
            f.Do(() => DbMain.CheckSaved(false, false, ok => saved = true));
            Assert.True(Wait(() => saved));
        }

        DataRow[] Rows(string table, string filter)
        {
            bool read = false;
            DbAccessor accessor = null;
            // ReadRows gets an empty second argument, and the callback given to Begin signals that
            // the batch has finished. The filter is applied afterwards with DataTable.Select, so
            // it uses DataTable expression syntax, for example SessionId=5 AND Type='COMMON_DST'.
            f.Do(() => { accessor = new DbAccessor(); accessor.Begin(() => read = true); accessor.ReadRows(table, string.Empty); accessor.End(); });
            Assert.True(Wait(() => read));
            DataRow[] rows = null;
            f.Do(() => rows = accessor.GetTable(table).Select(filter));
            return rows;
        }

        /// <summary>ConsoleManipulator: the authorized user, then SetMode's PrepareSessionsDbData and PrapareDbDataDone's local destinations.</summary>
        decimal ChooseRole(string mode, decimal virtInputId)
        {
            GoOnline();
            // -1 marks that no answer has arrived yet; the authorized user's id replaces it.
            decimal userId = -1;
            f.Do(() => ZenvoFenUtils.Main.GetActualAuthorizedUser(WrapperMain.ActualUser, (name, id) => userId = id));
            Assert.True(Wait(() => userId != -1));
            // Prepares the session for the role from the user id and the virtual input id, with
            // the other arguments fixed. The task's selectedSessionId variable names the chosen
            // session, whose local destinations are then prepared and saved.
            DbXmlTask task = Run(done => SessionUtils.PrepareSessionsDbData(done, mode, userId, virtInputId, "", -1m, "", -1m, 4096m, -1m, true));
            decimal sessionId = Convert.ToDecimal(task.GetVar("selectedSessionId", true));
            Run(done => DestinationsUtils.PrepareLocDestinations(sessionId, done));
            Save();
            return sessionId;
        }

        [Theory]
        [InlineData("USER", -1)]
        [InlineData("VIRTUAL_INPUT", 1)]
        public void Choosing_a_role_prepares_its_session_and_destinations_and_going_back_deactivates_them(string mode, int virtInputId)
        {
            decimal sessionId = ChooseRole(mode, virtInputId);
            // A virtual-input role is also matched on its input id, so each role finds exactly one
            // panel session.
            string panel = string.Format("PanelUserId=1 AND PanelMode='{0}'", mode) + (mode == "VIRTUAL_INPUT" ? " AND PanelVirtualInputId=" + virtInputId : "");
            DataRow session = Rows("loc_ELLELIX_SEST_SESSIONS", panel).Single();
            Assert.Equal(sessionId, session["SessionId"]);
            Assert.True((bool)session["Flags_ACTIVE"]);
            // The prepared session gets three local destinations.
            Assert.Equal(3, Rows("loc_ELLELIX_SEST_SESSIONS_DESTS", "SessionId=" + sessionId).Length);

            // Going back deactivates the sessions; after saving, the same session row reads as
            // inactive.
            Run(done => SessionUtils.DeactivateSessions(done));
            Save();
            Assert.False((bool)Rows("loc_ELLELIX_SEST_SESSIONS", "SessionId=" + sessionId)[0]["Flags_ACTIVE"]);
        }

        [Fact]
        public void The_role_choice_and_the_console_preferences_are_kept()
        {
            string dir = Path.Combine(f.Dir, "Roles");
            Directory.CreateDirectory(dir);
            TempAppStorage storage = new TempAppStorage(dir);
            // Cleared so that Init starts from the settings in the new folder.
            RolesStorage.m_ActRolesPref = null;
            RolesStorage.Init(storage);
            // Roles are looked up by server host and user id. Nothing is stored yet, and after the
            // save and reload a different user id on the same host still finds nothing.
            Assert.Null(RolesStorage.m_ActRolesPref.GetStoredRole("127.0.0.1", 1m));
            RolesStorage.m_ActRolesPref.m_Roles.Add(new UserRolePref { m_ServerHost = "127.0.0.1", m_UserId = 1m, m_AutoSelectRole = true,
                m_SelectedRoleType = ConsoleMode.VIRTUAL_INPUT, m_SelectedVirtInputId = 2m });
            RolesStorage.SaveSettings();
            RolesStorage.LoadSettings();
            UserRolePref stored = RolesStorage.m_ActRolesPref.GetStoredRole("127.0.0.1", 1m);
            Assert.Equal(ConsoleMode.VIRTUAL_INPUT, stored.m_SelectedRoleType);
            Assert.Equal(2m, stored.m_SelectedVirtInputId);
            Assert.Null(RolesStorage.m_ActRolesPref.GetStoredRole("127.0.0.1", 2m));
            // Disabling auto-select changes the same object that GetStoredRole returned, so stored
            // shows the change without another lookup.
            RolesStorage.m_ActRolesPref.DisableAutoSelectRole("127.0.0.1", 1m);
            Assert.False(stored.m_AutoSelectRole);

            string prefFile = storage.GetConfigFilePath(ConsoleConsts.UserPref);
            ConsoleMainPref pref = new ConsoleMainPref { m_SelectedMicName = "Headset Microphone", m_SelectedMicId = 3m, m_AutoMute = true, m_SessionId = 5m };
            Serializer.Serialize<ConsoleMainPref>(prefFile, pref);
            ConsoleMainPref loaded;
            Serializer.Deserialize(prefFile, out loaded);
            Assert.Equal("Headset Microphone", loaded.m_SelectedMicName);
            Assert.Equal(3m, loaded.m_SelectedMicId);
            Assert.True(loaded.m_AutoMute);
            // Session id 5 comes back as -1, so that field is not kept through serialization,
            // while the microphone and auto-mute settings are.
            Assert.Equal(-1m, loaded.m_SessionId);
        }

        [Fact]
        public void The_effects_playlist_adds_a_file_with_its_session_source_once()
        {
            decimal sessionId = ChooseRole("USER", -1);
            string file = Path.Combine(f.Dir, "gong.mp3");
            bool? added = null;
            // Adds the same file to playlist 1 twice. The first call reports true and the second
            // false. After saving there is one file row and one playlist source for the session,
            // so neither is duplicated.
            f.Do(() => PlaylistUtils.AddFileToPlayList(file, 1m, sessionId, true, ok => added = ok, true));
            Assert.True(Wait(() => added != null));
            Assert.True(added);
            added = null;
            f.Do(() => PlaylistUtils.AddFileToPlayList(file, 1m, sessionId, true, ok => added = ok, true));
            Assert.True(Wait(() => added != null));
            Assert.False(added);
            Save();

            Assert.Single(Rows("loc_ELLELIX_SEST_PLAY_LISTS_FILES", "PlayListId=1 AND pFileName='" + file + "'"));
            Assert.Single(Rows("loc_ELLELIX_SEST_SESSIONS_SOURCES", "SessionId=" + sessionId + " AND Type='PLAY_LIST' AND Id=1"));
        }

        [Fact]
        public void Local_destinations_of_common_destinations_gone_from_the_device_are_deleted()
        {
            decimal sessionId = ChooseRole("USER", -1);
            DbAccessor accessor = null;
            bool inserted = false;
            f.Do(() =>
            {
                accessor = new DbAccessor();
                accessor.Begin(() => inserted = true);
                // A common destination with id 99 is added to the session by hand. The device has
                // no such destination, so the executed function removes it and only id 1 remains.
                accessor.Insert("loc_ELLELIX_SEST_SESSIONS_DESTS", sessionId.ToString(), new DbColFill("Type", "COMMON_DST"), new DbColFill("Id", 99m));
                accessor.End();
            });
            Assert.True(Wait(() => inserted));
            Run(done => DbXmlExecutor.Execute("DeleteObsoleteLocalCommonDestinations", done));
            Save();
            Assert.Equal(new[] { "1" }, Rows("loc_ELLELIX_SEST_SESSIONS_DESTS", "SessionId=" + sessionId + " AND Type='COMMON_DST'").Select(r => r["Id"].ToString()).ToArray());
        }
    }
}

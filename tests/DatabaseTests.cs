/*
 * Exercises the database layer end to end through WrapperMain and DbMain. Most tests log in online
 * or offline through the fixture's login object, read or edit tables through batched DbAccessor
 * requests, save, and then check the resulting rows, files or errors. Every call on the wrapper's
 * objects goes to its thread through f.Do, and asynchronous outcomes are polled with
 * WrapperFixture.WaitFor. Membership in the "Wrapper" collection makes these tests run one after
 * another on one shared fixture, so each logging-in test ends with f.LogOut and puts back any
 * device data it changed.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Wrapper;
using Xunit;

namespace Tests
{
    /// <summary>The database layer as WrapperMain joins it, on the stand-in device's database.</summary>
    [Collection("Wrapper")]
    public class DatabaseTests : IDisposable
    {
        /// <summary>
        /// Shared by every test in the collection; supplies the wrapper thread (Do), the storage
        /// root (Dir), the login object and LogOut.
        /// </summary>
        private readonly WrapperFixture f;
        /// <summary>
        /// Holds the Progress that was set before this test so that Dispose can put it back.
        /// </summary>
        private IProgress m_OldProgress;

        /// <summary>Each test gets a progress form made on the wrapper's thread, as a host sets one (save and sync dialogs are modal).</summary>
        public DatabaseTests(WrapperFixture fixture)
        {
            f = fixture;
            // The old value is read and the new Progress is built inside f.Do, so both happen on
            // the wrapper's thread.
            f.Do(() => { m_OldProgress = WrapperMain.Progress; WrapperMain.Progress = new Progress(); });
        }

        /// <summary>
        /// xUnit calls Dispose after each test, and the restore goes through f.Do so it also runs
        /// on the wrapper's thread.
        /// </summary>
        public void Dispose() { f.Do(() => WrapperMain.Progress = m_OldProgress); }

        /// <summary>Logs in with the database, online (device) or offline (db.xml in the device's storage folder).</summary>
        DbMode LogIn(string user, string password, bool online, string storage = "Office")
        {
            // The storage folder is named after the device under the fixture directory, so the
            // default "Office" gives Dir/Office. Offline tests pass fresh names so that no earlier
            // db.xml is picked up.
            DevicePref dev = new DevicePref { m_Name = storage, m_Storage = Path.Combine(f.Dir, storage), m_AutoSync = true };
            // Database and password use are switched on here, but the password itself is filled in
            // later on the wrapper's thread.
            DeviceConnection con = new DeviceConnection { m_Name = "LAN", m_UseDb = true, m_UsePassw = true, m_Username = user };
            dev.m_Connections.Add(con);
            // CreateDirectory does nothing if the folder already exists, so a second login with
            // the same storage name reuses the db.xml written by the first.
            Directory.CreateDirectory(dev.m_Storage);
            f.Do(() =>
            {
                // The connection keeps the password in the form produced by
                // DeviceStorage.EncryptString, never the plain text.
                con.m_Password = DeviceStorage.EncryptString(password);
                f.Login.ChosenDevice = dev;
                f.Login.ChosenDeviceConnection = con;
                f.Login.ChosenIsOnline = online;
                WrapperMain.Login();
            });
            // Login completes asynchronously, so the test waits for the mode the online flag asked
            // for. If the mode never matches during WaitFor's wait, the assertion fails.
            Assert.True(WrapperFixture.WaitFor(() => WrapperMain.Mode == (online ? DbMode.Online : DbMode.Offline)));
            return WrapperMain.Mode;
        }

        /// <summary>Runs accessor calls on the wrapper's thread and waits until their requests are done.</summary>
        DbAccessor Access(Action<DbAccessor> calls)
        {
            // Only the completion callback given to Begin sets this flag.
            bool done = false;
            DbAccessor accessor = new DbAccessor();
            // Begin, the caller's requests and End run together in one f.Do, so the whole batch
            // starts on the wrapper's thread. The test then waits for the callback passed to
            // Begin.
            f.Do(() => { accessor.Begin(() => done = true); calls(accessor); accessor.End(); });
            Assert.True(WrapperFixture.WaitFor(() => done));
            // The accessor is returned so that callers can read m_LastInserted or m_LastError
            // after the batch finishes.
            return accessor;
        }

        /// <summary>
        /// Passes the local flag through to DbMain.Save and returns the ok value its callback
        /// reports.
        /// </summary>
        bool Save(bool local = false)
        {
            // Nullable so that "not reported yet" (null) is kept apart from a failed save (false).
            bool? saved = null;
            f.Do(() => DbMain.Save(local, false, ok => saved = ok));
            Assert.True(WrapperFixture.WaitFor(() => saved != null));
            // Read only after the assertion above has confirmed that the callback set a value.
            return saved.Value;
        }

        /// <summary>
        /// Returns one column as strings in Select order with empty filter and sort. Booleans
        /// become "False" or "True", and a decimal such as 33m becomes "33".
        /// </summary>
        static string[] Column(string table, string column)
        {
            return DbMain.GetTable(table).Select("", "").Select(r => r[column].ToString()).ToArray();
        }

        [Fact]
        public void Connect_loads_the_scheme_and_the_rows_asked_for()
        {
            Assert.Equal(DbMode.Online, LogIn("admin", "admin123", true));
            // The local session table exists right after connecting, before any rows are
            // requested.
            Assert.Equal(DbState.Connected, DbMain.m_State);
            Assert.NotNull(DbMain.GetTable("loc_ELLELIX_SEST_SESSIONS"));
            Access(a =>
            {
                // An empty key reads the whole table (load state All), the key "1" reads one row
                // (Some), and ReadColumns fetches only the named column (Partial).
                a.ReadRows("ELLELIX_SRVT_SPEAKERS", "");
                a.ReadRows("ELLELIX_SRVT_SPEAKERS_INFO", "1");
                a.ReadColumns("ELLELIX_SRVT_COMMON_DSTS", "pName");
            });
            DbDataTable speakers = DbMain.GetTable("ELLELIX_SRVT_SPEAKERS");
            Assert.Equal(EDbLoadState.All, speakers.m_LoadState);
            Assert.Equal(new[] { "Entrance", "Lobby" }, Column("ELLELIX_SRVT_SPEAKERS", "pName"));
            Assert.Equal(new[] { "False", "True" }, Column("ELLELIX_SRVT_SPEAKERS", "Flags_MUTE"));
            Assert.Equal(new[] { "SP0001", "SP0002" }, Column("ELLELIX_SRVT_SPEAKERS", "UniKey_Serial"));
            Assert.Equal(new[] { "ONLINE" }, Column("ELLELIX_SRVT_SPEAKERS_INFO", "State"));
            Assert.Equal(EDbLoadState.Some, DbMain.GetTable("ELLELIX_SRVT_SPEAKERS_INFO").m_LoadState);
            Assert.Equal(new[] { "Background music" }, Column("ELLELIX_SRVT_COMMON_DSTS", "pName"));
            Assert.Equal(EDbLoadState.Partial, DbMain.GetTable("ELLELIX_SRVT_COMMON_DSTS").m_LoadState);
            f.LogOut();
        }

        [Fact]
        public void Edits_are_saved_to_the_device_and_undone()
        {
            Assert.Equal(DbMode.Online, LogIn("admin", "admin123", true));
            Access(a => { a.ReadRows("ELLELIX_SRVT_GROUPS", ""); a.ReadRows("ELLELIX_SRVT_GROUPS_RECS", ""); });
            DbDataTable groups = DbMain.GetTable("ELLELIX_SRVT_GROUPS");
            // The generated GroupId of the new row is read from m_LastInserted as a decimal.
            decimal garden = (decimal)Access(a => a.Insert("ELLELIX_SRVT_GROUPS", "", new DbColFill("pName", "Garden"))).m_LastInserted["GroupId"];
            // Adds a child record that points at the new group, so that deleting the group later
            // can be seen to remove this record too.
            Access(a => a.Insert("ELLELIX_SRVT_GROUPS_RECS", "", new DbColFill("GroupId", garden), new DbColFill("Id", 9m)));
            // The clone omits GroupId so that it gets a key of its own, and it keeps pName
            // "Stage", which is why "Stage" is expected twice after the reload.
            DataRow clone = Access(a => a.CloneRow(groups.Select("pName='Stage'")[0], "GroupId")).m_LastInserted;
            f.Do(() => clone["Volume"] = 65m);
            Assert.True(Save());
            Assert.False(DbMain.HasChanges(false));

            // Undo after a successful save reverts only the edit made since then, so Volume
            // returns to the saved 65 rather than 10.
            f.Do(() => { clone["Volume"] = 10m; DbMain.Undo(false); });
            Assert.Equal(65m, clone["Volume"]);
            Access(a => a.Delete(groups.Select("pName='Garden'")[0]));
            // Deleting the group also removes its GROUPS_RECS rows from the loaded table.
            Assert.DoesNotContain(garden.ToString(), Column("ELLELIX_SRVT_GROUPS_RECS", "GroupId"));
            Assert.True(Save());
            f.LogOut();

            Assert.Equal(DbMode.Online, LogIn("admin", "admin123", true));
            Access(a => { a.ReadRows("ELLELIX_SRVT_GROUPS", ""); a.ReadRows("ELLELIX_SRVT_GROUPS_RECS", ""); });
            groups = DbMain.GetTable("ELLELIX_SRVT_GROUPS");
            // After logging in again, rows are sorted by GroupId. The original Stage (80) comes
            // first, then its clone (65), and Garden is gone.
            Assert.Equal(new[] { "Stage:80", "Stage:65" }, groups.Select("pName IN ('Stage','Garden')", "GroupId").Select(r => r["pName"] + ":" + r["Volume"]).ToArray());
            Assert.DoesNotContain(garden.ToString(), Column("ELLELIX_SRVT_GROUPS_RECS", "GroupId"));
            // Removes the clone so the device's groups are left as they were before the test.
            Access(a => a.Delete(groups.Select("Volume=65")[0]));
            Assert.True(Save());
            f.LogOut();
        }

        [Fact]
        public void Offline_database_is_saved_to_db_xml_and_loaded_back()
        {
            // A new GUID folder guarantees that the first offline login finds no db.xml.
            string storage = "Offline" + Guid.NewGuid().ToString("N");
            Assert.Equal(DbMode.Offline, LogIn("admin", "admin123", false, storage));
            Access(a => a.Insert("ELLELIX_SRVT_USERS", "", new DbColFill("pName", "guest")));
            Assert.True(Save());
            string file = Path.Combine(f.Dir, storage, "db.xml");
            // The offline save writes the whole database, including the new user, to db.xml in the
            // device's storage folder.
            Assert.Contains("guest", File.ReadAllText(file));
            f.LogOut();

            // The second offline login loads the table back from that db.xml.
            Assert.Equal(DbMode.Offline, LogIn("admin", "admin123", false, storage));
            Assert.Equal(new[] { "guest" }, Column("ELLELIX_SRVT_USERS", "pName"));
            f.LogOut();
        }

        [Fact]
        public void Offline_database_is_backed_up_from_the_device_and_its_changes_sent_back()
        {
            string storage = "Sync" + Guid.NewGuid().ToString("N");
            Assert.Equal(DbMode.Offline, LogIn("admin", "admin123", false, storage));
            // Connecting while offline switches the mode to OfflineConnected and brings the
            // device's rows, such as the two speakers, into the offline database.
            f.Do(() => WrapperMain.Connect());
            Assert.True(WrapperFixture.WaitFor(() => WrapperMain.Mode == DbMode.OfflineConnected));
            Assert.Equal(new[] { "Entrance", "Lobby" }, Column("ELLELIX_SRVT_SPEAKERS", "pName"));
            f.Do(() => DbMain.GetTable("ELLELIX_SRVT_SPEAKERS").Select("SpeakerId=1")[0]["Volume"] = 33m);
            // This save both writes db.xml and sends the edit to the device, which the online
            // login below confirms by reading 33.
            Assert.True(Save());
            Assert.Contains("Entrance", File.ReadAllText(Path.Combine(f.Dir, storage, "db.xml")));
            f.LogOut();

            Assert.Equal(DbMode.Online, LogIn("admin", "admin123", true));
            Access(a => a.ReadRows("ELLELIX_SRVT_SPEAKERS", "1"));
            Assert.Equal(new[] { "33" }, Column("ELLELIX_SRVT_SPEAKERS", "Volume"));
            // Writes 70 and saves, so the device row no longer holds 33 from the offline edit.
            f.Do(() => DbMain.GetTable("ELLELIX_SRVT_SPEAKERS").Rows[0]["Volume"] = 70m);
            Assert.True(Save());
            f.LogOut();
        }

        [Fact]
        public void Xml_script_selects_inserts_deletes_and_exports_rows()
        {
            Assert.Equal(DbMode.Online, LogIn("admin", "admin123", true));
            string export = Path.Combine(f.Dir, "sessions.xml");
            // NewSession takes name and returns count. It inserts a session named name, clones it
            // without SessionId, selects the rows carrying that name, counts them in a foreach,
            // exports them to the file, and then deletes them.
            DbXmlExecutor.AddResource("Sessions.xml",
                "<root><func Name=\"NewSession\" Pars=\"name\" Outs=\"count\">" +
                "<select Table=\"'loc_ELLELIX_SEST_SESSIONS'\" Var=\"all\"/>" +
                "<insert Table=\"'loc_ELLELIX_SEST_SESSIONS'\" Var=\"s\"><col pName=\"name\"/></insert>" +
                "<clone_row Var=\"c\" Src=\"s\" OmitCollumns=\"SessionId\"/>" +
                "<select Table=\"'loc_ELLELIX_SEST_SESSIONS'\" Var=\"sel\" Where=\"pName=Exp(name)\"/>" +
                "<set Var=\"count\" Exp=\"0\"/>" +
                "<foreach Var=\"r\" In=\"sel\"><inc Var=\"count\"/></foreach>" +
                "<exporttables2xml File=\"'" + export + "'\" OverWrite=\"true\"><t Rows=\"sel\" Name=\"'session'\" Columns=\"SessionId,pName\"/></exporttables2xml>" +
                "<delete Var=\"sel\"/>" +
                "</func></root>");
            object count = null;
            // A null task means the script failed. Otherwise count is read from the finished
            // task's variables.
            f.Do(() => DbXmlExecutor.Execute("NewSession", task => count = task == null ? "failed" : task.GetVar("count", false), "Quiz"));
            Assert.True(WrapperFixture.WaitFor(() => count != null));
            // The inserted row and its clone both carry "Quiz", so count is 2, and script numbers
            // are decimals.
            Assert.Equal(2m, count);
            // The rows were deleted after the export, so they are gone from the table but still in
            // the file.
            Assert.DoesNotContain("Quiz", Column("loc_ELLELIX_SEST_SESSIONS", "pName"));
            Assert.Contains("Quiz", File.ReadAllText(export));
            // Save(true) saves the local database, after which it has no pending changes.
            Assert.True(Save(true));
            Assert.False(DbMain.HasChanges(true));
            f.LogOut();
        }

        [Theory]
        [InlineData("7 % 3 + 1", "2")]
        [InlineData("1 <> 2 AND true", "True")]
        [InlineData("1 = 1 AND 2 <> 2", "False")]
        public void Xml_expression_operators_keep_their_priority(string exp, string value)
        {
            // A task built with null arguments evaluates the expression on its own. "7 % 3 + 1"
            // gives 1 + 1 = 2 only if % binds before +; "1 <> 2 AND true" gives True AND true, and
            // "1 = 1 AND 2 <> 2" gives True AND False.
            Assert.Equal(value, new DbXmlTask(null, null).GetExpression(exp).ToString());
        }

        [Fact]
        public void Xml_table_export_is_read_back_with_quotes_dates_and_bytes()
        {
            Assert.Equal(DbMode.Online, LogIn("admin", "admin123", true));
            string export = Path.Combine(f.Dir, "names.xml");
            // AddResource returns a non-negative id on success, which DeleteItems takes at the
            // end. The record uses an escaped quote, a doubled backslash, a #d…# date written
            // day/month/year and a #b…# byte literal.
            int load = DbXmlExecutor.AddResource("Names.xml",
                "<root><table Name=\"Names\" Fields=\"n,d,b\" Default=\"'',#d1/1/1601 0:00:00#,#b#\">" +
                "<rec Rec=\"'O\\'Brien C:\\\\x',#d31/1/2020 13:05:07#,#b0aff#\"/></table>" +
                "<func Name=\"ExportNames\" Pars=\"file\"><xml_select Table=\"'Names'\" Var=\"all\"/>" +
                "<exporttables2xml File=\"file\" OverWrite=\"true\"><t Rows=\"all\" Name=\"'Names2'\" Columns=\"n,d,b\"/></exporttables2xml>" +
                "</func></root>");
            Assert.True(load >= 0);
            object done = null;
            f.Do(() => DbXmlExecutor.Execute("ExportNames", task => done = task == null ? "failed" : "ok", export));
            Assert.True(WrapperFixture.WaitFor(() => done != null));
            Assert.Equal("ok", done);
            // The exported file is loaded as a new resource, and its table takes the name "Names2"
            // given in the export.
            int back = DbXmlExecutor.AddResource("Names2.xml", File.ReadAllText(export));
            Assert.True(back >= 0);
            DataRow row = DbXmlExecutor.GetTable("Names2").Rows[0];
            // The escaped quote and doubled backslash come back as single characters after the
            // round trip through the export file.
            Assert.Equal("O'Brien C:\\x", row["n"]);
            Assert.Equal(new DateTime(2020, 1, 31, 13, 5, 7), row["d"]);
            Assert.Equal(new byte[] { 0x0a, 0xff }, row["b"]);
            // Both loaded resources are removed so their tables do not remain for later tests.
            DbXmlExecutor.DeleteItems(back);
            DbXmlExecutor.DeleteItems(load);
            f.LogOut();
        }

        [Fact]
        public void View_binds_columns_to_controls_and_the_viewer_shows_tables()
        {
            Assert.Equal(DbMode.Online, LogIn("admin", "admin123", true));
            Form form = null;
            TextBox text = null;
            CheckBox check = null;
            DbViewer viewer = null;
            f.Do(() =>
            {
                form = new Form();
                DbBasicView view = new DbBasicView { Dock = DockStyle.Fill };
                text = new TextBox();
                check = new CheckBox();
                view.Controls.Add(text);
                view.Controls.Add(check);
                form.Controls.Add(view);
                form.Show();
                DbBasicView.InitView(view, null);
                // Requests the speaker row with key 2, and the returned index ties the assignments
                // below to that request.
                int par = view.AddNeededPar("ELLELIX_SRVT_SPEAKERS", "2", "");
                view.AddAssign(new DbAssignControl(view, text, null, par, "pName"));
                view.AddAssign(new DbAssignCheckBox(view, check, null, par, "Flags_MUTE"));
                viewer = new DbViewer();
                viewer.InitListBox();
            });
            string shown = null;
            // The controls fill once the row has loaded, so the test polls on the wrapper's thread
            // until they show "Lobby" and a checked box.
            Assert.True(WrapperFixture.WaitFor(() => { f.Do(() => shown = text.Text + ":" + check.Checked); return shown == "Lobby:True"; }));
            f.Do(() => { text.Text = "Lobby B"; check.Checked = false; });
            // Editing the controls writes straight into the DataRow, and the table holds only the
            // one row that was requested.
            Assert.Equal(new[] { "Lobby B:False" }, DbMain.GetTable("ELLELIX_SRVT_SPEAKERS").Select("", "SpeakerId").Select(r => r["pName"] + ":" + r["Flags_MUTE"]).ToArray());
            // Undo reverts the row, and the bound controls follow it back.
            f.Do(() => { DbMain.Undo(false); shown = text.Text + ":" + check.Checked; });
            Assert.Equal("Lobby:True", shown);
            // The viewer's list box names the loaded tables.
            Assert.Contains("ELLELIX_SRVT_SPEAKERS", viewer.Controls.OfType<ListBox>().Single().Items.Cast<string>());
            f.Do(() => viewer.Controls.OfType<ListBox>().Single().SelectedItem = "loc_ELLELIX_SEST_SESSIONS");
            // Choosing a table in the list box binds the viewer's grid to that very DbDataTable.
            Assert.True(WrapperFixture.WaitFor(() => viewer.Controls.OfType<DataGridView>().Single().DataSource == DbMain.GetTable("loc_ELLELIX_SEST_SESSIONS")));
            f.Do(() => form.Close());
            f.LogOut();
        }

        [Fact]
        public void Change_the_device_refuses_fails_the_save_and_stays_pending()
        {
            Assert.Equal(DbMode.Online, LogIn("admin", "admin123", true));
            Access(a => a.ReadRows("ELLELIX_SRVT_SPEAKERS_INFO", ""));
            f.Do(() => DbMain.GetTable("ELLELIX_SRVT_SPEAKERS_INFO").Rows[0]["PowerSupply"] = "Battery");
            f.Do(() => DbMain.Save(false, false, null));
            bool shown = false;
            // A refused save opens the progress form modally. The test closes it by setting Result
            // to OK and records that this happened.
            WrapperFixture.WaitFor(() => { f.Do(() => { if (((Form)WrapperMain.m_Progress).Modal) { WrapperMain.m_Progress.Result = DialogResult.OK; shown = true; } }); return shown; });
            Assert.True(shown);
            // The device's refusal is kept in the save state's m_Error.
            Assert.Equal("Command failed: READ_ONLY", DbMain.m_Save.m_Error);
            // A failed save leaves the edit pending, so it is undone before logging out.
            Assert.True(DbMain.HasChanges(false));
            f.Do(() => DbMain.Undo(false));
            f.LogOut();
        }

        [Fact]
        public void Refused_save_without_dialog_reports_the_failure_to_its_caller()
        {
            Assert.Equal(DbMode.Online, LogIn("admin", "admin123", true));
            Access(a => a.ReadRows("ELLELIX_SRVT_SPEAKERS_INFO", ""));
            f.Do(() => DbMain.GetTable("ELLELIX_SRVT_SPEAKERS_INFO").Rows[0]["PowerSupply"] = "Battery");
            bool? saved = null;
            f.Do(() => DbMain.Save(false, false, ok => saved = ok));
            // The dialog is dismissed on each poll until the save callback reports its result.
            WrapperFixture.WaitFor(() => { f.Do(() => { if (((Form)WrapperMain.m_Progress).Modal) WrapperMain.m_Progress.Result = DialogResult.OK; }); return saved != null; });
            f.Do(() => DbMain.Undo(false));
            f.LogOut();
            // Asserted after LogOut, so a failing result does not skip the logout.
            Assert.False(saved);
        }

        [Fact]
        public void Check_saved_with_dialog_saves_changes_of_the_local_database_only()
        {
            Assert.Equal(DbMode.Online, LogIn("admin", "admin123", true));
            Access(a => a.Insert("loc_ELLELIX_SEST_SESSIONS", "", new DbColFill("pName", "Rehearsal")));
            bool saved = false, pending = true;
            // CheckSaved(false) is called with only a local change pending; afterwards the local
            // database reports no changes. Undo(true) clears anything left over.
            f.Do(() => { saved = DbMain.CheckSaved(false); pending = DbMain.HasChanges(true); DbMain.Undo(true); });
            f.LogOut();
            Assert.True(saved);
            Assert.False(pending);
        }

        [Theory]
        [InlineData("TrackBar")]
        [InlineData("BitEdit")]
        [InlineData("NumericReal")]
        public void Decimal_control_survives_an_empty_column_and_follows_the_next_value(string kind)
        {
            Assert.Equal(DbMode.Online, LogIn("admin", "admin123", true));
            Form form = null;
            Func<string> shown = null;
            f.Do(() =>
            {
                form = new Form();
                DbBasicView view = new DbBasicView { Dock = DockStyle.Fill };
                form.Controls.Add(view);
                form.Show();
                DbBasicView.InitView(view, null);
                int par = view.AddNeededPar("ELLELIX_SRVT_SPEAKERS", "2", "");
                // The same Volume column is bound through a different assignment type for each
                // case, and shown reads back whatever that control displays.
                if (kind == "TrackBar")
                {
                    TrackBar bar = new TrackBar { Maximum = 100 };
                    view.Controls.Add(bar);
                    view.AddAssign(new DbAssignTrackBar(view, bar, null, par, "Volume"));
                    shown = () => bar.Value.ToString();
                }
                else if (kind == "BitEdit")
                {
                    CommonUtils.BitEdit bits = new CommonUtils.BitEdit();
                    view.Controls.Add(bits);
                    view.AddAssign(new DbAssignBitEdit(view, bits, null, par, "Volume"));
                    shown = () => bits.Value.ToString();
                }
                else
                {
                    TextBox text = new TextBox();
                    view.Controls.Add(text);
                    view.AddAssign(new DbAssignNumericReal(view, text, null, null, par, "Volume", true));
                    shown = () => text.Text;
                }
            });
            string value = null;
            // Row 2 holds Volume 55 when it first loads.
            Assert.True(WrapperFixture.WaitFor(() => { f.Do(() => value = shown()); return value == "55"; }));
            f.Do(() =>
            {
                DataRow row = DbMain.GetTable("ELLELIX_SRVT_SPEAKERS").Select("SpeakerId=2")[0];
                // Setting DBNull and then 40 checks that the control copes with an empty value and
                // then shows the next value.
                row["Volume"] = DBNull.Value;
                row["Volume"] = 40m;
                value = shown();
                DbMain.Undo(false);
                form.Close();
            });
            f.LogOut();
            // Asserted after cleanup, so the Undo, form close and logout always run.
            Assert.Equal("40", value);
        }

        [Theory]
        [InlineData("admin", "admin123", "ELLELIX_SRVT_SPEAKERS_INFO", "9", null)]
        [InlineData("admin", "admin123", "ELLELIX_SRVT_COMMON_DSTS", "1,2", "Invalid pk count specified")]
        [InlineData("operator", "op456", null, null, null)]
        public void Wrong_requests_end_in_the_error_path(string user, string password, string table, string key, string error)
        {
            // There are three cases: reading the missing key 9, inserting with the two-part key
            // "1,2", and saving as the operator user.
            Assert.Equal(DbMode.Online, LogIn(user, password, true));
            if (table == null)
                Assert.False(Save());
            else if (error == null)
            {
                Access(a => a.ReadRows(table, key));
                Assert.Empty(DbMain.GetTable(table).Rows);
                // A key that returned no rows is recorded in m_EmptyKeys, and the table stays
                // empty.
                Assert.True(DbMain.GetTable(table).m_EmptyKeys.ContainsKey(key));
            }
            else
                Assert.Equal(error, Access(a => a.Insert(table, key)).m_LastError);
            f.LogOut();
        }
    }
}

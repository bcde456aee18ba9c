/*
 * Keeps a bindable list of effect playlist entries in step with the local session tables. Init
 * registers named data views and an empty collection as the bound data. Each DbDataChanged walks
 * every session row, collects that session's effect commands, the first effect playlist, its
 * files, and the matching PLAY_LIST source and source-info rows, and hands them to Refill. Refill
 * reuses or creates one item per file name, pairs each item with a free source row and its info
 * row through two caches, and drops items whose file has gone. When an item's state changes,
 * microphone auto-mute and the session's active flag are recomputed and the database is saved.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Wrapper;
using NetSpeaker.DatabaseModel.Entities;
using NetSpeaker.DatabaseModel;
using Tables = NetSpeaker.DatabaseModel.Tables;

using ZenvoFenConsoleWpfAPI.Main;
using ZenvoFenUtils;

namespace ZenvoFenConsoleWpfAPI.Sessions
{
    public class EffectListSource : DbWpfCommonSource
    {
        /// <summary>
        /// Id of the session most recently passed to FillSession, and -1 until the first fill. New
        /// items and AddFile read it, so after a pass over several sessions it holds the last one.
        /// </summary>
        private decimal m_SessionId = -1;
        private DbWpfCollection m_EffectsList;
        private DataView m_AllSessions;
        /// <summary>
        /// Source rows of the last filled session, kept so state-change handling can reassign
        /// source rows and test Flags_ACTIVE outside a refill.
        /// </summary>
        private DataView m_EffectSessionSources;
        private DataRow m_EffectPlayListRow;
        private DataRow m_LocSessionRow;
        /// <summary>
        /// Pairs an item key with the session source row handed to that item; a null value means it
        /// is not paired yet. Entries are added under the file's FileId and are read and removed
        /// through item.Value.
        /// </summary>
        Dictionary<decimal, DataRow> m_SessionSourcesRows;
        /// <summary>
        /// Uses the same keys and holds the source-info row found for each paired source row.
        /// </summary>
        Dictionary<decimal, DataRow> m_SessionSourcesInfoRows;
        /// <summary>
        /// Only stored and returned by Sliding; nothing in this class reads it.
        /// </summary>
        bool _sliding = false;

        public EffectListSource(DbWpfView view) : base(view)
        {
            // Commands from a new EffectListItemHandler are bound on the view, so item commands
            // are handled there.
            view.CommandBindings.AddRange(new EffectListItemHandler().CommandsCollection());
        }

        public bool Sliding
        {
            get
            {
                return this._sliding;
            }
            set
            {
                this._sliding = value;
            }
        }

        public void Init(
            int allSessions,
            int effectPlaylist,
            int allPlaylistFiles,
            int allSessionsPlaylistSources,
            int allSessionsPlaylistSourcesInfo,
            int allCmds,
            int allHwSources)

        {
            // Base initialisation runs first. The views added below are registered by name and
            // later fetched with GetDataView.
            base.Init();

            m_EffectsList = new DbWpfCollection();
            // The collection becomes the bound data, so adding or removing items here updates
            // whatever displays this source.
            this.Data = m_EffectsList;

            m_SessionSourcesRows = new Dictionary<decimal, DataRow>();
            m_SessionSourcesInfoRows = new Dictionary<decimal, DataRow>();

            this.AddDataView(allSessions,
                "AllSessions",
                true,
                new DbAssignColumn("Flags_ACTIVE", typeof(bool)),
                new DbAssignColumn("SessionId", typeof(decimal)),
                new DbAssignColumn("pName", typeof(string)),
                new DbAssignColumn("PanelMode", typeof(string)),
                new DbAssignColumn("PanelVirtualInputId", typeof(decimal)),
                new DbAssignColumn("PanelUserId", typeof(decimal)));

            this.AddDataView(effectPlaylist,
                "EffectPlaylist",
                true,
                new DbAssignColumn("pName", typeof(string)));

            this.AddDataView(allPlaylistFiles,
                "AllPlaylistFiles",
                true,
                new DbAssignColumn("pFileName", typeof(string)));

            this.AddDataView(allSessionsPlaylistSources,
                "AllSessionsPlaylistSources",
                true,
                new DbAssignColumn("Flags_MUTED", typeof(bool)),
                new DbAssignColumn("Type", typeof(string)),
                new DbAssignColumn("Id", typeof(decimal)),
                new DbAssignColumn("Volume", typeof(decimal)));

            this.AddDataView(allSessionsPlaylistSourcesInfo,
                "AllSessionsPlaylistSourcesInfo",
                true,
                new DbAssignColumn("pActFile", typeof(string)),
                new DbAssignColumn("ActDuration", typeof(decimal)),
                new DbAssignColumn("State", typeof(string)),
                new DbAssignColumn("PlayState", typeof(string)));

            // Command rows. CmdPar1 is matched against a session id and CmdPar2 against an item's
            // SourceId when commands are routed to items.
            this.AddDataView(allCmds,
                "AllCmds",
                true,
                new DbAssignColumn("State", typeof(string)),
                new DbAssignColumn("Cmd", typeof(string)),
                new DbAssignColumn("CmdPar1", typeof(decimal)),
                new DbAssignColumn("CmdPar2", typeof(decimal)),
                new DbAssignColumn("CmdPar3", typeof(decimal)),
                new DbAssignColumn("CmdPar4", typeof(decimal)));
        }

        public override void DbDataChanged(SetDataEvent e)
        {
            m_AllSessions = GetDataView("AllSessions");
            // With no sessions, nothing is filled and no session activity check runs.
            if (m_AllSessions == null || m_AllSessions.Count == 0)
                return;

            // A change event from this table ends handling before any refill or activity check. A
            // null event has no row and passes through.
            if (e != null && e.m_Row.Table.TableName.Equals("loc_ELLELIX_SEST_SESSIONS_SOURCES"))
                return;

            // Each session is filled against the same item list in turn, so the items end up
            // refreshed with the last session's rows.
            foreach (DataRowView viewSession in m_AllSessions)
                this.FillSession(viewSession.Row);

            this.CheckSessionActiveState(e);
        }

        private void CheckSessionActiveState(SetDataEvent e)
        {
            // Only a concrete row event can trigger the check.
            if (e == null)
                return;

            // Only an update to a source-info row matters here; other event types and tables are
            // ignored.
            if (e != null &&
                e.m_Type == SetDataEventType.Changed &&
                e.m_Row.Table.TableName == Tables.ELLELIX_SEST_SESSIONS_SOURCES_INFO.LocalTableName)
            {
                // Only the first session from the AllSessions view is considered.
                var session = DatabaseManager.Instance.GetSessions(GetDataView("AllSessions")).FirstOrDefault();
                var sessionSourceInfo = new ELLELIX_SEST_SESSIONS_SOURCES_INFO_Entity(e.m_Row);
                // Continues only when the changed info belongs to that session, reports STOPPED
                // and has no current file (ActFileId -1).
                if (sessionSourceInfo.SessionId == session.SessionId &&
                    sessionSourceInfo.PlayState == TracePrintGenerated.ELLELIX_E_SES_PLAY_STATE.STOPPED &&
                    sessionSourceInfo.ActFileId == -1)
                {
                    DbDataTable sessionsSourcesTable = m_View.Accessor.GetTable(Tables.ELLELIX_SEST_SESSIONS_SOURCES.LocalTableName);
                    DbDataTable sessionSourcesInfoTable = m_View.Accessor.GetTable(Tables.ELLELIX_SEST_SESSIONS_SOURCES_INFO.LocalTableName);
                    var sessionsSources = DatabaseManager.Instance.GetSessionsSources(sessionsSourcesTable);
                    var sessionsSourcesInfo = DatabaseManager.Instance.GetSessionsSourcesInfo(sessionSourcesInfoTable);

                    // Deferred query for this session's editor player control sources; each use
                    // below enumerates it again.
                    var editorControlSource = 
                        sessionsSources.Where(sessionSource => 
                            sessionSource.Type == Tables.ELLELIX_SEST_SESSIONS_SOURCES.Type.ValueType.EDITOR_PLAYER_CONTROL &&
                            sessionSource.SessionId == session.SessionId);

                    // If the session has any active PLAY_LIST source, the session is left as it
                    // is.
                    if (sessionsSources.Any(sessionSource =>
                        sessionSource.Type == Tables.ELLELIX_SEST_SESSIONS_SOURCES.Type.ValueType.PLAY_LIST &&
                        sessionSource.SessionId == session.SessionId && sessionSource.Active) == false)
                    {
                        // The changed info must come from one of this session's editor control
                        // sources.
                        if (editorControlSource.Any(source => source.SourceId == sessionSourceInfo.SourceId &&
                                                               source.Type == Tables.ELLELIX_SEST_SESSIONS_SOURCES.Type.ValueType.EDITOR_PLAYER_CONTROL))
                        {
                            // Pairs every source-info row with its editor control source by
                            // SourceId; info rows of other sources drop out of the join.
                            var sessionPlayList = 
                                from sourceInfo in sessionsSourcesInfo
                                join source in editorControlSource on sourceInfo.SourceId equals source.SourceId
                                select new { sourceInfo, source };


                            // Editor sources of the session whose info still reports any state
                            // other than STOPPED.
                            var allPlayed = sessionPlayList.Where(ch =>
                                ch.source.SessionId == session.SessionId &&
                                ch.source.Type == Tables.ELLELIX_SEST_SESSIONS_SOURCES.Type.ValueType.EDITOR_PLAYER_CONTROL &&
                                ch.sourceInfo.PlayState != TracePrintGenerated.ELLELIX_E_SES_PLAY_STATE.STOPPED
                            ).Select(source => source.source);

                            // Example: with two editor sources, one just STOPPED and one PLAYING,
                            // allPlayed yields the playing one and the session stays active. Once
                            // both are STOPPED, allPlayed yields nothing and an active session is
                            // cleared.
                            if (session.Active && allPlayed.FirstOrDefault() == null)
                            {
                                session.Active = false;
                            }
                        }
                    }
                }
            }
        }

        private void FillSession(DataRow sessionRow)
        {
            // The shared session id is set first, because GetEffectCommands, item creation in
            // Refill and AddFile all read it.
            m_SessionId = (decimal)sessionRow["SessionId"];

            // The effect playlist is the first EffectPlaylist row, the same for every session.
            // Without it, files, sources and infos stay null and Refill removes every item.
            DataRow playListRow = GetEffectPlayList();
            DataRow[] effectCmds = GetEffectCommands(GetDataView("AllCmds"), m_SessionId);

            DataView playListFiles = null;
            DataView sessionSources = null;
            DataRow[] sessionSourcesInfo = null;

            if (playListRow != null)
            {
                playListFiles = GetPlayListFiles(playListRow);
                // Only sources of type PLAY_LIST whose Id equals the playlist id belong to the
                // effect list.
                sessionSources = GetSessionSources(m_SessionId, "PLAY_LIST", (decimal)playListRow["PlayListId"]);
                sessionSourcesInfo = GetSessionSourcesInfo(sessionSources);
            }

            this.Refill(sessionRow, playListRow, playListFiles, sessionSources, sessionSourcesInfo, effectCmds);
        }

        private DataRow[] GetSessionSourcesInfo(DataView sessionSources)
        {
            List<DataRow> sessionSourcesInfos = new List<DataRow>();

            DbDataTable sessionSourcesInfo = m_View.Accessor.GetTable("loc_ELLELIX_SEST_SESSIONS_SOURCES_INFO");
            if (sessionSourcesInfo != null)
            {
                foreach (DataRowView viewSessionsSources in sessionSources)
                {
                    // One Select runs per source row, filtered by that row's SessionId and
                    // SourceId, so the result holds the info rows of all those sources in source
                    // order. A source with no info row adds nothing.
                    var filter0 = ((System.Data.DataTable)sessionSourcesInfo).Select("SessionId=" + viewSessionsSources["SessionId"].ToString() + " AND SourceId=" + (viewSessionsSources)["SourceId"]);

                    sessionSourcesInfos.AddRange(filter0); 
                }
            }

            // The array is empty when the info table is absent.
            return sessionSourcesInfos.ToArray();
        }

        private DataView GetSessionSources(decimal sessionId, string type, decimal id)
        {
            DbDataTable sessionSources = m_View.Accessor.GetTable("loc_ELLELIX_SEST_SESSIONS_SOURCES");
            if (sessionSources == null)
                return null;

            // The row filter is built by concatenation. For example, session 3 and playlist 7 give
            // "SessionId=3 AND Type='PLAY_LIST' AND Id=7". Only current rows are included, so
            // deleted rows drop out.
            return new DataView((System.Data.DataTable)sessionSources,
                "SessionId=" + sessionId.ToString() + " AND Type='" + type + "' AND Id=" + id.ToString(),
                null,
                DataViewRowState.CurrentRows);
        }

        private DataView GetPlayListFiles(DataRow playList)
        {
            if (playList == null)
                return null;

            DbDataTable playlistFiles = m_View.Accessor.GetTable("loc_ELLELIX_SEST_PLAY_LISTS_FILES");
            if (playlistFiles == null)
                return null;

            // Files of the given playlist, current rows only. Returns null when either the row or
            // the table is missing.
            return new DataView((System.Data.DataTable)playlistFiles,
                "PlayListId=" + playList["PlayListId"].ToString(),
                null,
                DataViewRowState.CurrentRows);
        }

        private DataRow[] GetEffectCommands(DataView sessionEffectCommands, decimal sessionId)
        {
            List<DataRow> commands = new List<DataRow>();
            // Keeps rows whose CmdPar1 equals the session id; for session 5, only commands with
            // CmdPar1 5 are kept. The cast requires CmdPar1 to be non-null in every row.
            foreach (DataRowView cmdRow in sessionEffectCommands)
            {
                if ((decimal)cmdRow["CmdPar1"] == sessionId)
                    commands.Add(cmdRow.Row);
            }
            return commands.ToArray();
        }

        private DataRow GetEffectPlayList()
        {
            DataView playList = GetDataView("EffectPlaylist");
            // Returns null when the view is not registered or is empty. Otherwise it returns the
            // first row, whatever the count.
            if (playList == null || playList.Count <= 0)
                return null;

            return playList[0].Row;
        }

        public void Refill(DataRow sessionRow, DataRow effectPlayListRow, DataView effectPlayListFiles, DataView effectSessionSources, DataRow[] effectSessionSourcesInfo, DataRow[] effectSessionCommands)
        {
            m_LocSessionRow = sessionRow;
            // Commands are routed before the file loop, so they reach only items that already
            // exist and have a source id. Items created below get their commands on a later
            // refill.
            this.RefillCommands(effectSessionCommands);

            m_EffectPlayListRow = effectPlayListRow;
            // Kept for item_StatusChanged and SolveSessionActivity, which run outside a refill.
            m_EffectSessionSources = effectSessionSources;
            if (effectPlayListFiles != null && effectPlayListFiles.Count > 0)
            {
                EffectListItem item;
                foreach (DataRowView fileRow in effectPlayListFiles)
                {
                    item = null;
                    // Items are matched by file name. An unseen name creates an item and registers
                    // null cache entries under its FileId.
                    if ((item = GetFileListItem(fileRow["pFileName"].ToString())) == null)
                    {
                        item = new EffectListItem(this, fileRow.Row, m_SessionId);
                        item.StateChanged += new EffectListItem.StateChangedEventHandler(item_StatusChanged);
                        m_EffectsList.Add(item);

                        // Dictionary.Add throws ArgumentException if this FileId is already a key.
                        m_SessionSourcesRows.Add((decimal)fileRow["FileId"], null);
                        m_SessionSourcesInfoRows.Add((decimal)fileRow["FileId"], null);
                    }
                    // Every matched or new item has its session row, source row, source-info row
                    // and file row refreshed in this order. The info lookup depends on the source
                    // row chosen just before it.
                    item.RefillSessionRow(sessionRow);
                    item.RefillSessionSourceRow(GetSessionSourceRow(effectSessionSources, item));
                    item.RefillSessionSourceInfoRow(GetSessionSourceInfoRow(effectSessionSources, effectSessionSourcesInfo, item));
                    item.RefillPlayListRow(fileRow.Row);
                }
            }

            // Runs even when there are no files; in that case every item is removed.
            this.DeleteObsoleteListItems(effectPlayListFiles);
        }

        //indikator zmeny stavu
        private void item_StatusChanged(EffectListItem sender, EffectListItem.State status)
        {
            // The source row is requested again, so an item that had none can claim a free one
            // before the playing state is evaluated.
            sender.RefillSessionSourceRow(GetSessionSourceRow(m_EffectSessionSources, sender));
            SetPlayingState(sender);
        }

        private void DeleteObsoleteListItems(DataView effectPlayListFiles)
        {
            // Walks backwards so that RemoveAt does not shift items not yet visited.
            for (int i = this.m_EffectsList.Count - 1; i > -1; i--)
            {
                EffectListItem item = m_EffectsList[i] as EffectListItem;
                // Items with no name, or whose name is no longer among the files, are removed
                // together with both of their cache entries.
                if (item.Name == null || this.GetFileListRow(effectPlayListFiles, item.Name) == null)
                {
                    m_SessionSourcesRows.Remove((decimal)item.Value);
                    m_SessionSourcesInfoRows.Remove((decimal)item.Value);

                    m_EffectsList.RemoveAt(i);
                }
            }
        }

        private DataRow GetFileListRow(DataView effectPlayListFiles, string pFileName)
        {
            if (effectPlayListFiles == null)
                return null;

            // Uses an exact, case-sensitive name comparison; the first match wins.
            foreach (DataRowView rowView in effectPlayListFiles)
                if ((string)rowView["pFileName"] == pFileName)
                    return rowView.Row;

            return null;
        }

        private DataRow GetSessionSourceInfoRow(DataView effectSessionSources, DataRow[] effectSessionSourcesInfo, EffectListItem item)
        {
            DataRow sessionSourceInfoRow = null;
            // A cached info row is returned as is. Only an empty or missing entry triggers the
            // search.
            m_SessionSourcesInfoRows.TryGetValue((decimal)item.Value, out sessionSourceInfoRow);
            if (sessionSourceInfoRow == null)
            {
                DataRow sessionSourceRow = GetSessionSourceRow(effectSessionSources, item);
                if (sessionSourceRow != null)
                {
                    // Takes the first info row with the same SessionId and SourceId as the item's
                    // source row and caches it. With no source row, the result stays null and is
                    // retried on the next call.
                    foreach (DataRow sourceInfoRow in effectSessionSourcesInfo)
                        if ((decimal)sourceInfoRow["SessionId"] == (decimal)sessionSourceRow["SessionId"] &&
                            (decimal)sourceInfoRow["SourceId"] == (decimal)sessionSourceRow["SourceId"])
                        {
                            sessionSourceInfoRow = sourceInfoRow;
                            m_SessionSourcesInfoRows[(decimal)item.Value] = sourceInfoRow;
                            break;
                        }
                }
            }
            return sessionSourceInfoRow;
        }

        public DataRow GetSessionSourceRow(DataView effectSessionSources, EffectListItem item)
        {
            DataRow sessionSourceRow = null;
            // A cached row wins; otherwise the first source row not yet held by any item is
            // claimed. Example: three items and two free sources A and B are filled in file order.
            // The first two items get A and B, and the third gets null until a free row appears in
            // the view.
            m_SessionSourcesRows.TryGetValue((decimal)item.Value, out sessionSourceRow);
            if (sessionSourceRow == null)
            {
                foreach (DataRowView sourceRow in effectSessionSources)
                {
                    if (this.IsSourceRowAssigned(sourceRow.Row) == false)
                    {
                        m_SessionSourcesRows[(decimal)item.Value] = sourceRow.Row;
                        sessionSourceRow = sourceRow.Row;
                        break;
                    }
                }
            }
            return sessionSourceRow;
        }

        public void SetPlayingState(EffectListItem item)
        {
            EffectPlayingChanged(item);
        }

        private void EffectPlayingChanged(EffectListItem item)
        {
            // Microphone auto-mute handling runs over the whole list first. SolveSessionActivity
            // then reads the microphone's Muted flag.
            ConsoleMain.m_MicSource.SolveAutoMute(m_EffectsList);
            this.SolveSessionActivity(item);
        }

        private void SolveSessionActivity(EffectListItem item)
        {
            bool allInactive = true;
            // Any active source row of the session leaves the session flag untouched and skips the
            // save.
            foreach (DataRowView rowEffect in m_EffectSessionSources)
                if ((bool)rowEffect["Flags_ACTIVE"] == true)
                {
                    allInactive = false;
                    break;
                }

            if (allInactive == true && m_LocSessionRow != null)
            {
                // With the microphone muted, a stopped item clears the session's Flags_ACTIVE and
                // a playing one sets it; the flag is written only when it differs. When the
                // microphone is not muted, or the item is in another state, the flag is left
                // alone.
                if (ConsoleMain.m_MicSource.m_MicData.Muted == true && item.EffectState.Equals(EffectListItem.State.Stopped))
                {
                    if ((bool)m_LocSessionRow["Flags_ACTIVE"] == true)
                        m_LocSessionRow["Flags_ACTIVE"] = false;
                }
                else if (ConsoleMain.m_MicSource.m_MicData.Muted == true && item.EffectState.Equals(EffectListItem.State.Playing))
                {
                    if ((bool)m_LocSessionRow["Flags_ACTIVE"] == false)
                        m_LocSessionRow["Flags_ACTIVE"] = true;
                }

                // Saves whenever all sources are inactive and a session row exists, even if the
                // flag did not change.
                ZenvoFenConsoleWpfAPI.Main.ConsoleMain.SaveDb();
            }
        }

        private bool IsSourceRowAssigned(DataRow source)
        {
            // Linear search over the cached values; this keeps one source row from being given to
            // two items.
            return m_SessionSourcesRows.ContainsValue(source);
        }

        private EffectListItem GetFileListItem(string pFileName)
        {
            // Linear scan by file name that returns the first item with that name, or null.
            for (int i = 0; i < m_EffectsList.Count; i++)
            {
                EffectListItem item = m_EffectsList[i] as EffectListItem;
                if (item.Name == pFileName)
                    return item;
            }

            return null;
        }

        private void RefillCommands(DataRow[] effectSessionCommands)
        {
            EffectListItem item;
            foreach (DataRow cmdRow in effectSessionCommands)
            {
                // CmdPar1 is taken as the session id and CmdPar2 as the source id. Commands with
                // no matching item are dropped.
                item = GetFileListItem((decimal)cmdRow["CmdPar1"], (decimal)cmdRow["CmdPar2"]);
                if (item != null)
                    item.RefillCmdRow(cmdRow);
            }
        }

        public void RefillVol(DataRow effectPlaylistSessionSourcesVol)
        {
            // Unlike the lookup helpers, this updates every item with this SessionId and SourceId,
            // not just the first.
            for (int i = 0; i < m_EffectsList.Count; i++)
            {
                EffectListItem item = m_EffectsList[i] as EffectListItem;
                if (item.SessionId == (decimal)effectPlaylistSessionSourcesVol["SessionId"] &&
                     item.SourceId == (decimal)effectPlaylistSessionSourcesVol["SourceId"])
                {
                    item.RefillSessionSourceVolRow(effectPlaylistSessionSourcesVol);
                }
            }
        }

        private EffectListItem GetFileListItem(decimal sessionId, decimal sourceId)
        {
            for (int i = 0; i < m_EffectsList.Count; i++)
            {
                EffectListItem item = m_EffectsList[i] as EffectListItem;
                if (item.SessionId == sessionId && item.SourceId == sourceId)
                    return item;
            }

            return null;
        }

        private DataRow GetHwSource()
        {
            DataView allMicSources = GetDataView("AllHwSources");
            // Returns the row of the microphone selected in user preferences, or null when none
            // matches.
            foreach (DataRowView rowMic in allMicSources)      
                if ((decimal)rowMic["HwSourceId"] == ConsoleMain.m_UserPref.m_SelectedMicId)
                    return rowMic.Row;

            return null;
        }

        public void AddFile(string fileName)
        {
            // Needs a prior Refill, because m_EffectPlayListRow is read here. The file is added to
            // that playlist for the last filled session, and AddDone runs with the outcome.
            PlaylistUtils.AddFileToPlayList(fileName, (decimal)m_EffectPlayListRow["PlayListId"], m_SessionId, true, new WrapperBoolDel(AddDone), true);
        }

        private void AddDone(bool done)
        {
            // The database is saved only when the add reported success.
            if (done)
            {
                ConsoleMain.SaveDb();
            }
        }

        /// <summary>
        /// Nothing is released on exit.
        /// </summary>
        protected override void Exit()
        { }
    }
}

/*
 * Holds all database state for the wrapper in one static class and drives it from events that
 * DbExternal publishes. ProcessEvent is the single entry point. While connected, or for the local
 * database, replies go to per-table read commands. Otherwise m_State picks a handler in the login
 * chain (secure key, info, scheme) or in the backup, restore, get and put synchronization state
 * machines. In offline modes the stored copy, its change log and the notification buffers live in
 * the m_Stored* and m_Notify* fields, and SaveDb and LoadDb write them to and read them from an
 * XML file. StoreChanges folds edits of the active data set into the change log, and CreateActDb
 * followed by ApplyChanges rebuilds the active set from stored data plus that log.
 */
namespace Wrapper
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.IO;
    using System.Linq;
    using System.Text;
    using System.Xml;
    using System.Xml.XPath;
    using System.Windows.Forms;
    using System.Xml.Serialization;
    using CommonUtils;
    using CommonUtils.Misc;

    /// <summary>
    /// All members are static, so there is one database session per process; m_State decides which
    /// handler in ProcessEvent receives the next event.
    /// </summary>
    public static class DbMain
    {
        /// <summary>
        /// Serves two roles: the 10 ms interval of m_SaveTimer, and the divisor in
        /// CheckDoEventsInterval, which pumps messages on every tenth request count.
        /// </summary>
        private const int m_DoEventsInterval = 10;
        /// <summary>
        /// Matches the four AddProgress(1) calls in SaveDb: after the header, the scheme, the data
        /// and the changes.
        /// </summary>
        private const int SAVE_STEPS = 4;
        /// <summary>
        /// Matches the seven AddProgress(1) calls on the normal LoadDb path: after the backup
        /// housekeeping, after the version check, and after the scheme, data, changes, CreateActDb
        /// and ApplyChanges steps.
        /// </summary>
        private const int LOAD_STEPS = 7;
        /// <summary>
        /// Current phase of the connection: NotConnected after Stop, Connected once usable, and one
        /// of the Backup*, Restore*, Get* or Put* values while a synchronization transaction is
        /// running.
        /// </summary>
        public static DbState m_State;
        /// <summary>
        /// Online or local save in progress; Save refuses to start another while one exists whose
        /// Finished is false.
        /// </summary>
        public static DbSave m_Save;
        /// <summary>
        /// Created lazily on the first offline-connected Save and reused afterwards; each Tick
        /// disables it, so it fires once per Save.
        /// </summary>
        public static Timer m_SaveTimer;
        /// <summary>
        /// When false, Save reports failure at once and CheckSaved reports nothing to save;
        /// SchemeLoaded also withholds the Changes and Restore choices.
        /// </summary>
        public static bool m_SaveEnabled;
        public static bool m_ChangesLocked = false;
        /// <summary>
        /// True only while Disconnect is clearing the online tables.
        /// </summary>
        public static bool m_OnlineClearing = false;
        /// <summary>
        /// Scheme cache folder, always ending in a directory separator so that GettingInfo can
        /// append a file name directly.
        /// </summary>
        public static string m_CacheDir;
        /// <summary>
        /// Reference returned by GetDbInfo; GettingInfo ignores replies whose m_Ref differs.
        /// </summary>
        public static int m_InfoRef;
        /// <summary>
        /// Path of the scheme cache file that GettingScheme must write; non-null only while a
        /// remote scheme read started after a cache miss is outstanding.
        /// </summary>
        public static string m_HashName;
        /// <summary>
        /// Data of the tables whose names start with "loc_"; built by InitLocalDb and left null if
        /// that fails.
        /// </summary>
        public static DbDataSet m_LocalDb;
        public static DbScheme m_LocalScheme;
        /// <summary>
        /// Data the user works on: online rows, or in offline modes the stored image with the
        /// change log replayed on top.
        /// </summary>
        public static DbDataSet m_ActDb;
        public static DbScheme m_ActScheme;
        /// <summary>
        /// Identity and last log number from the server's info reply; m_ActGuid is compared with
        /// m_StoredGuid to decide whether incremental changes can be exchanged.
        /// </summary>
        public static Guid m_ActGuid;
        public static int m_ActLogNr;
        /// <summary>
        /// Full path of the offline database file, set by PrepareStorageDirectory; SaveDb writes a
        /// sibling with a ".tmp" suffix first.
        /// </summary>
        public static string m_StoredFilename;
        /// <summary>
        /// Server image of the offline database; each row carries the server page it came from in
        /// its __page column.
        /// </summary>
        public static DbDataSet m_StoredDb;
        /// <summary>
        /// Offline edits not yet sent, one row per key with __state 'i', 'u' or 'd'; columns that
        /// were not changed hold DBNull.
        /// </summary>
        public static DbDataSet m_StoredChanges;
        /// <summary>
        /// Scheme the stored file was written with; SchemeLoaded compares it with m_ActScheme
        /// before any exchange.
        /// </summary>
        public static DbScheme m_StoredScheme;
        /// <summary>
        /// Last server log number merged into m_StoredDb; -1 marks a database that was never
        /// synchronized (set by CreateDb).
        /// </summary>
        public static int m_StoredLogNr;
        public static Guid m_StoredGuid;
        /// <summary>
        /// Id of a put transaction that was locked but whose commit outcome is not known, or -1. It
        /// is written into the file so that ChangesStart can ask the server about it on the next
        /// run.
        /// </summary>
        public static int m_StoredTransaction = -1;
        /// <summary>
        /// Set to true only when a synchronization started from Save (m_SyncSaving) reaches its
        /// end; Save passes it to its callback after the save dialog closes.
        /// </summary>
        private static bool m_OfflineSaveOk;
        /// <summary>
        /// Kept from the last Save call so SaveDone knows whether the progress dialog or the custom
        /// bar is in use.
        /// </summary>
        private static bool m_ShowSaveProgress = false;
        /// <summary>
        /// Callback from the last Save call, invoked later by SaveDone when the save finishes
        /// asynchronously.
        /// </summary>
        private static WrapperBoolDel m_SaveDoneDel;
        /// <summary>
        /// When set, save progress goes to this bar instead of WrapperMain.m_Progress.
        /// </summary>
        private static ProgressBarProxy m_CustomProgressBar = null;
        /// <summary>
        /// Flag and result written by CheckSavedDone and polled by CheckSaved while it pumps
        /// messages.
        /// </summary>
        private static bool m_CheckSavedDone;
        private static bool m_CheckSavedDoneResult;
        /// <summary>
        /// The table whose notification NotifyRecieved is handling; null at all other times.
        /// </summary>
        public static DbDataTable m_NotifyTable;
        /// <summary>
        /// Generation counter for volatile tables. Each full reload increments it and stamps rows
        /// with it in __volid, and rows still carrying an older value were not resent and are
        /// deleted.
        /// </summary>
        private static int m_VolatileId = 0;
        /// <summary>
        /// Pages still expected in the current backup, restore or get transaction; counted down
        /// once per indication.
        /// </summary>
        private static int m_SyncPages;
        /// <summary>
        /// Transaction id of the running synchronization; replies that carry another m_Tran are
        /// ignored.
        /// </summary>
        private static int m_SyncTran;
        /// <summary>
        /// Cursor (table index, row index) for sending stored or change rows in chunks during
        /// restore and put; the row index is also reused to walk m_NulRows.
        /// </summary>
        private static int m_SyncActTab;
        private static int m_SyncActRow;
        /// <summary>
        /// True when the synchronization was started from Save. Completion and errors are then
        /// reported through the save dialog instead of by disconnecting or a fatal error.
        /// </summary>
        private static bool m_SyncSaving;
        /// <summary>
        /// Maps a server page number to the stored rows on that page; built by ChangesStart and
        /// consumed at the end of the get phase.
        /// </summary>
        private static Dictionary<int, SyncPageInfo> m_SyncPageRecords;
        /// <summary>
        /// Twice the number of rows in writable change tables; used for the progress maximum and to
        /// decide whether a put phase follows the get phase.
        /// </summary>
        private static int m_ChangesRowsCount;
        /// <summary>
        /// Progress caption for ChangesStartInt, chosen by ChangesStart.
        /// </summary>
        private static string m_NextProgressString;
        /// <summary>
        /// Save items built from writable tables with Nul storage; sent after the change rows in a
        /// put started from Save, and null when there are none.
        /// </summary>
        private static List<DbSaveItem> m_NulRows;
        /// <summary>
        /// Reference of the one outstanding Nul item request; PutEvent matches replies against it.
        /// </summary>
        private static int m_ActRef;
        /// <summary>
        /// Notification records collected since the last SyncCommit; SyncCommitInd moves them into
        /// m_NotifyList.
        /// </summary>
        private static DbSyncNotify m_NotifyAct;
        /// <summary>
        /// Committed notification batches keyed by server log number, waiting for SyncApplyNotify
        /// to apply them in log order.
        /// </summary>
        private static Dictionary<int, DbSyncNotify> m_NotifyList;
        public static event DataSetCreatedHandler OnDataSetCreated;
        public static event WrapperVoidDel BeginUndo;
        public static event WrapperVoidDel EndUndo;
  
        /// <summary>
        /// Prepares the scheme cache folder; GettingInfo falls back to a remote scheme read
        /// whenever m_CacheDir is null.
        /// </summary>
        public static void Init()
        {
            m_CacheDir = WrapperMain.m_AppStorage.GetConfigFilePath(AppConsts.DbCacheDir) + Path.DirectorySeparatorChar;
            if (Directory.Exists(m_CacheDir) == false)
                Directory.CreateDirectory(m_CacheDir);
        }
        
        /// <summary>
        /// A null set is ignored; otherwise each table runs its own XMLCleanup.
        /// </summary>
        public static void XMLCleanup(DbDataSet set) {
            if (set == null)
                return;
            foreach (DbDataTable table in set.Tables)
            {
                table.XMLCleanup();
            }
        }

        /// <summary>
        /// Covers the four data sets that can exist at once; any of them may be null.
        /// </summary>
        public static void XMLCleanup()
        {
            XMLCleanup(m_LocalDb);
            XMLCleanup(m_ActDb);
            XMLCleanup(m_StoredDb);
            XMLCleanup(m_StoredChanges);
        }
        
        /// <summary>
        /// Ensures the device storage folder exists and sets m_StoredFilename inside it. Returns
        /// false when the folder is missing and the user declines to create it, or when creation
        /// throws. With ask_to_create false the folder is created without a prompt.
        /// </summary>
        public static bool PrepareStorageDirectory(bool ask_to_create)
        {
            string directory_name = Path.GetFullPath(WrapperMain.m_ActDevice.m_Storage);
            if (Directory.Exists(directory_name) == false)
            {
                string message;
                // string.Format throws if the localized text has malformed placeholders, so the
                // unformatted text is shown instead.
                try
                {
                    message = string.Format(National.GetText("WRAPPER_NO_FOLDER"), directory_name);
                }
                catch
                {
                    message = National.GetText("WRAPPER_NO_FOLDER");
                }
                bool can_create = true;
                if (ask_to_create != false)
                { 
                    can_create = MessageBox.Show(message, National.GetText("COMMON_APP_NAME"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;
                }
                if (can_create != false)
                {
                    try
                    {
                        Directory.CreateDirectory(directory_name);
                    }
                    catch
                    {
                        MessageBox.Show(National.GetText("WRAPPER_FOLDER_CREATION_FAILED"), National.GetText("COMMON_APP_NAME"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
            m_StoredFilename = Path.Combine(directory_name, AppConsts.DbFileName);
            return true;
        }

        /// <summary>
        /// Only the offline path does work here; in online mode the database stays NotConnected
        /// until Connect starts the login chain.
        /// </summary>
        public static void Start()
        {
            Stop();
            if (!WrapperMain.m_ActOnline)
            {
                if ((WrapperMain.m_ActDevice == null) || (WrapperMain.m_ActCon == null))
                {
                    throw new SystemException("Offline mode must have parameteres set!");
                }
                // A missing folder ends the start quietly, because ask_to_create is false and only
                // a creation error shows a message.
                if (!PrepareStorageDirectory(false))
                {
                    return;
                }
                // A null text selects the default captions, and true asks the user about a version
                // mismatch; DbReady runs only when the file was loaded or created.
                if (LoadDb(null, true))
                {
                    DbReady(false);
                }
            }
        }

        /// <summary>
        /// Drops the active and stored data and the whole notification buffer. m_LocalDb,
        /// m_StoredFilename, the stored log number and the stored guid are left untouched.
        /// </summary>
        public static void Stop()
        {
            m_State = DbState.NotConnected;
            m_Save = null;
            m_ActDb = null;
            m_ActScheme = null;
            m_StoredDb = null;
            m_StoredChanges = null;
            m_StoredScheme = null;
            m_StoredTransaction = -1;
            SyncClearNotify(true);
        }

        /// <summary>
        /// Starts the login chain from NotConnected only; ProcessEvent passes the secure key reply
        /// to GettingSecureKey. In any other state the call only drops m_Save.
        /// </summary>
        public static void Connect()
        {
            m_Save = null;
            if (m_State == DbState.NotConnected)
            {
                m_HashName = null;
                SyncClearNotify(true);
                DbExternal.SecGetActKey(false, DbConst.SecureKey);
                m_State = DbState.SecureKey;
            }
        }

        /// <summary>
        /// Online mode throws the data away and returns to login. The offline modes keep or rebuild
        /// data from the stored copy. Any other mode only resets the state.
        /// </summary>
        public static void Disconnect()
        {
            if (WrapperMain.Mode == DbMode.Online)
            {
                if (m_State != DbState.NotConnected)
                {
                    if (m_ActDb != null)
                    {
                        // Tables are cleared one by one before the set itself, with
                        // m_OnlineClearing raised only around that work.
                        m_OnlineClearing = true;
                        foreach (DataTable table in m_ActDb.Tables)
                        {
                            table.Clear();
                        }
                        m_ActDb.Clear();
                        m_ActDb = null;
                        m_OnlineClearing = false;
                    }
                    m_Save = null;
                    m_State = DbState.NotConnected;
                    WrapperMain.SetMode(DbMode.Login);
                }
            }
            else if ((WrapperMain.Mode == DbMode.OfflineConnected) || (WrapperMain.Mode == DbMode.Offline))
            {
                // The default branch covers every state not listed below, such as the Backup,
                // Restore, Get and Put states. Partly updated data is discarded by reloading the
                // file; if that fails, the user is sent back to login and a pending connection is
                // cancelled.
                switch (m_State)
                {
                    default:
                        {
                            m_State = DbState.NotConnected;
                            if (!RestoreDb())
                            {
                                WrapperMain.LoginInfoEvent(LoginState.UnsuccesfullTryToLog, null);
                                WrapperMain.SetMode(DbMode.Login);
                                if (WrapperMain.m_IsConnecting)
                                {
                                    WrapperMain.m_Connecting.CancelDialog();
                                    WrapperMain.CancelConnection();
                                }
                            }
                            else
                            {
                                WrapperMain.SetMode(DbMode.Offline);
                            }
                            break;
                        }
                    // No data has been changed yet in these login steps, so there is nothing to
                    // roll back.
                    case DbState.NotConnected:
                    case DbState.Info:
                    case DbState.SecureKey:
                    case DbState.Scheme:
                        {
                            m_State = DbState.NotConnected;
                            break;
                        }
                    // Keeps offline edits and server updates. StoreChanges moves edits into the
                    // change log, SyncApplyNotify(false) advances the stored copy through the
                    // buffered log numbers, and the file is saved. The five AddProgress calls here
                    // plus the four inside SaveDb make up the maximum of 9.
                    case DbState.Connected:
                        {
                            WrapperMain.ShowProgress("WRAPPER_DISCONNECTING", null, 9);
                            StoreChanges();
                            WrapperMain.AddProgress(1);
                            SyncApplyNotify(false);
                            SyncClearNotify(true);
                            WrapperMain.AddProgress(1);
                            SaveDb(false);
                            // Must be NotConnected before CreateActDb, so that it takes the stored
                            // scheme and builds an offline Act set rather than an ActConnected
                            // one.
                            m_State = DbState.NotConnected;
                            CreateActDb(false, ref m_ActDb, ref m_ActScheme, m_StoredDb, m_StoredScheme);
                            WrapperMain.AddProgress(1);
                            // Replays the change log on top of the fresh stored copy, so the
                            // offline view still shows the unsent edits.
                            ApplyChanges(m_ActDb, m_StoredChanges);
                            WrapperMain.AddProgress(1);
                            WrapperMain.SetMode(DbMode.Offline);
                            WrapperMain.AddProgress(1);
                            WrapperMain.HideProgress();
                            break;
                        }
                }
                m_Save = null;
                // Refreshes the viewer's list after whichever branch ran.
                if (WrapperMain.DbViewer != null)
                {
                    WrapperMain.DbViewer.InitListBox();
                }
            }
            else m_State = DbState.NotConnected;
        }

        /// <summary>
        /// Handles the reply to the request sent by Connect; any other event is ignored and the
        /// state stays SecureKey.
        /// </summary>
        private static void GettingSecureKey()
        {
            if ((DbExternal.m_Event != EDbEvent.Command) || (DbExternal.m_UserRef != DbConst.SecureKey))
                return;
            // Requests the database info and keeps its reference; GettingInfo handles the reply.
            m_InfoRef = DbExternal.GetDbInfo(0);
            m_State = DbState.Info;
        }

        /// <summary>
        /// Expects exactly one 16-byte array in the reply, used to name the scheme cache file; a
        /// reply of any other shape is ignored and the state stays Info.
        /// </summary>
        private static void GettingInfo()
        {
            if ((DbExternal.m_Event != EDbEvent.Command) || (m_InfoRef != DbExternal.m_Ref))
                return;
            if ((DbExternal.m_Bytes == null) || (DbExternal.m_Bytes.Count != 1) || (DbExternal.m_Bytes[0].Length != 16))
                return;
            m_ActGuid = DbExternal.m_Guid;
            m_ActLogNr = DbExternal.m_LastLogNr;
            if (m_CacheDir != null)
            {
                StringBuilder name_builder = new StringBuilder(m_CacheDir);
                // Builds the cache name from the 16 bytes as 32 upper-case hex digits, two per
                // byte; for example, bytes 0x0A and 0xFF become "0AFF".
                for (int i = 0; i < 16; i++)
                    name_builder.AppendFormat("{0:X2}", DbExternal.m_Bytes[0][i]);
                name_builder.Append(".xml");
                m_HashName = name_builder.ToString();
                // A readable cached scheme skips the remote read. Any failure falls back to
                // ReadRemoteScheme and keeps m_HashName set, so that GettingScheme writes the
                // cache.
                try
                {
                    m_ActScheme = DbScheme.CreateFromXML(m_HashName);
                }
                catch
                {
                    m_State = DbState.Scheme;
                    // The state changes before the request, so the reply is routed to
                    // GettingScheme.
                    DbExternal.ReadRemoteScheme();
                    return;
                }
                m_HashName = null;
                SchemeLoaded();
            }
            else
            {
                m_HashName = null;
                m_State = DbState.Scheme;
                DbExternal.ReadRemoteScheme();
            }
        }

        private static void GettingScheme()
        {
            // A failed scheme read stops everything and reports a fatal error.
            if (DbExternal.m_Error != null)
            {
                Stop();
                WrapperMain.FatalDbError(DbExternal.m_Error);
                return;
            }
            try
            {
                // Builds the scheme from what DbExternal has just read; a DbExc here is fatal as
                // well.
                m_ActScheme = DbScheme.CreateFromWrapper(false);
            }
            catch (DbExc exc)
            {
                Stop();
                WrapperMain.FatalDbError(exc.Message);
                return;
            }
            // Writing the cache is best effort: a failure is ignored and the scheme is used
            // anyway.
            try
            {
                if (m_HashName != null)
                    m_ActScheme.SaveToXML(m_HashName);
            }
            catch
            {
            }
            m_HashName = null;
            SchemeLoaded();
        }

        /// <summary>
        /// In offline mode, decides how the stored copy and the server are reconciled. Differing
        /// schemes are incompatible. No live SEC_LOGINS row allows neither changes nor restore. A
        /// never-synced file (log -1) with an empty active set is backed up. The same guid allows
        /// Changes, and a different guid must be asked. Outside offline mode an empty online set is
        /// built instead.
        /// </summary>
        private static void SchemeLoaded()
        {
            try
            {
                if (WrapperMain.Mode == DbMode.Offline)
                {
                    DbSyncType sync_type = DbSyncType.Canceled;
                    string sync_text = "";
                    bool can_changes = true;
                    bool is_restore = true;
                    // Only Cfg tables are compared in detail; see CompareSchemes.
                    DbSchemeDiff cmp = CompareSchemes(m_StoredScheme, m_ActScheme);
                    if (cmp != DbSchemeDiff.Same)
                    {
                        sync_text = "WRAPPER_CHOOSE_SYNC_INCOMAPTIBLE";
                        is_restore = false;
                        can_changes = false;
                    }
                    else
                    {
                        sync_text = "WRAPPER_CHOOSE_SYNC_NORMAL";
                        if (!CanBeSaved())
                        {
                            is_restore = false;
                            can_changes = false;
                            sync_text = "WRAPPER_CHOOSE_SYNC_LOGINS_NOT_EMPTY";
                        }
                        else if (m_StoredLogNr == -1)
                        {
                            bool empty = true;
                            can_changes = false;
                            foreach (DataTable table in m_ActDb.Tables)
                            {
                                if (table.Rows.Count > 0)
                                {
                                    empty = false;
                                    break;
                                }
                            }
                            if (empty)
                            {
                                sync_type = DbSyncType.Backup;
                            }
                            else
                            {
                                sync_text = "WRAPPER_CHOOSE_SYNC_NOT_EMTPY";
                            }
                        }
                        else
                        {
                            if (m_ActGuid == m_StoredGuid)
                            {
                                sync_type = DbSyncType.Changes;
                            }
                            else
                            {
                                sync_type = DbSyncType.Canceled;
                                can_changes = false;
                                sync_text = "WRAPPER_CHOOSE_SYNC_NOT_EQUAL";
                            }
                        }
                    }
                    // Any one of these conditions shows the dialog. With auto-sync on, saving
                    // allowed and a type already chosen, the exchange starts without asking.
                    if ((WrapperMain.m_ActDevice.m_AutoSync == false) || (sync_type == DbSyncType.Canceled) || (m_SaveEnabled == false))
                    {
                        DbChooseSyncType sync = new DbChooseSyncType();
                        // Restore and the change exchange are offered only when saving is enabled.
                        if (can_changes && m_SaveEnabled)
                            sync.m_Changes = DbChooseSyncTypeChanges.Changes;
                        else sync.m_Changes = DbChooseSyncTypeChanges.None;
                        sync.m_IsRestore = is_restore && m_SaveEnabled;
                        sync.m_Text = sync_text;
                        if (sync.ShowDialog(WrapperMain.MainForm) == DialogResult.Cancel)
                        {
                            sync_type = DbSyncType.Canceled;
                        }
                        else
                        {
                            sync_type = sync.m_SyncType;
                        }
                    }
                    // Changes and Restore still require m_SaveEnabled even when picked in the
                    // dialog; Backup does not.
                    switch (sync_type)
                    {
                        case DbSyncType.Changes:
                            if (m_SaveEnabled) ChangesStart(false);
                            break;
                        case DbSyncType.Restore:
                            if (m_SaveEnabled) RestoreStart(false);
                            break;
                        case DbSyncType.Backup:
                            BackupStart(false);
                            break;
                        // Cancelling leaves the offline data as loaded and stops communication.
                        case DbSyncType.Canceled:
                            WrapperMain.CancelCommunication();
                            m_State = DbState.NotConnected;
                            break;
                    }
                }
                else
                {
                    // Online mode keeps no local copy: the data set starts empty and is filled by
                    // table read commands.
                    m_ActDb = m_ActScheme.CreateDataSet(DbDataSetType.Online);
                    m_State = DbState.Connected;
                    DbReady(false);
                }
            }
            catch (DbExc exc)
            {
                Stop();
                WrapperMain.FatalDbError(exc.Message);
            }
        }

        /// <summary>
        /// RestoreDb passes error true, so the login is not reported as successful; the viewer and
        /// mode are refreshed either way. Outside online mode, the mode becomes OfflineConnected
        /// only when m_State is Connected.
        /// </summary>
        public static void DbReady(bool error)
        {
            if (WrapperMain.m_IsConnecting && !error)
            {
                WrapperMain.LoginInfoEvent(LoginState.Logged, null);  
                WrapperMain.m_Connecting.CancelDialog();
                WrapperMain.ConnectionDone();
            }
            if (WrapperMain.DbViewer != null)
            {
                WrapperMain.DbViewer.InitListBox();
            }
            if (WrapperMain.m_ActOnline)
            {
                WrapperMain.SetMode(DbMode.Online);
            }
            else
            {
                if (m_State == DbState.Connected)
                    WrapperMain.SetMode(DbMode.OfflineConnected);
                else 
                    WrapperMain.SetMode(DbMode.Offline);
            }
        }

        /// <summary>
        /// Reads the event most recently stored in DbExternal's static fields. Sync notifications
        /// and commits are buffered whatever the state. Otherwise, when connected or when the event
        /// belongs to the local database, Command replies are routed by m_UserRef. Before that
        /// point, m_State chooses the login or synchronization handler.
        /// </summary>
        public static void ProcessEvent()
        {
            if ((DbExternal.m_Event == EDbEvent.SyncNotifyInsert) || (DbExternal.m_Event == EDbEvent.SyncNotifyDelete) || (DbExternal.m_Event == EDbEvent.SyncNotifyUpdate))
            {
                SyncNotifyInd();
                return;
            }
            if (DbExternal.m_Event == EDbEvent.SyncCommit)
            {
                SyncCommitInd();
                return;
            }
            // The local database needs no login chain, so its replies are handled even while
            // m_State is still in the login steps.
            if ((m_State == DbState.Connected) || DbExternal.m_LocalDb)
            {
                switch (DbExternal.m_Event)
                {
                    case EDbEvent.NotifyInsert:
                    case EDbEvent.NotifyDelete:
                    case EDbEvent.NotifyUpdate:
                        NotifyRecieved();
                        break;
                    case EDbEvent.Command:
                        switch (DbExternal.m_UserRef)
                        {
                            // A PutBegin or GetBegin reply arriving in this branch is answered by
                            // closing its transaction with SyncEnd.
                            case DbConst.PutBegin:
                            case DbConst.GetBegin:
                                DbExternal.SyncEnd(DbConst.GetEnd, DbExternal.m_Tran);
                                break;
                            case DbConst.GetEnd:
                                ProcessCommandEvent();
                                break;
                            default:
                                // Save replies belong to m_Save; any other user ref is a table
                                // index handled by ProcessCommandEvent.
                                if (DbExternal.m_UserRef == DbConst.Save)
                                {
                                    if (m_Save != null)
                                    {
                                        m_Save.ProcessEvent();
                                    }
                                }
                                else
                                {
                                    ProcessCommandEvent();
                                }
                                break;
                        }
                        break;
                }
            }
            else
            {
                switch (m_State)
                {
                    case DbState.SecureKey:
                        GettingSecureKey();
                        break;
                    case DbState.Info:
                        GettingInfo();
                        break;
                    case DbState.Scheme:
                        GettingScheme();
                        break;
                    case DbState.BackupBegin:
                    case DbState.BackupInd:
                    case DbState.BackupEnd:
                        BackupEvent();
                        break;
                    case DbState.RestoreBegin:
                    case DbState.RestoreReq:
                    case DbState.RestoreCommit:
                    case DbState.RestoreInd:
                    case DbState.RestoreEnd:
                        RestoreEvent();
                        break;
                    case DbState.GetTranState:
                    case DbState.GetBegin:
                    case DbState.GetInd:
                    case DbState.GetEnd:
                        GetEvent();
                        break;
                    case DbState.PutBegin:
                    case DbState.PutReq:
                    case DbState.PutNul:
                    case DbState.PutLockTran:
                    case DbState.PutCommit:
                    case DbState.PutEnd:
                        PutEvent();
                        break;
                }
            }
        }
        
        /// <summary>
        /// Any exception leaves both local fields null, so "loc_" lookups in GetTable,
        /// GetEnumByName and GetBitFieldByName then return null.
        /// </summary>
        public static void InitLocalDb()
        {
            try
            {
                if (!DbExternal.ReadLocalScheme(true))
                    return;
                m_LocalScheme = DbScheme.CreateFromWrapper(true);
                m_LocalDb = m_LocalScheme.CreateDataSet(DbDataSetType.Online);
            }
            catch
            {
                m_LocalScheme = null;
                m_LocalDb = null;
            }
        }

        /// <summary>
        /// Names starting with "loc_" are looked up in the local database and all others in the
        /// active one; for example, "loc_x" searches m_LocalDb. Returns null when that data set
        /// does not exist.
        /// </summary>
        public static DbDataTable GetTable(string tabname)
        {
            DbDataSet set;
            if (tabname.StartsWith("loc_"))
            {
                set = m_LocalDb;
            }
            else
            {
                set = m_ActDb;
            }
            if (set == null)
            {
                return null;
            }
            else
            {
                return set.FindTable(tabname);
            }
        }

        public static DbDataSet GetDataSet(bool local_db)
        {
            return local_db ? m_LocalDb : m_ActDb;
        }

        public static DbScheme GetScheme(bool local_db)
        {
            return local_db ? m_LocalScheme : m_ActScheme;
        }

        /// <summary>
        /// Online, Act and ActConnected all share m_ActDb; which kind it holds depends on the
        /// current mode.
        /// </summary>
        public static DbDataSet GetRemoteDataSet(DbDataSetType type)
        {
            switch (type)
            {
                case DbDataSetType.Online:
                case DbDataSetType.Act:
                case DbDataSetType.ActConnected:
                    return m_ActDb;
                case DbDataSetType.Changes:
                    return m_StoredChanges;
                case DbDataSetType.Stored:
                    return m_StoredDb;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Fills row from a binary record. With no map, every type of the table is read in order.
        /// With a map, only the listed type indexes are read, in map order, and out-of-range
        /// indexes are skipped; for example, a map {2, 0} reads type 2 and then type 0. A type
        /// whose read hits the end of the record is set to its default instead.
        /// </summary>
        public static void Deserialize(System.Data.DataRow row, byte[] mem, int[] map)
        {
            DbDataTable table = (DbDataTable)row.Table;
            MemoryStream stream = new MemoryStream(mem, false);
            BinaryReader reader = new BinaryReader(stream);
            if (map == null)
            {
                foreach (DbBasicType type in table.m_Types)
                {
                    try
                    {
                        type.Deserialize(reader, row, 0, false);
                    }
                    catch (EndOfStreamException)
                    {
                        type.SetDefault(row);
                    }
                }
            }
            else
            {
                foreach (int ind in map)
                {
                    if ((ind >= 0) && (ind < table.m_Types.Count))
                    {
                        try
                        {
                            table.m_Types[ind].Deserialize(reader, row, 0, true);
                        }
                        catch (EndOfStreamException)
                        {
                            table.m_Types[ind].SetDefault(row);
                        }
                    }
                }
            }
            // Copies the value at m_TcIndex into m_TcOrigIndex, so both columns start equal after
            // a read.
            if (table.m_TcOrigIndex != -1)
            {
                row[table.m_TcOrigIndex] = row[table.m_TcIndex];
            }
            stream.Dispose();
        }

        /// <summary>
        /// Without a map, the stream is pre-sized to the table's RecordSize, so the result is at
        /// least RecordSize bytes, zero-padded. With a map, only the listed types are written and
        /// the result is exactly as long as what they wrote.
        /// </summary>
        public static byte[] Serialize(System.Data.DataRow row, int[] map)
        {
            DbDataTable table = (DbDataTable)row.Table;
            MemoryStream stream = new MemoryStream(table.m_DbTable.RecordSize);
            BinaryWriter writer = new BinaryWriter(stream);
            if (map == null)
            {
                stream.SetLength(table.m_DbTable.RecordSize);
                foreach (DbBasicType type in table.m_Types)
                {
                    type.Serialize(writer, row, 0, false);
                }
            }
            else
            {
                foreach (int ind in map)
                {
                    if ((ind >= 0) && (ind < table.m_Types.Count))
                    {
                        table.m_Types[ind].Serialize(writer, row, 0, true);
                    }
                }
            }
            // ToArray returns the stream's whole length, including any padding from SetLength.
            return stream.ToArray();
        }

        /// <summary>
        /// Uses the same "loc_" routing as GetTable; returns null when the matching scheme is not
        /// loaded.
        /// </summary>
        public static DbEnum GetEnumByName(string name)
        {
            if (name.StartsWith("loc_"))
            {
                if (m_LocalScheme != null)
                    return m_LocalScheme.GetEnumByName(name);
            }
            else
            {
                if (m_ActScheme != null)
                    return m_ActScheme.GetEnumByName(name);
            }
            return null;
        }

        public static DbBitField GetBitFieldByName(string name)
        {
            if (name.StartsWith("loc_"))
            {
                if (m_LocalScheme != null)
                    return m_LocalScheme.GetBitFieldByName(name);
            }
            else
            {
                if (m_ActScheme != null)
                    return m_ActScheme.GetBitFieldByName(name);
            }
            return null;
        }

        /// <summary>
        /// Replaces the list contents with wrappers of the enum's items. An empty name or a null
        /// list go to DbExc.Throw. An unknown enum or a null item list returns before Clear, so the
        /// list keeps its previous items.
        /// </summary>
        public static void FillControlByEnum(string name, bool localizable, string localized_prefix, System.Collections.IList list)
        {
            if (String.IsNullOrEmpty(name))
                DbExc.Throw("EnumName cannot be null or empty");
            if (list == null)
                DbExc.Throw("List name cannot be null.");
            DbEnum e = GetEnumByName(name);
            if (e == null)
            {
                return;
            }
            System.Collections.Generic.List<DbEnumItem> items = e.GetItems();
            if (items == null)
            {
                return;
            }
            list.Clear();
            foreach (DbEnumItem item in items)
            {
                list.Add(new DbListEnumItem(item, localizable, localized_prefix));
            }
        }

        public static void SetCusomProgressBar(ProgressBarProxy progressBar)
        {
            m_CustomProgressBar = progressBar;
        }

        /// <summary>
        /// True when there is no SEC_LOGINS table, or when it has at least one row that is neither
        /// Detached nor Deleted; for example, two rows that are both Deleted give false.
        /// </summary>
        internal static bool CanBeSaved()
        {
            bool ret = true;
            DataTable tab = m_ActDb.FindTable("SEC_LOGINS");
            if (tab != null)
            {
                ret = false;
                foreach (DataRow row in tab.Rows)
                {
                    if ((row.RowState != DataRowState.Detached) && (row.RowState != DataRowState.Deleted))
                    {
                        ret = true;
                        break;
                    }
                }
            }
            return ret;
        }

        internal static bool StoreAndSave()
        {
            return StoreAndSave(true);
        }

        /// <summary>
        /// The maximum of 5 covers the one AddProgress here plus the four that SaveDb makes on
        /// success, even with show_progress false.
        /// </summary>
        internal static bool StoreAndSave(bool showProgress)
        {
            if (showProgress)
                WrapperMain.ShowProgress("WRAPPER_SAVING_DB", null, 5);
            StoreChanges();
            if (showProgress)
                WrapperMain.AddProgress(1);
            bool ret = SaveDb(false);
            if (showProgress)
                WrapperMain.HideProgress();
            return ret;
        }

        public static void Save(bool local_db) {
            Save(local_db, true, null);
        }

        public static void SaveWithoutDialogProgress(bool local_db, WrapperBoolDel saveDone) {
            Save(local_db, false, saveDone);
        }

        /// <summary>
        /// Stores the dialog flag and callback in static fields for SaveDone. Online and local
        /// saves run through DbSave and may finish later. Offline-connected saves run a full
        /// synchronization inside a modal dialog, and pure offline saves only write the file. Every
        /// path that returns synchronously calls saveDone, except while a DbSave is still running.
        /// </summary>
        public static void Save(bool local_db, bool showDialogProgress, WrapperBoolDel saveDone)
        {
            m_ShowSaveProgress = showDialogProgress;
            m_SaveDoneDel = saveDone;
            if (m_SaveEnabled == false)
            {
                if (saveDone != null)
                    saveDone(false);
                return;
            }
            if ((WrapperMain.Mode == DbMode.Online) || local_db)
            {
                if ((m_Save != null) && (m_Save.Finished == false))
                {
                    if (saveDone != null)
                        saveDone(false);
                    return;
                }
                // The DbSave constructor may already complete the work; the checks below handle
                // both an immediate and a later finish.
                m_Save = new DbSave(local_db, new WrapperVoidDel(SaveDone), new WrapperIntDel(SetProgressBarValue), new WrapperIntDel(SetProgressBarMaximum), new WrapperRetIntDel(GetProgressBarValue), new WrapperRetIntDel(GetProgressBarMaximum), new WrapperVoidDel(IncProgressBarValue));
                if (m_Save.Finished == false)
                {
                    if (showDialogProgress)
                    {
                        WrapperMain.ShowProgress("WRAPPER_SENDING_CHANGES", "COMMON_CANCEL", 1, false);
                    }
                    else if (m_CustomProgressBar != null)
                    {
                        m_CustomProgressBar.Visible = true;
                        m_CustomProgressBar.Maximum = 1;
                        m_CustomProgressBar.Value = 0;
                    }
                }
                // m_Save may have been cleared by SaveDone in the meantime; that case is reported
                // as failure.
                if (m_Save == null)
                {
                    if (saveDone != null)
                        saveDone(false);
                    return;
                }
                if (m_Save.Finished == false)
                    return;
                bool ret = m_Save.m_Error == null;
                m_Save = null;
                if (saveDone != null)
                    saveDone(ret);
            }
            else if (WrapperMain.Mode == DbMode.OfflineConnected)
            {
                if (CanBeSaved() == false)
                {
                    MessageBox.Show(National.GetText("WRAPPER_DB_NO_LOGINS"), National.GetText("COMMON_APP_NAME"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    if (saveDone != null)
                        saveDone(false);
                    return;
                }
                // The timer lets ShowDialog below open the save dialog before m_SaveTimer_Tick
                // starts the synchronization.
                if (m_SaveTimer == null)
                {
                    m_SaveTimer = new Timer();
                    m_SaveTimer.Interval = m_DoEventsInterval;
                    m_SaveTimer.Tick += new EventHandler(m_SaveTimer_Tick);
                }
                // Reset so that only a synchronization that reaches its end during this dialog
                // reports success.
                m_OfflineSaveOk = false;
                m_SaveTimer.Enabled = true;
                WrapperMain.m_DbSaveForm.Enabled = true;
                WrapperMain.m_DbSaveForm.listBox1.Items.Clear();
                WrapperMain.m_DbSaveForm.listBox1.Items.Add(National.GetText("WRAPPER_SAVE_STARTED"));
                // Blocks until a synchronization handler or the user sets the dialog result.
                DialogResult sact = WrapperMain.m_DbSaveForm.ShowDialog();
                // A put transaction whose outcome is still unknown forces a return to login and
                // drops the device and connection.
                if (m_StoredTransaction != -1)
                {
                    WrapperMain.m_ActDevice = null;
                    WrapperMain.m_ActCon = null;
                    WrapperMain.StopCommunication();
                    WrapperMain.SetMode(DbMode.Login);
                }
                // Cancel rolls back through CancelChanges, which reloads the file in the get and
                // put states.
                if (sact == DialogResult.Cancel)
                {
                    CancelChanges();
                    if (saveDone != null)
                        saveDone(false);
                }
                else
                {
                    if (saveDone != null)
                        saveDone(m_OfflineSaveOk);
                }
            } else {
                // Without a connection the save is local only: edits go into the change log and
                // then into the file.
                bool ret = StoreAndSave();
                if (saveDone != null)
                    saveDone(ret);
            }
        }

        /// <summary>
        /// Discards all unaccepted edits of the chosen set, raising BeginUndo before and EndUndo
        /// after; a missing set only raises the two events.
        /// </summary>
        public static void Undo(bool local_db)
        {
            OnBeginUndo();
            if (local_db)
            {
                if (m_LocalDb != null)
                    m_LocalDb.RejectChanges();
            }
            else
            {
                if (m_ActDb != null)
                    m_ActDb.RejectChanges();
            }
            OnEndUndo();
        }

        private static void OnBeginUndo()
        {
            if (BeginUndo != null)
                BeginUndo();
        }

        private static void OnEndUndo()
        {
            if (EndUndo != null)
                EndUndo();
        }

        /// <summary>
        /// Runs once per Save, because the timer disables itself. Nul-storage rows are collected
        /// before StoreAndSave, whose StoreChanges accepts every row of m_ActDb. ChangesStart(true)
        /// then opens the exchange, and a failed local save cancels the dialog instead.
        /// </summary>
        private static void m_SaveTimer_Tick(Object sender, EventArgs e)
        {
            m_SaveTimer.Enabled = false;
            PutPrepareLinks();
            if (StoreAndSave() == false)
            {
                WrapperMain.m_DbSaveForm.DialogResult = DialogResult.Cancel;
            }
            else
            {
                ChangesStart(true);
            }
        }
                
        /// <summary>
        /// Completion callback given to DbSave. An error becomes a message shown in the save dialog
        /// or, without it, in a new progress window; two known server error texts get localized
        /// wording. Success sets the dialog result or reports through m_SaveDoneDel.
        /// </summary>
        private static void SaveDone()
        {
            if ((m_Save == null) && (m_ShowSaveProgress == false))
            {
                if (m_SaveDoneDel != null)
                    m_SaveDoneDel(false);
                return;
            }
            if (m_Save != null)
            {
                if (m_Save.m_Error != null)
                {
                    string message = National.GetText("WRAPPER_SENDING_CHANGES_FAILED") + "\n\n";
                    switch (m_Save.m_Error)
                    {
                        // Exact match on the whole error text; the foreign-key case below matches
                        // a substring.
                        case "Command failed: DEFERRED_QUEUE_EXHAUSTED":
                            message += National.GetText("WRAPPER_EXHAUSTED");
                            break;
                        default:
                            if (m_Save.m_Error.Contains("REFERENCED_BY_FOREIGN_KEY"))
                            {
                                message += National.GetText("REFERENCED_BY_FOREIGN_KEY");
                            }
                            else
                            {
                                message += m_Save.m_Error;
                            }
                            break;
                    }
                    // With the dialog, the message replaces the progress text and the busy
                    // indicator is hidden; the callback is not called in this branch.
                    if (m_ShowSaveProgress == true)
                    {
                        WrapperMain.m_Progress.SetText(message, National.GetText("COMMON_OK"), false);
                        WrapperMain.m_Progress.SetBusyIndicatorVisible(false);
                    }
                    else
                    {
                        if (m_CustomProgressBar != null)
                            m_CustomProgressBar.Visible = false;
                        WrapperMain.ShowProgress(message, "COMMON_OK", 0);
                        if (m_SaveDoneDel != null)
                            m_SaveDoneDel(false);
                    }
                    return;
                }
                else
                {
                    if (m_ShowSaveProgress == true)
                    {
                        WrapperMain.m_Progress.Result = DialogResult.OK;
                    }
                    else
                    {
                        if (m_CustomProgressBar != null)
                        {
                            m_CustomProgressBar.Visible = false;
                        }
                        // A DbSave that is not finished yet counts as failure here.
                        if (m_Save.Finished == false)
                        {
                            if (m_SaveDoneDel != null)
                                m_SaveDoneDel(false);
                            return;
                        }
                        string error = m_Save.m_Error;
                        m_Save = null;
                        if (m_SaveDoneDel != null)
                            m_SaveDoneDel(error == null);
                    }
                }
            }
        }

        /// <summary>
        /// Raises OnDataSetCreated when it has subscribers.
        /// </summary>
        public static void DataSetCreated(DbDataSet data_set, bool local_db, DbDataSetType type)
        {
            if (OnDataSetCreated != null)
                OnDataSetCreated(data_set, local_db, type);
        }

        /// <summary>
        /// Sets the auto-update flag of one non-key column, and keeps the ColumnChanged handler
        /// subscribed only while at least one non-key column has the flag. An unknown table returns
        /// before anything changes.
        /// </summary>
        public static void SetAutoUpdateColumn(DbDataSet data_set, string tab_name, string column_name, bool val)
        {
            DbDataTable table = data_set.FindTable(tab_name);
            if (table == null)
                return;
            // Removing first keeps the handler attached at most once, however often this is
            // called; removing a handler that is not attached does nothing.
            table.ColumnChanged -= new DataColumnChangeEventHandler(table.tab_ColumnChanged);
            if (table != null)
            {
                int i = table.Columns.IndexOf(column_name);
                if (i < 0)
                    return;
                DbDataColumn col = table.Columns[i] as DbDataColumn;
                if (col == null)
                    return;
                if (col.m_Pk == false)
                    col.m_AutoUpdate = val;
            }
            // Reattaches the handler as soon as one non-key auto-update column is found; a single
            // subscription serves all such columns.
            foreach (DbDataColumn col in table.Columns)
            {
                if (col.m_AutoUpdate == true && !col.m_Pk)
                {
                    table.ColumnChanged += new DataColumnChangeEventHandler(table.tab_ColumnChanged);
                    break;
                }
            }
        }

        /// <summary>
        /// m_ActDb must not be null. In OfflineConnected mode, rows already moved into
        /// m_StoredChanges also count as changes, and with localDb true the local set is included
        /// too.
        /// </summary>
        public static bool HasChanges(bool localDb)
        {
            bool mainDbHasChanges = m_ActDb.HasChanges();
            if (WrapperMain.Mode == DbMode.OfflineConnected)
            {
                if (!mainDbHasChanges && m_StoredChanges != null)
                {
                    foreach (DataTable tab in m_StoredChanges.Tables)
                    {
                        if (tab.Rows.Count > 0)
                        {
                            mainDbHasChanges = true;
                            break;
                        }
                    }
                }
            }

            if (!localDb)
                return mainDbHasChanges;

            bool localDbHasChanges = false;
            if (m_LocalDb != null)
                localDbHasChanges = m_LocalDb.HasChanges();
            if (mainDbHasChanges != false)
            { 
                return true;
            }
            else
            {
                return localDbHasChanges;
            }
        }

        /// <summary>
        /// Prompts, shows save progress and waits for the result.
        /// </summary>
        public static bool CheckSaved()
        {
            return CheckSaved(true);
        }

        public static bool CheckSaved(bool showSavePrompt)
        {
            return CheckSaved(showSavePrompt, true, null);
        }

        public static void CheckSavedDone(bool result)
        {
            m_CheckSavedDone = true;
            m_CheckSavedDoneResult = result;
        }

        /// <summary>
        /// Returns true when nothing needs saving, saving is disabled, the user picks No, or a save
        /// was started without the dialog; returns false on Cancel. With the dialog it returns the
        /// save's own result.
        /// </summary>
        public static bool CheckSaved(bool showSavePrompt, bool showDialogProgress, WrapperBoolDel saveDone)
        {
            if (m_SaveEnabled == false)
            {
                return true;
            }
            if ((m_ActDb == null) || (WrapperMain.Mode == DbMode.Login))
            {
                return true;
            }
            bool need_save = m_ActDb.HasChanges();
            if (WrapperMain.Mode == DbMode.OfflineConnected)
            {
                if (need_save == false)
                {
                    if (m_StoredChanges != null)
                    {
                        foreach (DataTable tab in m_StoredChanges.Tables)
                        {
                            if (tab.Rows.Count > 0)
                            {
                                need_save = true;
                                break;
                            }
                        }
                    }
                }
            }
            bool local_need_save = false;
            if (m_LocalDb != null)
            {
                local_need_save = m_LocalDb.HasChanges();
            }
            if (need_save || local_need_save)
            {
                // Without the prompt, the answer is taken as Yes.
                DialogResult result = DialogResult.Yes;
                if (showSavePrompt)
                {
                    result = new DbSaveChanges().ShowDialog();
                }
                if (result == DialogResult.Yes)
                {
                    if (showDialogProgress)
                    {
                        // When the main set has changes, only it is saved on this path and the
                        // method returns; the local-set branch below runs only when the main set
                        // had none.
                        if (need_save)
                        {
                            m_CheckSavedDone = false;
                            m_CheckSavedDoneResult = false;
                            Save(false, true, new WrapperBoolDel(CheckSavedDone));
                            // Pumps messages for at most 30000 rounds of one-millisecond sleeps,
                            // so at least about 30 seconds, until CheckSavedDone sets the flag; on
                            // timeout the still-false result is returned.
                            for (int i = 0; i < 30000; i++)
                            {
                                Application.DoEvents();
                                System.Threading.Thread.Sleep(1);
                                if (m_CheckSavedDone) {
                                    break;
                                }
                            }
                            return m_CheckSavedDoneResult;
                        }

                        if (local_need_save)
                        {
                            m_CheckSavedDone = false;
                            m_CheckSavedDoneResult = false;
                            Save(true, true, new WrapperBoolDel(CheckSavedDone));
                            for (int i = 0; i < 30000; i++)
                            {
                                Application.DoEvents();
                                System.Threading.Thread.Sleep(1);
                                if (m_CheckSavedDone)
                                {
                                    break;
                                }
                            }
                            return m_CheckSavedDoneResult;
                        }
                    }
                    else
                    {
                        // Without the dialog the saves are chained: the main set first, then the
                        // local set from inside its callback; saveDone receives the final result
                        // later.
                        if (need_save)
                        {
                            bool forcedLocalDb = false;
                            WrapperBoolDel saveAndReturn = delegate(bool ret)
                            {
                                if (!ret)
                                {
                                    if (saveDone != null)
                                        saveDone(false);
                                }
                                else
                                {
                                    if (local_need_save)
                                    {
                                        SaveWithoutDialogProgress(true, saveDone);
                                    }
                                    else
                                    {
                                        if (saveDone != null)
                                            saveDone(true);
                                    }
                                }
                            };
                            SaveWithoutDialogProgress(forcedLocalDb, saveAndReturn);
                        }
                        else if (local_need_save)
                        {
                            Save(true, false, saveDone);
                        }
                    }
                    // Means only that saving was started or finished, not that it succeeded.
                    return true;
                }
                else if (result == DialogResult.No)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            // With nothing to save, the callback still receives true.
            if (saveDone != null)
                saveDone(true);
            return true;
        }

        /// <summary>
        /// These five helpers are passed to DbSave and forward to the custom bar when one is set,
        /// otherwise to WrapperMain.m_Progress.
        /// </summary>
        private static void SetProgressBarValue(int value)
        {
            if (m_CustomProgressBar == null)
            {
                WrapperMain.m_Progress.SetProgressBarValue(value);
            }
            else
            {
                m_CustomProgressBar.Value = value;
            }
        }

        private static void SetProgressBarMaximum(int value)
        {
            if (m_CustomProgressBar == null)
            {
                WrapperMain.m_Progress.SetProgressBarMaximum(value);
            }
            else
            {
                m_CustomProgressBar.Maximum = value;
            }
        }

        private static int GetProgressBarMaximum()
        {
            if (m_CustomProgressBar == null)
            {
                return WrapperMain.m_Progress.GetProgressBarMaximum();
            }
            else
            {
                return m_CustomProgressBar.Maximum;
            }
        }

        private static int GetProgressBarValue()
        {
            if (m_CustomProgressBar == null)
            {
                return WrapperMain.m_Progress.GetProgressBarValue();
            }
            else
            {
                return m_CustomProgressBar.Value;
            }
        }

        private static void IncProgressBarValue()
        {
            if (m_CustomProgressBar == null)
            {
                WrapperMain.m_Progress.IncProgressBarValue();
            }
            else
            {
                m_CustomProgressBar.Value += 1;
            }
        }

        /// <summary>
        /// Applies a server delete notification. Each key in list is decoded into one reused
        /// scratch row, and the matching table row is removed at once. A row the user already
        /// deleted just has that delete accepted, and Added rows are left alone.
        /// </summary>
        private static void NotifyDelete(DbDataTable table, List<byte[]> list)
        {
            if (list == null)
                return;
            DataRow row = table.NewRow();
            DataRow src;
            foreach (byte[] mem in list)
            {
                Deserialize(row, mem, null);
                src = DbPrimaryKey.FindRow(row, true);
                if (src != null)
                {
                    switch (src.RowState)
                    {
                        case DataRowState.Unchanged:
                        case DataRowState.Modified:
                            src.Delete();
                            src.AcceptChanges();
                            break;
                        case DataRowState.Deleted:
                            src.AcceptChanges();
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Tables loaded per key (Some) pass m_PkCount as the __pp value and other states pass 0;
        /// in Some state ReplaceRows only ever lowers __pp.
        /// </summary>
        private static void NotifyModify(DbDataTable table, List<byte[]> list)
        {
            if (table.m_LoadState == EDbLoadState.Some)
                ReplaceRows(table, list, table.m_PkCount, null);
            else
                ReplaceRows(table, list, 0, null);
        }

        /// <summary>
        /// Handles a table notification in the connected state; tables that were never loaded
        /// ignore it. When no read is in progress the rows are merged now. Otherwise the
        /// notification is queued as a command and runs after the pending read completes.
        /// </summary>
        private static void NotifyRecieved()
        {
            DbScheme scheme = GetScheme(DbExternal.m_LocalDb);
            DbDataSet set = GetDataSet(DbExternal.m_LocalDb);
            if ((scheme == null) || (set == null))
                return;
            DbDataTable table = scheme.GetTableById(DbExternal.m_Ref, set);
            if ((table == null) || (table.m_LoadState == EDbLoadState.None))
                return;
            m_NotifyTable = table;
            if (table.m_Con == null)
            {
                if (DbExternal.m_Event == EDbEvent.NotifyDelete)
                    NotifyDelete(table, DbExternal.m_Bytes);
                else
                    NotifyModify(table, DbExternal.m_Bytes);
            }
            else
            {
                // Counts the notification commands already at the head of the queue, so the new
                // one goes after them but ahead of queued reads; for a queue [NotifyModify,
                // ReadRows] it is inserted at index 1.
                int i = 0;
                foreach (DbCmd cmd in table.m_Cmds)
                {
                    if ((cmd.m_Type != DbCmdType.NotifyDelete) && (cmd.m_Type != DbCmdType.NotifyModify))
                        break;
                    i++;
                }
                DbCmd new_cmd;
                if (DbExternal.m_Event == EDbEvent.NotifyDelete)
                    new_cmd = new DbCmd(null, DbCmdType.NotifyDelete);
                else
                    new_cmd = new DbCmd(null, DbCmdType.NotifyModify);
                // A new list holds the arrays, so the queued command does not depend on
                // DbExternal.m_Bytes staying unchanged.
                new_cmd.m_NotifyList = new List<byte[]>();
                if (DbExternal.m_Bytes != null)
                {
                    foreach (byte[] mem in DbExternal.m_Bytes)
                    {
                        new_cmd.m_NotifyList.Add(mem);
                    }
                }
                table.m_Cmds.Insert(i, new_cmd);
            }
            m_NotifyTable = null;
        }

        /// <summary>
        /// Starts one queued command. Read commands install a DbCon in table.m_Con and send a
        /// request. When no request is needed, m_Con is set back to null, which tells CommandDone
        /// that the command has already finished. Notification commands complete immediately.
        /// </summary>
        public static void ProcessCommand(DbDataTable table, DbCmd cmd)
        {
            switch (cmd.m_Type)
            {
                case DbCmdType.ReadRows:
                    DbCon choice = new DbCon();
                    choice.m_Cmd = cmd;
                    table.m_Con = choice;
                    switch (table.m_LoadState)
                    {
                        // A table that was never loaded: volatile tables are read directly and
                        // marked Volatile, while others are first subscribed and read in
                        // ProcessCommandEvent once the subscription is confirmed.
                        case EDbLoadState.None:
                            if (table.m_DbTable.Volatile)
                            {
                                Select(table, choice, false);
                                table.m_LoadState = EDbLoadState.Volatile;
                                break;
                            }
                            choice.m_State = DbConState.SubscribeRows;
                            choice.m_ActWrapRef = DbExternal.Subscribe(table.m_LocalDb, table.GetIndex(), table.GetDbId());
                            break;
                        case EDbLoadState.Volatile:
                            Select(table, choice, true);
                            break;
                        case EDbLoadState.Some:
                            // Looks up the requested keys among the rows already present,
                            // including deleted ones.
                            DataRow[] rows = table.Select(cmd.m_Pk.m_Select, "", DataViewRowState.Unchanged | DataViewRowState.Added | DataViewRowState.Deleted | DataViewRowState.ModifiedCurrent);
                            // Existing rows are reloaded only if their original __pp is larger
                            // than the requested partial count; for example, __pp 0 with
                            // m_PartialCount 1 needs nothing, and the command ends here.
                            if (rows.Length > 0 && rows[0].HasVersion(DataRowVersion.Original))
                            {
                                int partial_count = (Byte)rows[0]["__pp", DataRowVersion.Original];
                                if (partial_count <= cmd.m_Pk.m_PartialCount)
                                {
                                    table.m_Con = null;
                                    break;
                                }
                                Select(table, choice, true);
                                break;
                            }
                            // Keys not present yet are added, not replaced.
                            Select(table, choice, false);
                            break;
                        case EDbLoadState.Partial:
                            DataRow[] rows2 = null;
                            // In Partial state, rows with __pp=1 were loaded without all their
                            // columns; only those matching the key filter are reloaded.
                            if ((cmd.m_Pk.m_Select == null) || (cmd.m_Pk.m_Select.Length == 0))
                                rows2 = table.Select("__pp=1", "", DataViewRowState.Unchanged | DataViewRowState.Added | DataViewRowState.Deleted | DataViewRowState.ModifiedCurrent);
                            else
                                rows2 = table.Select(cmd.m_Pk.m_Select + " AND __pp=1", "", DataViewRowState.Unchanged | DataViewRowState.Added | DataViewRowState.Deleted | DataViewRowState.ModifiedCurrent); 
                            if (rows2.Length == 0)
                            {
                                table.m_Con = null;
                            }
                            else
                            {
                                Select(table, choice, true);
                                // Select has already sent the old partial count; resetting it
                                // afterwards makes ReplaceRowsSome store __pp 0 for the reloaded
                                // rows.
                                cmd.m_Pk.m_PartialCount = 0;
                            }
                            break;
                        // External and All tables already hold everything, so the command finishes
                        // at once.
                        case EDbLoadState.External:
                        case EDbLoadState.All:
                            table.m_Con = null;
                            break;
                    }
                    break;
                // Column reads send the map's column orders, so only those columns are fetched.
                case DbCmdType.ReadColumns:
                    choice = new DbCon();
                    choice.m_Cmd = cmd;
                    table.m_Con = choice;
                    switch (table.m_LoadState)
                    {
                        case EDbLoadState.None:
                            if (table.m_DbTable.Volatile)
                            {
                                choice.m_ActWrapRef = DbExternal.SelectAll(table.m_LocalDb, table.GetIndex(), table.GetDbId(), choice.m_Cmd.m_Map.m_Orders);
                                choice.m_State = DbConState.AddColumns;
                                table.m_LoadState = EDbLoadState.Volatile;
                                break;
                            }
                            choice.m_State = DbConState.SubscribeColumns;
                            choice.m_ActWrapRef = DbExternal.Subscribe(table.m_LocalDb, table.GetIndex(), table.GetDbId());
                            break;
                        case EDbLoadState.Volatile:
                            choice.m_ActWrapRef = DbExternal.SelectAll(table.m_LocalDb, table.GetIndex(), table.GetDbId(), choice.m_Cmd.m_Map.m_Orders);
                            choice.m_State = DbConState.ReplaceColumns;
                            break;
                        case EDbLoadState.Partial:
                        case EDbLoadState.Some:
                            // UpdateArrays sets m_NeedLoad from the table's current state; when it
                            // stays false the command ends at once.
                            choice.m_Cmd.m_Map.UpdateArrays(table);
                            if (choice.m_Cmd.m_Map.m_NeedLoad)
                            {
                                choice.m_ActWrapRef = DbExternal.SelectAll(table.m_LocalDb, table.GetIndex(), table.GetDbId(), choice.m_Cmd.m_Map.m_Orders);
                                choice.m_State = DbConState.ReplaceColumns;
                            }
                            else
                            {
                                table.m_Con = null;
                            }
                            break;
                        case EDbLoadState.External:
                        case EDbLoadState.All:
                            table.m_Con = null;
                            break;
                    }
                    break;
                case DbCmdType.NotifyModify:
                    NotifyModify(table, cmd.m_NotifyList);
                    break;
                case DbCmdType.NotifyDelete:
                    NotifyDelete(table, cmd.m_NotifyList);
                    break;
                // ReadPk always waits for a reply; ProcessCommandEvent stores the result on the
                // request.
                case DbCmdType.ReadPk:
                    choice = new DbCon();
                    choice.m_Cmd = cmd;
                    table.m_Con = choice;
                    choice.m_State = DbConState.ReadPk;
                    choice.m_ActWrapRef = DbExternal.ReadPk(table.m_LocalDb, table.GetIndex(), table.GetDbId(), choice.m_Cmd.m_PkCount);
                    break;
            }
        }

        private static void CommandDone(DbDataTable table)
        {
            CommandDone(table, null);
        }

        /// <summary>
        /// Ends the active command and reports error to its request, then starts queued commands in
        /// order. A command that sends a request stops the loop and will come back here later. A
        /// command that finishes at once has its request completed with no error, and the loop
        /// continues.
        /// </summary>
        private static void CommandDone(DbDataTable table, string error)
        {
            if (table.m_Con != null)
            {
                if (table.m_Con.m_Cmd.m_Request != null)
                    table.m_Con.m_Cmd.m_Request.CommandDone(error);
                table.m_Con = null;
            }
            while (table.m_Cmds.Count > 0)
            {
                DbCmd newCmd = table.m_Cmds[0];
                table.m_Cmds.RemoveAt(0);
                ProcessCommand(table, newCmd);
                if (table.m_Con != null)
                    break;
                if (newCmd.m_Request != null)
                    newCmd.m_Request.CommandDone(null);
            }
        }

        /// <summary>
        /// Every tenth count (0, 10, 20, ...) checks whether the progress dialog was cancelled; if
        /// so it switches to Login and returns false, otherwise it pumps messages.
        /// </summary>
        private static bool CheckDoEventsInterval(int reqCount)
        {
            if (reqCount % DbMain.m_DoEventsInterval == 0)
            {
                if (WrapperMain.m_Progress.Result == DialogResult.Cancel)
                {
                    WrapperMain.SetMode(DbMode.Login);
                    return false;
                }
                Application.DoEvents();
            }
            return true;
        }

        /// <summary>
        /// Handles the reply to a table command. m_UserRef is the table index, and m_Ref must match
        /// the request that was sent. Each state either sends a follow-up request after a confirmed
        /// subscription, or merges the rows in DbExternal.m_Bytes, updates the load state and calls
        /// CommandDone.
        /// </summary>
        private static void ProcessCommandEvent()
        {
            DbDataSet set = GetDataSet(DbExternal.m_LocalDb);
            if (set == null)
            {
                return;
            }

            if ((DbExternal.m_UserRef < 0) || (DbExternal.m_UserRef >= set.Tables.Count))
                return;
                
            DbDataTable table = (DbDataTable)set.Tables[DbExternal.m_UserRef];
            if (table.m_Con == null)
                return;
            DbCon conn = table.m_Con;
            if (conn.m_ActWrapRef != DbExternal.m_Ref)
                return;
            if (DbExternal.m_Error != null)
            {
                // For a per-key table, the key definition is remembered in m_EmptyKeys as known to
                // be absent.
                if (DbExternal.m_Error == "NO_SUCH_KEY")
                {
                    if ((table.m_LoadState == EDbLoadState.Some) && (table.m_Con != null)
                        && (table.m_Con.m_Cmd != null) && (table.m_Con.m_Cmd.m_Pk != null))
                    {
                        string def = table.m_Con.m_Cmd.m_Pk.m_Def;
                        if (!table.m_EmptyKeys.ContainsKey(def))
                            table.m_EmptyKeys.Add(def, 0);
                    }
                }
                CommandDone(table, DbExternal.m_Error);
                return;
            }
            switch (table.m_Con.m_State)
            {
                // Subscription confirmed: the requested rows are fetched now, and the table counts
                // as Some.
                case DbConState.SubscribeRows:
                    Select(table, conn, false);
                    table.m_LoadState = EDbLoadState.Some;
                    break;
                case DbConState.SubscribeColumns:
                    conn.m_ActWrapRef = DbExternal.SelectAll(table.m_LocalDb, table.GetIndex(), table.GetDbId(), conn.m_Cmd.m_Map.m_Orders);
                    conn.m_State = DbConState.AddColumns;
                    break;
                case DbConState.AddRowsAll:
                    // m_Request must be set for AddRowsAll commands.
                    conn.m_Cmd.m_Request.m_StartTime = DateTime.Now;
                    // A volatile table stays Volatile; only its generation counter advances.
                    if (table.m_LoadState != EDbLoadState.Volatile)
                        table.m_LoadState = EDbLoadState.All;
                    else
                        m_VolatileId++;
                    // With every row loaded, the list of keys known to be absent is no longer
                    // needed.
                    table.m_EmptyKeys.Clear();
                    AddRows(table, 0, null);
                    CommandDone(table);
                    break;
                case DbConState.AddRowsSome:
                    table.m_LoadState = EDbLoadState.Some;
                    // An empty result records the key definition in m_EmptyKeys.
                    if ((DbExternal.m_Bytes == null) || (DbExternal.m_Bytes.Count == 0))
                    {
                        if ((table.m_Con != null) && (table.m_Con.m_Cmd != null) && (table.m_Con.m_Cmd.m_Pk != null))
                        {
                            string def = table.m_Con.m_Cmd.m_Pk.m_Def;
                            if (!table.m_EmptyKeys.ContainsKey(def))
                                table.m_EmptyKeys.Add(def, 0);
                        }
                    }
                    else
                    {
                        AddRows(table, conn.m_Cmd.m_Pk.m_PartialCount, null);
                    }
                    CommandDone(table);
                    break;
                case DbConState.ReplaceRowsAll:
                    if (table.m_LoadState != EDbLoadState.Volatile)
                        table.m_LoadState = EDbLoadState.All;
                    else
                        m_VolatileId++;
                    table.m_EmptyKeys.Clear();
                    // Rows are stamped with the new m_VolatileId; matching rows are updated and
                    // new ones inserted.
                    ReplaceRows(table, DbExternal.m_Bytes, 0, null);
                    if (table.m_DbTable.Volatile)
                    {
                        // Rows still carrying another generation were not in the full reply and
                        // are removed; for example, after the increment m_VolatileId is 5 and a
                        // row stamped 4 is deleted.
                        DataRow[] ret = table.Select("__volid<>" + m_VolatileId.ToString());
                        if ((ret != null) && (ret.Length > 0))
                        {
                            foreach (DataRow row in ret)
                            {
                                row.Delete();
                            }
                            table.AcceptChanges();
                        }
                    }
                    CommandDone(table);
                    break;
                case DbConState.ReplaceRowsSome:
                    ReplaceRows(table, DbExternal.m_Bytes, conn.m_Cmd.m_Pk.m_PartialCount, null);
                    // When no row is marked __pp=1 any more, the Partial table is complete and
                    // becomes All.
                    if (table.m_LoadState == EDbLoadState.Partial)
                    {
                        DataRow[] rows = table.Select("__pp=1", "", DataViewRowState.Unchanged | DataViewRowState.Added | DataViewRowState.Deleted | DataViewRowState.ModifiedCurrent);
                        if (rows.Length == 0)
                        {
                            table.m_LoadState = EDbLoadState.All;
                            table.m_EmptyKeys.Clear();
                        }
                    }
                    CommandDone(table);
                    break;
                // First column read: the table becomes Partial unless it is volatile, and every
                // new row is marked __pp=1.
                case DbConState.AddColumns:
                    table.m_EmptyKeys.Clear();
                    if (table.m_LoadState != EDbLoadState.Volatile)
                    {
                        table.m_LoadState = EDbLoadState.Partial;
                        conn.m_Cmd.m_Map.UpdatePresent(table);
                    }
                    AddRows(table, 1, conn.m_Cmd.m_Map.m_Ids);
                    CommandDone(table);
                    break;
                case DbConState.ReplaceColumns:
                    if (table.m_LoadState != EDbLoadState.Volatile)
                    {
                        // Rows of a Some table are reset to __pp 0 before the column rows are
                        // merged with __pp 1; in Partial state ReplaceRows does not raise an
                        // existing row's __pp.
                        bool restore_pp = table.m_LoadState == EDbLoadState.Some;
                        table.m_LoadState = EDbLoadState.Partial;
                        table.m_EmptyKeys.Clear();
                        conn.m_Cmd.m_Map.UpdatePresent(table);
                        if (table.m_LoadState == EDbLoadState.Partial)
                            if (restore_pp)
                                SetPP(table, 0);
                    }
                    ReplaceRows(table, DbExternal.m_Bytes, 1, conn.m_Cmd.m_Map.m_Ids);
                    if (table.m_LoadState == EDbLoadState.Partial)
                    {
                        DataRow[] rows = table.Select("__pp=1", "", DataViewRowState.Unchanged | DataViewRowState.Added | DataViewRowState.Deleted | DataViewRowState.ModifiedCurrent);
                        if (rows.Length == 0)
                        {
                            table.m_LoadState = EDbLoadState.All;
                            table.m_EmptyKeys.Clear();
                        }
                    }
                    CommandDone(table);
                    break;
                // Stores the first returned array and the requested count on the request, when the
                // reply has any.
                case DbConState.ReadPk:
                    if ((conn.m_Cmd.m_Request != null) && (DbExternal.m_Bytes != null) && (DbExternal.m_Bytes.Count > 0))
                    {
                        conn.m_Cmd.m_Request.m_Pk = DbExternal.m_Bytes[0];
                        conn.m_Cmd.m_Request.m_PkCount = conn.m_Cmd.m_PkCount;
                    }
                    CommandDone(table);
                    break;
            }
        }

        /// <summary>
        /// Chooses the request from the key scope: All reads the whole table, One a single key, and
        /// Some a key set with the partial count. The replace flag picks the Replace* state, so the
        /// reply updates existing rows instead of adding them.
        /// </summary>
        private static void Select(DbDataTable table, DbCon con, bool replace)
        {
            switch (con.m_Cmd.m_Pk.m_Affect)
            {
                case EDbPkAffect.All:
                    con.m_ActWrapRef = DbExternal.SelectAll(table.m_LocalDb, table.GetIndex(), table.GetDbId(), null);
                    con.m_State = replace ? DbConState.ReplaceRowsAll : DbConState.AddRowsAll;
                    break;
                case EDbPkAffect.One:
                    con.m_ActWrapRef = DbExternal.SelectKey(table.m_LocalDb, table.GetIndex(), table.GetDbId(), con.m_Cmd.m_Pk.m_Bin);
                    con.m_State = replace ? DbConState.ReplaceRowsSome : DbConState.AddRowsSome;
                    break;
                case EDbPkAffect.Some:
                    con.m_ActWrapRef = DbExternal.SelectKeys(table.m_LocalDb, table.GetIndex(), table.GetDbId(), con.m_Cmd.m_Pk.m_Bin, con.m_Cmd.m_Pk.m_PartialCount);
                    con.m_State = replace ? DbConState.ReplaceRowsSome : DbConState.AddRowsSome;
                    break;
            }
        }

        /// <summary>
        /// Every record becomes a new accepted row with __pp set to pp; existing rows are not
        /// looked up here.
        /// </summary>
        private static void AddRows(DbDataTable table, int pp, int[] map)
        {
            if (DbExternal.m_Bytes != null)
            {
                int pp_ref = table.Columns.IndexOf("__pp");
                DataRow row;
                foreach (byte[] mem in DbExternal.m_Bytes)
                {
                    row = table.NewRow();
                    Deserialize(row, mem, map);
                    row[pp_ref] = pp;
                    table.Rows.Add(row);
                    row.AcceptChanges();
                }
            }
        }

        /// <summary>
        /// Sets __pp on every row without changing any row's state, lifting the column's ReadOnly
        /// flag while it works. Each state needs its own route, because a Modified or Deleted row's
        /// original version cannot be assigned directly.
        /// </summary>
        private static void SetPP(DbDataTable table,int pp)
        {
            int pp_ref = table.Columns.IndexOf("__pp");
            DataRow temp = null;
            int cols = table.Columns.Count;
            table.Columns[pp_ref].ReadOnly = false;
            foreach (DataRow src in table.Rows)
            {
                switch (src.RowState)
                {
                    case DataRowState.Unchanged:
                        src[pp_ref] = pp;
                        src.AcceptChanges();
                        break;
                    case DataRowState.Added:
                        src[pp_ref] = pp;
                        break;
                    // A deleted row is revived, changed, accepted and deleted again, so it stays
                    // Deleted with the new __pp.
                    case DataRowState.Deleted:
                        src.RejectChanges();
                        src[pp_ref] = pp;
                        src.AcceptChanges();
                        src.Delete();
                        break;
                    // The current values are saved in temp, and the row is reset to its original,
                    // given the new __pp and accepted. The saved values are then written back, so
                    // the row is Modified again with the same edits.
                    case DataRowState.Modified:
                        if (temp == null)
                            temp = table.NewRow();
                        temp.BeginEdit();
                        for (int j = 0; j < cols; j++)
                            temp[j] = src[j];
                        temp[pp_ref] = pp;
                        temp.EndEdit();
                        src.RejectChanges();
                        src[pp_ref] = pp;
                        src.AcceptChanges();
                        src.BeginEdit();
                        for (int j = 0; j < cols; j++)
                        {
                            if (table.Columns[j].ReadOnly == false)
                                src[j] = temp[j];
                        }
                        src.EndEdit();
                        break;
                }
            }
            table.Columns[pp_ref].ReadOnly = true;
        }

        /// <summary>
        /// Merges server records into the table while keeping local edits. Unknown keys are
        /// inserted as accepted rows, and matching rows get the server values as their original
        /// version. Modified rows keep the user's edits on top, and __pp and __volid are set on
        /// each row. One scratch row is reused until it is added to the table.
        /// </summary>
        private static void ReplaceRows(DbDataTable table, List<byte[]> list, int pp, int[] map)
        {
            if (list == null)
                return;
            int pp_ref = table.Columns.IndexOf("__pp");
            int volid_ref = table.Columns.IndexOf("__volid");            
            DataRow src;
            DataRow temp = null;
            int cols = table.Columns.Count;
            table.Columns[pp_ref].ReadOnly = false;
            DataRow row = table.NewRow();
            row[pp_ref] = pp;
            if (volid_ref >= 0)
                row[volid_ref] = m_VolatileId;
            foreach (byte[] mem in list)
            {
                Deserialize(row, mem, map);
                src = DbPrimaryKey.FindRow(row, true);
                if (src == null)
                {
                    row[pp_ref] = pp;
                    if (volid_ref >= 0)
                        row[volid_ref] = m_VolatileId;
                    table.Rows.Add(row);
                    row.AcceptChanges();
                    row = table.NewRow();
                    row[pp_ref] = pp;
                    if (volid_ref >= 0)
                        row[volid_ref] = m_VolatileId;
                    continue;
                }
                switch (src.RowState)
                {
                    case DataRowState.Unchanged:
                    case DataRowState.Deleted:
                        // A deleted row is revived to be updated and deleted again afterwards, so
                        // the local delete survives.
                        bool deleted = src.RowState == DataRowState.Deleted;
                        if (deleted)
                            src.RejectChanges();
                        src.BeginEdit();
                        if (map == null)
                        {
                            for (int i = 0; i < cols; i++)
                            {
                                DbDataColumn col = (DbDataColumn)table.Columns[i];
                                if ((col.ReadOnly == false) && (!src[i].Equals(row[i])))
                                {
                                    src[i] = row[i];
                                }
                            }
                        }
                        else
                        {
                            // With a map, only the columns of the listed types (m_StartIndex up to
                            // m_EndIndex) are compared and copied.
                            foreach (int i in map)
                            {
                                if ((i >= 0) && (i < table.m_Types.Count))
                                {
                                    DbBasicType type = table.m_Types[i];
                                    for (int j = type.m_StartIndex; j < type.m_EndIndex; j++)
                                    {
                                        if ((table.Columns[j].ReadOnly == false) && (!src[j].Equals(row[j])))
                                        {
                                            src[j] = row[j];
                                        }
                                    }
                                }
                            }
                        }
                        // In Some state __pp is only lowered; in Partial state a full record (pp
                        // 0) clears it; other states leave it unchanged.
                        if (table.m_LoadState == EDbLoadState.Some)
                        {
                            if (pp < (byte)src[pp_ref])
                                src[pp_ref] = pp;
                        }
                        else
                        {
                            if ((table.m_LoadState == EDbLoadState.Partial) && (pp == 0))
                                src[pp_ref] = 0;
                        }
                        src.EndEdit();
                        src.AcceptChanges();
                        if (deleted)
                            src.Delete();
                        break;
                    // Three-way merge. Example: the original has A=1, B=2, the user changed B to
                    // 5, and the server sends A=3, B=4. temp gets A=3 (the user kept 1) and B=5.
                    // After the server values are accepted the edits are reapplied, leaving
                    // original A=3, B=4 and current A=3, B=5.
                    case DataRowState.Modified:
                        if (temp == null)
                            temp = table.NewRow();
                        for (int i = 0; i < cols; i++)
                            temp[i] = src[i];
                        // After RejectChanges, src holds the original, so equality with temp means
                        // the user did not touch that column.
                        src.RejectChanges();
                        src.BeginEdit();
                        if (map == null)
                        {
                            for (int i = 0; i < cols; i++)
                            {
                                DbDataColumn col = (DbDataColumn)table.Columns[i];
                                if (col.ReadOnly == false)
                                {
                                    if (src[i].Equals(temp[i]))
                                        temp[i] = row[i];

                                    if (!src[i].Equals(row[i]))
                                        src[i] = row[i];
                                }
                            }
                        }
                        else
                        {
                            foreach (int i in map)
                            {
                                if ((i >= 0) && (i < table.m_Types.Count))
                                {
                                    DbBasicType type = table.m_Types[i];
                                    for (int j = type.m_StartIndex; j < type.m_EndIndex; j++)
                                    {
                                        if (table.Columns[j].ReadOnly == false)
                                        {
                                            if (src[j].Equals(temp[j]))
                                                temp[j] = row[j];
                                            if (!src[j].Equals(row[j]))
                                                src[j] = row[j];
                                        }
                                    }
                                }
                            }
                        }
                        if (table.m_LoadState == EDbLoadState.Some)
                        {
                            if (pp < (byte)src[pp_ref])
                                src[pp_ref] = pp;
                        }
                        else
                        {
                            if ((table.m_LoadState == EDbLoadState.Partial) && (pp == 0))
                                src[pp_ref] = 0;
                        }
                        temp[pp_ref] = src[pp_ref];
                        if (volid_ref >= 0)
                            temp[volid_ref] = m_VolatileId;
                        src.EndEdit();
                        src.AcceptChanges();
                        src.BeginEdit();
                        for (int i = 0; i < cols; i++)
                        {
                            if (table.Columns[i].ReadOnly == false)
                                src[i] = temp[i];
                        }
                        src.EndEdit();
                        break;
                    // The local row with the same key stays as added; the server record is added,
                    // accepted and then deleted.
                    case DataRowState.Added:
                        row[pp_ref] = pp;
                        if (volid_ref >= 0)
                            row[volid_ref] = m_VolatileId;
                        table.Rows.Add(row);
                        row.AcceptChanges();
                        row.Delete();
                        row = table.NewRow();
                        row[pp_ref] = pp;
                        if (volid_ref >= 0)
                            row[volid_ref] = m_VolatileId;
                        break;
                }
            }
            table.Columns[pp_ref].ReadOnly = true;
        }

        /// <summary>
        /// Writes the whole offline database to m_StoredFilename + ".tmp" and then moves it over
        /// the real file, so a failure while writing leaves the old file intact. The element order
        /// here is the order LoadDb expects. AddProgress is called up to four times regardless of
        /// show_progress, and errors show a message box and return false.
        /// </summary>
        public static bool SaveDb(bool show_progress)
        {
            Stream st = null;
            XmlWriter wr = null;
            bool result = true;
            string message = "";
            try
            {
                if (show_progress)
                    WrapperMain.ShowProgress("WRAPPER_SAVING_DB", null, SAVE_STEPS);
                XmlWriterSettings set = new XmlWriterSettings();
                set.Indent = true;
                st = new FileStream(m_StoredFilename + ".tmp", FileMode.Create);
                wr = XmlWriter.Create(st, set);
                wr.WriteStartElement("Database");

                //Log Nr
                wr.WriteStartElement("LogNr");
                wr.WriteValue(m_StoredLogNr);
                wr.WriteEndElement();

                //Guid
                wr.WriteStartElement("Guid");
                wr.WriteValue(m_StoredGuid.ToString());
                wr.WriteEndElement();

                //Transaction
                wr.WriteStartElement("Transaction");
                wr.WriteValue(m_StoredTransaction.ToString());
                wr.WriteEndElement();

                //Version
                string ver = WrapperMain.GetStringVersion();
                wr.WriteStartElement("Version");
                wr.WriteValue(ver);
                wr.WriteEndElement();
                // The version written is also registered with WrapperMain as the current database
                // version.
                WrapperMain.SetActDbVersion(ver);

                WrapperMain.AddProgress(1);

                //Scheme
                wr.WriteStartElement("Scheme");
                XmlSerializer ser = new XmlSerializer(typeof(DbScheme));
                ser.Serialize(wr, m_StoredScheme);
                wr.WriteEndElement();
                WrapperMain.AddProgress(1);

                //Data
                wr.WriteStartElement("Data");
                // Data rows are comma-separated text: the __page value first, then one value per
                // type; for example, "3,a,b" for a row on page 3 with two types. Tables without
                // rows are omitted.
                foreach (DbDataTable table in m_StoredDb.Tables)
                {
                    if ((table.Rows != null) && (table.Rows.Count > 0))
                    {
                        int page_ref = table.Columns.IndexOf("__page");
                        wr.WriteStartElement(table.TableName);
                        foreach (DataRow row in table.Rows)
                        {
                            wr.WriteStartElement("r");
                            wr.WriteValue((int)row[page_ref]);
                            foreach (DbBasicType type in table.m_Types)
                            {
                                wr.WriteString(",");
                                wr.WriteString(type.ToString(row));
                            }
                            wr.WriteEndElement();
                        }
                        wr.WriteEndElement();
                    }
                }
                wr.WriteEndElement();
                WrapperMain.AddProgress(1);
                
                //Changes
                wr.WriteStartElement("Changes");
                // Change rows start with the state letter and, when present, __tc; a column that
                // was never set is written as a single backslash, so LoadDbChanges can leave it
                // unset.
                foreach (DbDataTable table in m_StoredChanges.Tables)
                {
                    if ((table.Rows != null) && (table.Rows.Count > 0))
                    {
                        int state_ref = table.Columns.IndexOf("__state");
                        int tc_ref = table.Columns.IndexOf("__tc");
                        wr.WriteStartElement(table.TableName);
                        foreach (DataRow row in table.Rows)
                        {
                            wr.WriteStartElement("r");
                            wr.WriteString(row[state_ref].ToString());
                            if (tc_ref != -1)
                            {
                                wr.WriteString(",");
                                wr.WriteString(row[tc_ref].ToString());
                            }
                            foreach (DbBasicType type in table.m_Types)
                            {
                                wr.WriteString(",");
                                // A type without columns (m_StartIndex below 0), or whose value is
                                // DBNull, is written as the backslash placeholder.
                                if ((type.m_StartIndex < 0) || (row[type.m_StartIndex].GetType() == typeof(DBNull)))
                                    wr.WriteString("\\");
                                else
                                    wr.WriteString(type.ToString(row));
                            }
                            wr.WriteEndElement();
                        }
                        wr.WriteEndElement();
                    }
                }
                wr.WriteEndElement();
                WrapperMain.AddProgress(1);

                wr.WriteEndElement();
                wr.Close();
                wr = null;
                st.Close();
                st = null;
                // The old file is deleted first because File.Move does not overwrite an existing
                // target.
                File.Delete(m_StoredFilename);
                // Up to five attempts, each after a 100 ms pause, about half a second in all; the
                // fifth failure is rethrown and reported below.
                for (int i = 0; i < 5; i++)
                {
                    System.Threading.Thread.Sleep(100);
                    try
                    {
                        File.Move(m_StoredFilename + ".tmp", m_StoredFilename);
                        break;
                    }
                    catch (Exception ex)
                    {
                        if (i == 4)
                            throw ex;
                    }
                }
            }
            catch (Exception ex)
            {
                result = false;
                message = ex.Message;
            }
            finally
            {
                if (wr != null)
                    wr.Close();
                if (st != null)
                    st.Close();
            }
            if (show_progress)
                WrapperMain.HideProgress();
            if (result == false)
            {
                string msg;
                try
                {
                    msg = string.Format(National.GetText("WRAPPER_CANNOT_SAVE_DB"), m_StoredFilename, message);
                }
                catch
                {
                    msg = National.GetText("WRAPPER_CANNOT_SAVE_DB");
                }
                MessageBox.Show(msg, National.GetText("COMMON_APP_NAME"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            return result;
        }

        /// <summary>
        /// Rewrites only the Transaction element of the saved file, leaving data and changes as
        /// they are. Returns false when the file or the element is missing, or when any I/O fails.
        /// </summary>
        public static bool SaveTranToDb()
        {
            try
            {
                XmlDocument xdoc = new XmlDocument();
                xdoc.Load(m_StoredFilename);
                XmlNode xTran = xdoc.SelectSingleNode("Database");
                if (xTran == null)
                    return false;
                xTran = xTran.SelectSingleNode("Transaction");
                if (xTran == null)
                    return false;
                xTran.InnerText = m_StoredTransaction.ToString();
                xdoc.Save(m_StoredFilename + ".tmp");
                File.Delete(m_StoredFilename);
                File.Move(m_StoredFilename + ".tmp", m_StoredFilename);
            }
            catch
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Loads the offline database from m_StoredFilename, creating and saving an empty one when
        /// the file does not exist; with auto-save enabled it also keeps dated copies. Returns
        /// false when the user declines a version mismatch, or when loading fails and the user does
        /// not recreate the database. text selects the progress caption and some error handling.
        /// </summary>
        public static bool LoadDb(string text, bool checkVersion)
        {
            FileInfo fileInfo = new FileInfo(m_StoredFilename);
            string directory = Path.GetFullPath(WrapperMain.m_ActDevice.m_Storage);
            string message = "";
            if (fileInfo.Exists)
                WrapperMain.ShowProgress(text == null ? "WRAPPER_LOADING_DB" : text, null, LOAD_STEPS);
            else
            {
                WrapperMain.ShowProgress(text == null ? "WRAPPER_CREATING_DB" : text, null, 5);
                if (CreateDb() == false)
                    return false;
                WrapperMain.AddProgress(1);
                SaveDb(false);
                WrapperMain.HideProgress();
                return true;
            }

            if (WrapperMain.m_ActDevice.m_AutoSave == true)
            {
                TimeSpan age = DateTime.Now - fileInfo.LastWriteTime;

                // A copy is made only when the file has not been written for at least
                // m_AutoSavePeriod hours. It is named after the file's last write time as
                // year-month-day hour-minute, and overwrites a copy with the same name.
                if (age.TotalHours >= WrapperMain.m_ActDevice.m_AutoSavePeriod)
                {
                    DateTime time = fileInfo.LastWriteTime;
                    string name = string.Format("{0}{6}{1:D4}-{2:D2}-{3:D2} {4:D2}-{5:D2}.xml", directory, time.Year, time.Month, time.Day, time.Hour, time.Minute, Path.DirectorySeparatorChar);
                    File.Copy(m_StoredFilename, name, true);
                }
                DirectoryInfo di = new DirectoryInfo(directory);
                FileInfo[] files = di.GetFiles("*.xml");
                // Every other .xml file in the storage folder that is m_AutoSaveDeletePeriod whole
                // days old or more is deleted; a file named DB.XML in any letter case is kept.
                foreach (FileInfo fi in files)
                {
                    if (fi.Name.ToUpper() == "DB.XML")
                        continue;

                    age = DateTime.Now - fi.LastWriteTime;
                    if (age.Days >= WrapperMain.m_ActDevice.m_AutoSaveDeletePeriod)
                        fi.Delete();
                }
            }

            WrapperMain.AddProgress(1);

            Stream DbStream = null;
            XmlReader DbXmlReader = null;
            bool IsLoaded = true;

            try
            {
                XPathNavigator XNav;
                XPathDocument XDoc;

                OpenXmlDb(m_StoredFilename, out DbStream, out DbXmlReader, out XDoc, out XNav);

                // Each section is found with MoveToNext, so the sections must appear in the order
                // SaveDb writes them.
                if (!XNav.MoveToChild("Database", ""))
                    throw new SystemException("Cannot find 'Database' keyword");

                // LogNr
                if (!XNav.MoveToChild("LogNr", ""))
                    throw new SystemException("Cannot find 'LogNr' keyword");
                m_StoredLogNr = XNav.ValueAsInt;

                // Guid
                if (!XNav.MoveToNext("Guid", ""))
                    throw new SystemException("Cannot find 'Guid' keyword");
                m_StoredGuid = new Guid(XNav.Value);

                //Transaction
                if (!XNav.MoveToNext("Transaction", ""))
                    throw new SystemException("Cannot find 'Transaction' keyword");
                m_StoredTransaction = XNav.ValueAsInt;

                // Version
                string ver_nr = null;
                // A missing Version element counts as a mismatch, with its own text.
                if (!XNav.MoveToNext("Version", ""))
                {
                    ver_nr = National.GetText("WRAPPER_DB_VER_NOT_DETECTED");
                }
                else
                {
                    string actVer = WrapperMain.GetStringVersion();
                    string dbVer = XNav.Value;
                    if (actVer != dbVer)
                    {
                        ver_nr = string.Format(National.GetText("WRAPPER_DB_VER_NOT_AGREE_TEXT"), actVer, dbVer);
                    }
                }

                // Declining returns false; the finally block still closes the file.
                if (checkVersion && ver_nr != null)
                {
                    if (SolveVersionDialog(ver_nr))
                    {
                        // SolveVersionDialog hid the progress window, so it is reopened and
                        // advanced past the step already done.
                        WrapperMain.ShowProgress(text == null ? "WRAPPER_LOADING_DB" : text, null, LOAD_STEPS);
                        WrapperMain.AddProgress(1);
                    }
                    else
                        return false;
                }

                WrapperMain.AddProgress(1);

                // Scheme
                if (!XNav.MoveToNext("Scheme", ""))
                    throw new SystemException("Cannot find 'Scheme' keyword");
                LoadDbScheme(XNav, ref m_StoredScheme, ref m_StoredDb);
                WrapperMain.AddProgress(1);

                // Data
                if (!XNav.MoveToNext("Data", ""))
                    throw new SystemException("Cannot find 'Data' keyword");
                LoadDbData(XNav, m_StoredScheme, m_StoredDb);
                WrapperMain.AddProgress(1);

                // Changes
                m_StoredChanges = m_StoredScheme.CreateDataSet(DbDataSetType.Changes);
                if (!XNav.MoveToNext("Changes", ""))
                    throw new SystemException("Cannot find 'Changes' keyword");
                LoadDbChanges(XNav, m_StoredChanges);
                
                WrapperMain.AddProgress(1);

                // Only a restore applies the buffered notifications, and only to the stored copy,
                // before the active set is rebuilt.
                if (text == "WRAPPER_RESTORING_DB")
                {
                    SyncApplyNotify(false);
                }

                CreateActDb(false, ref m_ActDb, ref m_ActScheme, m_StoredDb, m_StoredScheme);

                WrapperMain.AddProgress(1);

                // The change log must replay cleanly; any conflict is treated as a load error.
                if (!ApplyChanges(m_ActDb, m_StoredChanges))
                    throw new SystemException("Cannot apply changes");

                WrapperMain.AddProgress(1);
            }
            catch (Exception ex)
            {
                IsLoaded = false;
                message = ex.Message;
            }
            finally
            {
                if (DbXmlReader != null)
                    DbXmlReader.Close();
                if (DbStream != null)
                    DbStream.Close();
            }

            WrapperMain.HideProgress();

            // On failure the user may recreate an empty database. During import only OK is
            // offered, so false is returned.
            if (IsLoaded == false)
            {
                string msg;

                try
                {
                    msg = string.Format(National.GetText(text == "WRAPPER_LOGIN_IMPORTING" ? "WRAPPER_LOGIN_IMPORT_ERROR" : "WRAPPER_CANNOT_READ_DB"), m_StoredFilename, message);
                }
                catch
                {
                    msg = string.Format(National.GetText(text == "WRAPPER_LOGIN_IMPORTING" ? "WRAPPER_LOGIN_IMPORT_ERROR" : "WRAPPER_CANNOT_READ_DB"), m_StoredFilename, message);
                }
                if (MessageBox.Show(msg, National.GetText("COMMON_APP_NAME"), text == "WRAPPER_LOGIN_IMPORTING" ? MessageBoxButtons.OK : MessageBoxButtons.YesNo, MessageBoxIcon.Error) == DialogResult.Yes)
                {
                    WrapperMain.ShowProgress("WRAPPER_CREATING_DB", null, 5);
                    if (CreateDb() == false)
                        return false;
                    WrapperMain.AddProgress(1);
                    SaveDb(false);
                    WrapperMain.HideProgress();
                }
                else
                    return false;
            }

            return true;
        }

        public static DbDataSet LoadDb()
        {
            return null;
        }

        /// <summary>
        /// Hides the progress window so the modal question is not covered by it; returns true only
        /// for Yes.
        /// </summary>
        private static bool SolveVersionDialog(string text)
        {
            DbYesNoForm dlg = new DbYesNoForm(National.GetText("WRAPPER_DB_VER_NOT_AGREE_TITLE"), text, false, DbYesNoFormImage.None);
            WrapperMain.HideProgress();
            WrapperMain.MainForm.Focus();

            dlg.ShowDialog();

            return dlg.m_ChosenOption == DbYesNoForm.DbYesNoFormResult.Yes;
        }

        /// <summary>
        /// Rebuilds ActDb from the rows of StoredDb. When connected, the existing ActScheme is kept
        /// and an ActConnected set is made; otherwise ActScheme becomes StoredScheme and an Act set
        /// is made. With use_old, Nul-storage tables missing from StoredDb take their rows, load
        /// state and empty-key list from the previous set. All rows end Unchanged.
        /// </summary>
        public static void CreateActDb(bool use_old,ref DbDataSet ActDb,ref DbScheme ActScheme,DbDataSet StoredDb,DbScheme StoredScheme)
        {
            DbDataSet old = null;
            if (m_State == DbState.Connected)
            {
                if (use_old)
                    old = ActDb;
                ActDb = ActScheme.CreateDataSet(DbDataSetType.ActConnected);
            }
            else
            {
                ActScheme = StoredScheme;
                ActDb = ActScheme.CreateDataSet(DbDataSetType.Act);
            }
            foreach (DbDataTable table in ActDb.Tables)
            {
                DbDataTable stored_table = StoredDb.FindTable(table.TableName);
                if (stored_table == null)
                {
                    if (old == null)
                        continue;
                    stored_table = old.FindTable(table.TableName);
                    if (stored_table == null)
                        continue;
                    // Only Nul-storage tables are carried over from the old set; other missing
                    // tables stay empty.
                    if (stored_table.m_DbTable.Storage != EDbStorageType.Nul)
                        continue;
                    table.m_LoadState = stored_table.m_LoadState;
                    table.m_EmptyKeys = stored_table.m_EmptyKeys;
                }
                table.BeginLoadData();
                foreach (DataRow src in stored_table.Rows)
                {
                    DataRow row = table.NewRow();
                    int cnt = row.ItemArray.Length;
                    // The m_TcOrigIndex column is filled from the stored table's m_TcIndex value,
                    // or 0, and cnt drops the last column from the positional copy; for example, a
                    // row of 6 columns copies indexes 0 to 4 by position.
                    if (table.m_TcOrigIndex >= 0)
                    {
                        cnt--;
                        if (stored_table.m_TcIndex >= 0)
                            row[table.m_TcOrigIndex] = src[stored_table.m_TcIndex];
                        else
                            row[table.m_TcOrigIndex] = 0;
                    }
                    for (int i = 0; i < cnt; i++)
                        row[i] = src[i];
                    // Set again after the loop, so the positional copy cannot leave a different
                    // value in it.
                    if ((table.m_TcOrigIndex != -1) && (stored_table.m_TcIndex != -1))
                        row[table.m_TcOrigIndex] = src[stored_table.m_TcIndex];
                    table.Rows.Add(row);
                }
                table.EndLoadData();
                table.AcceptChanges();
            }
        }

        /// <summary>
        /// Replays the change log onto set: 'i' adds a row, 'd' deletes it, and 'u' copies every
        /// non-key value that is not DBNull. Returns false at the first inconsistency, without the
        /// final AcceptChanges. Inconsistencies are an insert of an existing key, a delete or
        /// update of a missing key, an unknown letter, or a missing table or __state column. On
        /// success the result is accepted as the new baseline.
        /// </summary>
        public static bool ApplyChanges(DbDataSet set, DbDataSet StoredChanges)
        {
            foreach (DbDataTable tab_ch in StoredChanges.Tables)
            {
                if (tab_ch.Rows.Count > 0)
                {
                    int state_ref = tab_ch.Columns.IndexOf("__state");
                    if (state_ref < 0)
                        return false;
                    DbDataTable tab = set.FindTable(tab_ch.TableName);
                    if (tab == null)
                        return false;
                    tab.BeginLoadData();
                    DataRow row;
                    foreach (DataRow ch_row in tab_ch.Rows)
                    {
                        row = null;
                        row = DbPrimaryKey.FindRow(tab, ch_row, false);
                        switch ((char)ch_row[state_ref])
                        {
                            case 'i':
                                if (row != null)
                                    return false;
                                row = tab.NewRow();
                                foreach (DbBasicType type in tab.m_Types)
                                {
                                    if (type.m_StartIndex >= 0)
                                    {
                                        for (int i = type.m_StartIndex; i < type.m_EndIndex; i++)
                                            row[i] = ch_row[i];
                                    }
                                }
                                tab.Rows.Add(row);
                                break;
                            case 'd':
                                if (row == null)
                                    return false;
                                row.Delete();
                                break;
                            case 'u':
                                if (row == null)
                                    return false;
                                foreach (DbBasicType type in tab.m_Types)
                                {
                                    if (!type.m_DbColumn.PrimaryKey && (type.m_StartIndex >= 0))
                                    {
                                        for (int i = type.m_StartIndex; i < type.m_EndIndex; i++)
                                        {
                                            if (ch_row[i].GetType() != typeof(DBNull))
                                                row[i] = ch_row[i];
                                        }
                                    }
                                }
                                break;
                            default:
                                return false;
                        }
                    }
                    tab.EndLoadData();
                }
            }
            set.AcceptChanges();
            return true;
        }

        /// <summary>
        /// Folds the pending edits of m_ActDb into m_StoredChanges, one change row per key, then
        /// accepts m_ActDb so the same edits are not folded twice. An add after 'd' becomes 'u'. A
        /// delete after 'u' becomes 'd' with cleared values, and a delete after 'i' removes the
        /// change row. A modify keeps 'i' or 'u'. Any other combination throws.
        /// </summary>
        internal static void StoreChanges()
        {
            foreach (DbDataTable tab_ch in m_StoredChanges.Tables)
            {
                int state_ref = tab_ch.Columns.IndexOf("__state");
                if (state_ref >= 0)
                {
                    // The state column is read-only outside this method and is unlocked only while
                    // this table is processed.
                    tab_ch.Columns[state_ref].ReadOnly = false;
                    DbDataTable tab = m_ActDb.FindTable(tab_ch.TableName);
                    if (tab != null)
                    {
                        tab_ch.BeginLoadData();
                        foreach (DataRow row in tab.Rows)
                        {
                            switch (row.RowState)
                            {
                                case DataRowState.Added:
                                    {
                                        DataRow ch_row = DbPrimaryKey.FindRow(tab_ch, row, false);
                                        bool new_row = false;
                                        // A new insert row takes the key from the current version
                                        // and the state 'i'; all non-key values are copied below.
                                        if (ch_row == null)
                                        {
                                            ch_row = tab_ch.NewRow();
                                            DbPrimaryKey.CopyPk(ch_row, row, DataRowVersion.Current);
                                            ch_row[state_ref] = 'i';
                                            new_row = true;
                                        }
                                        else
                                        {
                                            // An existing 'd' means the key was deleted and added
                                            // again, which is recorded as an update.
                                            switch ((char)ch_row[state_ref])
                                            {
                                                case 'd':
                                                    ch_row[state_ref] = 'u';
                                                    break;
                                                default:
                                                    throw new SystemException("Bad state in changes database");
                                            }
                                        }
                                        foreach (DbBasicType type in tab_ch.m_Types)
                                        {
                                            if (!type.m_DbColumn.PrimaryKey && (type.m_StartIndex >= 0))
                                            {
                                                for (int i = type.m_StartIndex; i < type.m_EndIndex; i++)
                                                    ch_row[i] = row[i];
                                            }
                                        }
                                        if (new_row)
                                            tab_ch.Rows.Add(ch_row);
                                        break;
                                    }
                                case DataRowState.Deleted:
                                    {
                                        // A Deleted row's values cannot be read, so it is revived
                                        // to find its key and deleted again at the end.
                                        row.RejectChanges();
                                        DataRow ch_row = DbPrimaryKey.FindRow(tab_ch, row, false);
                                        if (ch_row == null)
                                        {
                                            ch_row = tab_ch.NewRow();
                                            DbPrimaryKey.CopyPk(ch_row, row, DataRowVersion.Current);
                                            ch_row[state_ref] = 'd';
                                            tab_ch.Rows.Add(ch_row);
                                        }
                                        else
                                        {
                                            switch ((char)ch_row[state_ref])
                                            {
                                                // A delete record keeps only the key; the update
                                                // values are cleared to DBNull.
                                                case 'u':
                                                    ch_row[state_ref] = 'd';
                                                    foreach (DbBasicType type in tab_ch.m_Types)
                                                    {
                                                        if (!type.m_DbColumn.PrimaryKey && (type.m_StartIndex >= 0))
                                                        {
                                                            for (int i = type.m_StartIndex; i < type.m_EndIndex; i++)
                                                                ch_row[i] = DBNull.Value;
                                                        }
                                                    }
                                                    break;
                                                case 'i':
                                                    // An insert followed by a delete cancels out, so the
                                                    // change row itself is removed.
                                                    ch_row.Delete();
                                                    break;
                                                default:
                                                    throw new SystemException("Bad state in changes database");
                                            }
                                        }
                                        row.Delete();
                                        break;
                                    }
                                case DataRowState.Modified:
                                    {
                                        DataRow ch_row = DbPrimaryKey.FindRow(tab_ch, row, false);
                                        bool new_row = false;
                                        if (ch_row == null)
                                        {
                                            ch_row = tab_ch.NewRow();
                                            DbPrimaryKey.CopyPk(ch_row, row, DataRowVersion.Current);
                                            // A new update row starts with the m_TcIndex column
                                            // set to DBNull.
                                            if (tab_ch.m_TcIndex != -1)
                                                ch_row[tab_ch.m_TcIndex] = DBNull.Value;
                                            ch_row[state_ref] = 'u';
                                            new_row = true;
                                        }
                                        else
                                        {
                                            switch ((char)ch_row[state_ref])
                                            {
                                                case 'i':
                                                case 'u':
                                                    break;
                                                default:
                                                    throw new SystemException("Bad state in changes database");
                                            }
                                        }
                                        // Only types whose current value differs from the original
                                        // are copied; a new update row is added only if at least
                                        // one type differed.
                                        bool is_modify = false;
                                        for (int g = 0; g < tab_ch.m_Types.Count; g++)
                                        {
                                            DbBasicType type = tab_ch.m_Types[g];
                                            if (!type.m_DbColumn.PrimaryKey && (type.m_StartIndex >= 0))
                                            {
                                                bool modified = false;
                                                for (int i = type.m_StartIndex; i < type.m_EndIndex; i++)
                                                {
                                                    if (!row[i, DataRowVersion.Current].Equals(row[i, DataRowVersion.Original]))
                                                    {
                                                        modified = true;
                                                        is_modify = true;
                                                        break;
                                                    }
                                                }
                                                if (modified)
                                                {
                                                    // A changed column in a group copies the whole
                                                    // group. Example: types 3, 4 and 5 share group 7 and
                                                    // type 4 changed; g walks back to 3, copies 3 to 5,
                                                    // and is left at 5, so the loop continues at 6.
                                                    if (type.m_DbColumn.Group != 0)
                                                    {
                                                        int group = type.m_DbColumn.Group;
                                                        while ((g > 0) && (tab_ch.m_Types[g].m_DbColumn.Group == group))
                                                            g--;
                                                        if (tab_ch.m_Types[g].m_DbColumn.Group != group)
                                                            g++;
                                                        while ((g < tab_ch.m_Types.Count) && (tab_ch.m_Types[g].m_DbColumn.Group == group))
                                                        {
                                                            type = tab_ch.m_Types[g];
                                                            for (int i = type.m_StartIndex; i < type.m_EndIndex; i++)
                                                                ch_row[i] = row[i];
                                                            g++;
                                                        }
                                                        g--;
                                                    }
                                                    else
                                                    {
                                                        for (int i = type.m_StartIndex; i < type.m_EndIndex; i++)
                                                            ch_row[i] = row[i];
                                                    }
                                                }
                                            }
                                        }
                                        if (new_row)
                                        {
                                            if (is_modify != false)
                                                tab_ch.Rows.Add(ch_row);
                                        }
                                        break;
                                    }
                            }
                        }
                        tab_ch.EndLoadData();
                        tab_ch.AcceptChanges();
                        tab_ch.Columns[state_ref].ReadOnly = true;
                    }
                }
            }
            // Makes the folded edits the baseline of m_ActDb.
            m_ActDb.AcceptChanges();
        }

        /// <summary>
        /// Opens the file and loads it into an XPathDocument. The caller must close the reader and
        /// the stream, as LoadDb and LoadDataSet do in their finally blocks.
        /// </summary>
        public static void OpenXmlDb(string FileName, out Stream DbStream, out XmlReader DbXmlReader, out XPathDocument XDoc, out XPathNavigator XNav)
        {
            DbStream = new FileStream(FileName,FileMode.Open);
            DbXmlReader = XmlReader.Create(DbStream);
            XDoc = new XPathDocument(DbXmlReader);

            XNav = XDoc.CreateNavigator();
        }

        /// <summary>
        /// Expects nav on the Scheme element. It deserializes the element's first child, creates
        /// the Stored data set from it, and moves nav back to Scheme so the next sibling search
        /// starts there.
        /// </summary>
        public static void LoadDbScheme(XPathNavigator nav, ref DbScheme StoredScheme, ref DbDataSet StoredDb)
        {
            if (nav != null)
            {
                nav.MoveToFirstChild(); // Database->Scheme
                StoredScheme = DbScheme.CreateFromXML(nav.ReadSubtree());
                StoredDb = StoredScheme.CreateDataSet(DbDataSetType.Stored);
                if (nav.MoveToParent() == false)
                    throw new SystemException("Cannot find parent");
            }
        }

        /// <summary>
        /// Expects nav on the Data element; each child is named after a table, and each of its "r"
        /// children holds one row. A row must split into exactly the type count + 1 values, for
        /// example 4 values for a table of 3 types. Any mismatch, unknown table or parse failure
        /// throws, and nav ends back on Data.
        /// </summary>
        public static void LoadDbData(XPathNavigator nav, DbScheme StoredScheme, DbDataSet StoredDb)
        {
            if ((nav != null) && (nav.MoveToFirstChild()))
            {
                // Database->Data->{X}
                do
                {
                    DbDataTable table = StoredDb.FindTable(nav.Name);
                    if (table == null)
                        throw new SystemException("Cannot find table");
                    int page_ref = table.Columns.IndexOf("__page");
                    if (page_ref < 0)
                        throw new SystemException("Cannot find page");
                    if (nav.MoveToChild("r", ""))
                    {
                        // Database->Data->{X}->r
                        do
                        {
                            string[] values = nav.Value.Split(',');
                            if (values.Length != table.m_Types.Count + 1)
                            {
                                throw new SystemException("Invalid data len");
                            }
                            DataRow row = table.NewRow();
                            row[page_ref] = int.Parse(values[0]);
                            for (int i = 0; i < table.m_Types.Count; i++)
                            {
                                if (table.m_Types[i].Parse(row, values[i + 1]) == false)
                                {
                                    throw new SystemException(string.Format("Type parsing error in {0}[{1}]", table.TableName, table.m_Types[i].m_DbColumn.Name));
                                }
                            }
                            table.Rows.Add(row);
                            row.AcceptChanges();
                        } while (nav.MoveToNext("r", ""));
                        if (nav.MoveToParent() == false)
                            throw new SystemException("Cannot move to parent");
                    }
                } while (nav.MoveToNext());
                if (nav.MoveToParent() == false)
                    throw new SystemException("Cannot move to parent");
            }
        }

        /// <summary>
        /// Reads the Changes section like LoadDbData: each row is the state letter, then __tc when
        /// the table has it, then one value per type. A backslash leaves that column unset and is
        /// refused for key columns. Example with __tc and two types: "u,7,&lt;key&gt;,\" has 4
        /// values.
        /// </summary>
        public static void LoadDbChanges(XPathNavigator nav, DbDataSet StoredChanges)
        {
            if (nav.MoveToFirstChild())
            {
                //Database->Changes->{X}
                do
                {
                    DbDataTable table = StoredChanges.FindTable(nav.Name);
                    if (table == null)
                        throw new SystemException("Cannot find table in changes");
                    int state_ref = table.Columns.IndexOf("__state");
                    int tc_ref = table.Columns.IndexOf("__tc");
                    // Number of leading non-type values: 2 with __tc, 1 without.
                    int offset = (tc_ref < 0 ? 0 : 1) + 1;
                    int cols = table.m_Types.Count + offset;
                    if (state_ref < 0)
                        throw new SystemException("Cannot find state");
                    if (nav.MoveToChild("r", ""))
                    {
                        //Database->Changes->{X}->r
                        do
                        {
                            string[] values = nav.Value.Split(',');
                            if (values.Length != cols)
                                throw new SystemException("Invalid column count in changes");
                            DataRow row = table.NewRow();
                            char state = values[0][0];
                            switch (state)
                            {
                                case 'i':
                                case 'u':
                                case 'd':
                                    break;
                                default:
                                    throw new SystemException("Invalid operation");
                            }
                            row[state_ref] = state;
                            if (tc_ref >= 0)
                                row[tc_ref] = int.Parse(values[1]);
                            for (int i = 0; i < table.m_Types.Count; i++)
                            {
                                if (values[i + offset] == "\\")
                                {
                                    if (table.m_Types[i].m_DbColumn.PrimaryKey)
                                        throw new SystemException("Empty primary key");
                                }
                                else
                                {
                                    if (table.m_Types[i].Parse(row, values[i + offset]) == false)
                                    {
                                        throw new SystemException(String.Format("Type parsing error in changes in {0}[{1}]", table.TableName, table.m_Types[i].m_DbColumn.Name));
                                    }
                                }
                            }
                            table.Rows.Add(row);
                            row.AcceptChanges();
                        } while (nav.MoveToNext("r", ""));
                        if (nav.MoveToParent() == false)
                            throw new SystemException("Cannot move to parent");
                    }
                } while (nav.MoveToNext());
                if (nav.MoveToParent() == false)
                    throw new SystemException("Cannot move to parent");
            }
        }
        
        /// <summary>
        /// Starts an empty offline database from the scheme read through DbExternal. Log number -1
        /// and an empty guid mark it as never synchronized, which SchemeLoaded checks. On error the
        /// progress is hidden and a message shown.
        /// </summary>
        public static bool CreateDb()
        {
            string message;
            try
            {
                DbExternal.ReadLocalScheme(false);
                m_ActScheme = DbScheme.CreateFromWrapper(false);
                m_StoredScheme = m_ActScheme.CreateStoredScheme();
                m_ActDb = m_StoredScheme.CreateDataSet(DbDataSetType.Act);
                m_StoredDb = m_StoredScheme.CreateDataSet(DbDataSetType.Stored);
                m_StoredChanges = m_StoredScheme.CreateDataSet(DbDataSetType.Changes);
                m_StoredLogNr = -1;
                m_StoredGuid = Guid.Empty;
                return true;
            }
            catch (Exception ex)
            {
                try
                {
                    message = string.Format(National.GetText("WRAPPER_CANNOT_CREATE_DB"), ex.Message);
                }
                catch
                {
                    message = National.GetText("WRAPPER_CANNOT_CREATE_DB");
                }
                WrapperMain.HideProgress();
                MessageBox.Show(message, National.GetText("COMMON_APP_NAME"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }

        /// <summary>
        /// Reads only the Scheme and Data sections of another file into Scheme and Db, with
        /// MoveToNext skipping the header elements. Any error returns false without a message.
        /// </summary>
        public static bool LoadDataSet(string FileName, ref DbScheme Scheme, ref DbDataSet Db)
        {
            Stream DbStream = null;
            XmlReader DbXmlReader = null;
            bool IsLoaded = true;

            try
            {
                XPathNavigator XNav;
                XPathDocument XDoc;

                OpenXmlDb(FileName, out DbStream, out DbXmlReader, out XDoc, out XNav);

                if (!XNav.MoveToChild("Database", ""))
                    throw new SystemException("Cannot find 'Database' keyword");

                // Scheme
                if (!XNav.MoveToNext("Scheme", ""))
                    throw new SystemException("Cannot find 'Scheme' keyword");
                LoadDbScheme(XNav, ref Scheme, ref Db);

                // Data
                if (!XNav.MoveToNext("Data", ""))
                    throw new SystemException("Cannot find 'Data' keyword");
                LoadDbData(XNav, Scheme, Db);
            }
            catch
            {
                IsLoaded = false;
            }
            finally
            {
                if (DbXmlReader != null)
                    DbXmlReader.Close();
                if (DbStream != null)
                    DbStream.Close();
            }

            return IsLoaded;
        }

        /// <summary>
        /// Discards in-memory changes by reloading the file; DbReady(true) refreshes the view
        /// without completing a login.
        /// </summary>
        private static bool RestoreDb()
        {
            if (LoadDb("WRAPPER_RESTORING_DB",true))
            {
                DbReady(true);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns false when the last reply had no error; otherwise it cleans up and returns true.
        /// A collision in the put phase asks the user how to continue. Other errors are logged to
        /// the save dialog when saving, and reported as fatal otherwise. Every path except Backup
        /// reloads the file through RestoreDb.
        /// </summary>
        private static bool HandleError(bool collision)
        {
            if (DbExternal.m_Error != null)
            {
                WrapperMain.HideProgress();
                if (collision)
                {
                    DbChooseSyncType sync = new DbChooseSyncType();
                    sync.m_Changes = DbChooseSyncTypeChanges.DiscardChanges;
                    sync.m_IsRestore = m_SaveEnabled;
                    sync.m_Error = DbExternal.m_Error;
                    sync.m_Text = "WRAPPER_CHOOSE_SYNC_COLLISION";
                    DbSyncType sync_type = DbSyncType.Canceled;
                    if (sync.ShowDialog(WrapperMain.MainForm) == DialogResult.Cancel)
                    {
                        sync_type = DbSyncType.Canceled;
                    }
                    else
                    {
                        sync_type = sync.m_SyncType;
                    }
                    switch (sync_type)
                    {
                        // m_State is set first, so RestoreDb's CreateActDb builds an ActConnected
                        // set on the current scheme.
                        case DbSyncType.Restore:
                            m_State = DbState.Connected;
                            RestoreDb();
                            RestoreStart(m_SyncSaving);
                            break;
                        case DbSyncType.Backup:
                            BackupStart(m_SyncSaving);
                            break;
                        // Discards local changes: reload, clear the change log and the committed
                        // notifications, save, then pull changes again.
                        case DbSyncType.Changes:
                            m_State = DbState.Connected;
                            RestoreDb();
                            m_StoredChanges.Clear();
                            m_StoredChanges.AcceptChanges();
                            SyncClearNotify(false);
                            SaveDb(true);
                            ChangesStart(m_SyncSaving);
                            break;
                        // In save mode the save dialog closes with OK while m_OfflineSaveOk stays
                        // false, so Save reports failure.
                        case DbSyncType.Canceled:
                            if (m_SyncSaving == true)
                            {
                                m_State = DbState.Connected;
                                RestoreDb();
                                if (WrapperMain.m_DbSaveForm.Visible)
                                {
                                    WrapperMain.m_DbSaveForm.DialogResult = DialogResult.OK;
                                }
                            }
                            else
                            {
                                m_State = DbState.NotConnected;
                                RestoreDb();
                                WrapperMain.CancelCommunication();
                            }
                            break;
                    }
                }
                else
                {
                    if (m_SyncSaving == true)
                    {
                        m_State = DbState.Connected;
                        RestoreDb();
                        string msg = National.GetText("WRAPPER_FATAL_ERROR") + DbExternal.m_Error;
                        WrapperMain.m_DbSaveForm.listBox1.Items.Add(msg);
                    }
                    else
                    {
                        string msg = DbExternal.m_Error;
                        m_State = DbState.NotConnected;
                        RestoreDb();
                        WrapperMain.FatalDbError(msg);
                    }
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Replaces the stored copy with a full server image; BackupEvent handles the replies.
        /// </summary>
        private static void BackupStart(bool saving)
        {
            m_State = DbState.BackupBegin;
            m_SyncSaving = saving;
            DbExternal.SyncBegin(DbConst.BackupBegin,EDbSyncType.Backup,!saving,null,-1);
            WrapperMain.ShowProgress("WRAPPER_SYNC_BACKUP", "COMMON_CANCEL", 0);
        }

        /// <summary>
        /// Backup states. Begin records the transaction and page count and starts new empty stored
        /// sets with the server's log and guid. Ind adds each page's records, tagged with the page
        /// number, and acknowledges it. End applies buffered notifications, rebuilds the active
        /// set, saves and reports ready.
        /// </summary>
        private static void BackupEvent()
        {
            switch (m_State)
            {
                case DbState.BackupBegin:
                    if ((DbExternal.m_Event == EDbEvent.Command) && (DbExternal.m_UserRef == DbConst.BackupBegin))
                    {
                        if (HandleError(false))
                            break;
                        m_SyncPages = DbExternal.m_NumPages;
                        m_SyncTran = DbExternal.m_Tran;
                        m_StoredScheme = m_ActScheme.CreateStoredScheme();
                        m_StoredDb = m_StoredScheme.CreateDataSet(DbDataSetType.Stored);
                        m_StoredChanges = m_StoredScheme.CreateDataSet(DbDataSetType.Changes);
                        m_StoredLogNr = DbExternal.m_LastLogNr;
                        m_StoredGuid = DbExternal.m_Guid;
                        m_StoredTransaction = -1;
                        WrapperMain.InitProgress(m_SyncPages);
                        // With no pages, the transaction ends immediately.
                        if (m_SyncPages > 0)
                        {
                            m_State = DbState.BackupInd;
                        }
                        else
                        {
                            m_State = DbState.BackupEnd;
                            DbExternal.SyncEnd(DbConst.BackupEnd, m_SyncTran);
                        }
                    }
                    break;
                case DbState.BackupInd:
                    if ((m_State == DbState.BackupInd) && (DbExternal.m_Event == EDbEvent.SyncIndRecords) && (m_SyncTran == DbExternal.m_Tran))
                    {
                        WrapperMain.AddProgress(1);
                        // Each indication is acknowledged before its records are processed.
                        DbExternal.SyncDataResp(m_SyncTran);
                        DbDataTable table = m_ActScheme.GetTableById(DbExternal.m_Ref, m_StoredDb);
                        if ((table != null) && (DbExternal.m_Bytes != null))
                        {
                            int page_ref = table.Columns.IndexOf("__page");
                            DataRow row;
                            foreach (byte[] mem in DbExternal.m_Bytes)
                            {
                                row = table.NewRow();
                                Deserialize(row, mem, null);
                                row[page_ref] = DbExternal.m_LastPage;
                                table.Rows.Add(row);
                            }
                        }
                        m_SyncPages--;
                        if (m_SyncPages <= 0)
                        {
                            m_State = DbState.BackupEnd;
                            DbExternal.SyncEnd(DbConst.BackupEnd, m_SyncTran);
                        }
                    }
                    break;
                case DbState.BackupEnd:
                    if ((DbExternal.m_Event == EDbEvent.Command) && (DbExternal.m_Tran == m_SyncTran) && (DbExternal.m_UserRef == DbConst.BackupEnd))
                    {
                        if (HandleError(false))
                            break;
                        m_State = DbState.Connected;
                        SyncApplyNotify(false);
                        SyncClearNotify(false);
                        // Rows were added without being accepted, so this makes them the baseline.
                        m_StoredDb.AcceptChanges();
                        CreateActDb(false, ref m_ActDb, ref m_ActScheme, m_StoredDb, m_StoredScheme);
                        WrapperMain.HideProgress();
                        SaveDb(true);
                        DbReady(false);
                        if (m_SyncSaving == true)
                        {
                            if (WrapperMain.m_DbSaveForm.Visible)
                            {
                                WrapperMain.m_DbSaveForm.DialogResult = DialogResult.OK;
                            }
                            m_OfflineSaveOk = true;
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Pushes the whole stored copy, with the change log merged in, to the server. The progress
        /// maximum estimates bytes: per row RecordSize + m_PkSize, plus 4 when m_TcIndex is set.
        /// For example, 10 rows with RecordSize 40, m_PkSize 4 and m_TcIndex set give 400 + 40 + 40
        /// = 480.
        /// </summary>
        private static void RestoreStart(bool saving)
        {
            int total = 0;
            foreach (DbDataTable table in m_StoredDb.Tables)
            {
                if (table.m_DbTable.ReadOnly == false)
                {
                    total += (table.Rows.Count * table.m_DbTable.RecordSize);
                    total += (table.Rows.Count * table.m_PkSize);
                    if (table.m_TcIndex >= 0)
                    {
                        total += (table.Rows.Count * 4);
                    }
                }
            }
            m_SyncSaving = saving;
            // Changes are merged into m_StoredDb, the log is emptied and any pending transaction
            // id is dropped.
            ApplyChanges(m_StoredDb, m_StoredChanges);
            m_StoredChanges.Clear();
            m_StoredChanges.AcceptChanges();
            m_StoredTransaction = -1;
            // Every __page is set to -1 so that RestoreEnd can verify that the server assigned a
            // page to each row.
            foreach (DbDataTable table in m_StoredDb.Tables)
            {
                if (table.m_DbTable.ReadOnly == false)
                {
                    int page_ref = table.Columns.IndexOf("__page");
                    if (page_ref >= 0)
                    {
                        table.Columns[page_ref].ReadOnly = false;
                        foreach (DataRow row in table.Rows)
                        {
                            row[page_ref] = -1;
                        }
                        table.Columns[page_ref].ReadOnly = true;
                    }
                }
            }

            m_State = DbState.RestoreBegin;
            DbExternal.SyncBegin(DbConst.RestoreBegin,EDbSyncType.RestoreAndHoldOn,!saving,null,-1);
            WrapperMain.ShowProgress("WRAPPER_SYNC_RESTORE", "COMMON_CANCEL", total);
        }

        /// <summary>
        /// Sends the next chunk of stored rows from the cursor (m_SyncActTab, m_SyncActRow),
        /// skipping read-only and empty tables. A chunk holds rows of one table and stops once the
        /// sum of RecordSize reaches 5000; with RecordSize 1200 it holds 5 rows (6000 bytes). When
        /// all rows have been sent, the restore is committed.
        /// </summary>
        private static void RestoreSendNextMsg()
        {
            if (m_SyncActTab < m_StoredDb.Tables.Count)
            {
                while (true)
                {
                    bool first = false;
                    int add = 0;
                    DbDataTable table = (DbDataTable)m_StoredDb.Tables[m_SyncActTab];
                    if (table.m_DbTable.ReadOnly == true)
                    {
                        m_SyncActTab++;
                        if (m_SyncActTab >= m_StoredDb.Tables.Count)
                            break;
                        continue;
                    }
                    if (m_SyncActRow < table.Rows.Count)
                    {
                        DbExternal.SyncDataReqInit(m_SyncTran, table.m_DbTable.Id);
                        first = true;
                    }
                    while ((m_SyncActRow < table.Rows.Count) && (add < 5000))
                    {
                        byte[] mem = Serialize(table.Rows[m_SyncActRow], null);
                        DbExternal.SyncDataReqAddRec(mem);
                        m_SyncActRow++;
                        add += table.m_DbTable.RecordSize;
                    }
                    if (m_SyncActRow >= table.Rows.Count)
                    {
                        m_SyncActRow = 0;
                        m_SyncActTab++;
                    }
                    if (first == true)
                    {
                        WrapperMain.AddProgress(add);
                        DbExternal.SyncDataReqSend(DbConst.RestoreReq);
                        return;
                    }
                    if (m_SyncActTab >= m_StoredDb.Tables.Count)
                        break;
                }
            }
            m_State = DbState.RestoreCommit;
            DbExternal.SyncCommit(DbConst.RestoreCommit, m_SyncTran,false);
        }

        /// <summary>
        /// Restore states. Begin stores the transaction and sends the first chunk, and each Req
        /// reply sends the next. Commit reads the page count, log and guid, and Ind assigns server
        /// pages to rows by key. End checks that every row got a page, then rebuilds, saves and
        /// reports ready.
        /// </summary>
        private static void RestoreEvent()
        {
            switch (m_State)
            {
                case DbState.RestoreBegin:
                    if ((DbExternal.m_Event == EDbEvent.Command) && (DbExternal.m_UserRef == DbConst.RestoreBegin))
                    {
                        if (HandleError(false))
                            break;
                        m_SyncTran = DbExternal.m_Tran;  
                        m_State = DbState.RestoreReq;
                        m_SyncActTab = 0;
                        m_SyncActRow = 0;
                        RestoreSendNextMsg();
                    }
                    break;
                case DbState.RestoreReq:
                    if ((DbExternal.m_Event == EDbEvent.Command) && (DbExternal.m_UserRef == DbConst.RestoreReq) && (m_SyncTran == DbExternal.m_Tran))
                    {
                        if (HandleError(false))
                            break;
                        RestoreSendNextMsg();
                    }
                    break;
                case DbState.RestoreCommit:
                    if ((DbExternal.m_Event == EDbEvent.Command) && (DbExternal.m_UserRef == DbConst.RestoreCommit) && (m_SyncTran == DbExternal.m_Tran))
                    {
                        if (HandleError(false))
                            break;
                        m_SyncPages = DbExternal.m_NumPages;
                        m_StoredLogNr = DbExternal.m_LastLogNr;
                        m_StoredGuid = DbExternal.m_Guid;
                        if (m_SyncPages > 0)
                        {
                            m_State = DbState.RestoreInd;
                        }
                        else
                        {
                            m_State = DbState.RestoreEnd;
                            DbExternal.SyncEnd(DbConst.RestoreEnd, m_SyncTran);
                        }
                    }
                    break;
                case DbState.RestoreInd:
                    // SyncIndKeys carries one array per key; SyncIndRowKeys carries pairs of
                    // arrays, and an incomplete last pair ends the loop.
                    if ((DbExternal.m_Event == EDbEvent.SyncIndKeys) || (DbExternal.m_Event == EDbEvent.SyncIndRowKeys))
                    {
                        if (m_SyncTran == DbExternal.m_Tran)
                        {
                            DbExternal.SyncDataResp(m_SyncTran);
                            DbDataTable table = m_ActScheme.GetTableById(DbExternal.m_Ref, m_StoredDb);
                            if ((table != null) && (DbExternal.m_Bytes != null))
                            {
                                int key_size = table.m_PkSize;
                                if (table.m_TcIndex >= 0)
                                {
                                    key_size += 4;
                                }
                                int page_ref = table.Columns.IndexOf("__page");
                                if (page_ref >= 0)
                                {
                                    table.Columns[page_ref].ReadOnly = false;
                                    int i = 0;
                                    DataRow temp = table.NewRow();
                                    while (i < DbExternal.m_Bytes.Count)
                                    {
                                        // Progress advances by the key size (plus 4 when m_TcIndex
                                        // is set) per key, matching the estimate in RestoreStart.
                                        WrapperMain.AddProgress(key_size);
                                        if (DbExternal.m_Event == EDbEvent.SyncIndKeys)
                                        {
                                            // A key that cannot be decoded is skipped; i has
                                            // already moved past it.
                                            if (DbPrimaryKey.DeserializeKey(temp, DbExternal.m_Bytes[i++], null) == false)
                                                continue;
                                        }
                                        else
                                        {
                                            if (i + 1 >= DbExternal.m_Bytes.Count)
                                                break;
                                            if (DbPrimaryKey.DeserializeKey(temp, DbExternal.m_Bytes[i++], DbExternal.m_Bytes[i++]) == false)
                                                continue;
                                        }
                                        DataRow row = DbPrimaryKey.FindRow(temp, false);
                                        if (row != null)
                                            row[page_ref] = DbExternal.m_LastPage;
                                    }
                                    table.Columns[page_ref].ReadOnly = true;
                                }
                            }
                            m_SyncPages--;
                            if (m_SyncPages <= 0)
                            {
                                m_State = DbState.RestoreEnd;
                                DbExternal.SyncEnd(DbConst.RestoreEnd, m_SyncTran);
                            }
                        }
                    }
                    break;
                case DbState.RestoreEnd:
                    if ((DbExternal.m_Event == EDbEvent.Command) && (DbExternal.m_UserRef == DbConst.RestoreEnd) && (DbExternal.m_Tran == m_SyncTran))
                    {
                        if (HandleError(false))
                            break;
                        foreach (DbDataTable table in m_StoredDb.Tables)
                        {
                            if (table.m_DbTable.ReadOnly == false)
                            {
                                int page_ref = table.Columns.IndexOf("__page");
                                if (page_ref >= 0)
                                {
                                    foreach (DataRow row in table.Rows)
                                    {
                                        // A row still at -1 received no page; that is turned into
                                        // an error through HandleError.
                                        if ((int)row[page_ref] < 0)
                                        {
                                            DbExternal.m_Error = "Not all records pages info recieved";
                                            HandleError(false);
                                            return;
                                        }
                                    }
                                }
                            }
                        }
                        m_State = DbState.Connected;
                        SyncApplyNotify(false);
                        SyncClearNotify(false);
                        m_StoredDb.AcceptChanges();
                        CreateActDb(false, ref m_ActDb, ref m_ActScheme, m_StoredDb, m_StoredScheme);
                        WrapperMain.HideProgress();
                        SaveDb(true);
                        DbReady(false);
                        if (m_SyncSaving == true)
                        {
                            if (WrapperMain.m_DbSaveForm.Visible)
                            {
                                WrapperMain.m_DbSaveForm.DialogResult = DialogResult.OK;
                            }
                            m_OfflineSaveOk = true;
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Starts an incremental exchange: pull server changes since m_StoredLogNr, then push the
        /// change log. First, every stored row is indexed by its __page in m_SyncPageRecords. If a
        /// put transaction's outcome is unknown, its state is queried first.
        /// </summary>
        private static void ChangesStart(bool saving)
        {
            // PutEnd means this is the pull that follows a completed push.
            if (m_State == DbState.PutEnd)
                m_NextProgressString = "WRAPPER_SYNC_CHANGES_BACK";
            else
                m_NextProgressString = "WRAPPER_SYNC_CHANGES";
            if (saving == false)
                m_NulRows = null;
            m_SyncSaving = saving;
            m_SyncPageRecords = new Dictionary<int, SyncPageInfo>();
            foreach (DbDataTable table in m_StoredDb.Tables)
            {
                if (table.m_DbTable.ReadOnly == false)
                {
                    int page_ref = table.Columns.IndexOf("__page");
                    if (page_ref >= 0)
                    {
                        int last_page = -1;
                        SyncPageInfo last_page_info = null;
                        foreach (DataRow row in table.Rows)
                        {
                            int page = (int)row[page_ref];
                            // Consecutive rows on the same page reuse the last entry without a
                            // dictionary lookup.
                            if ((page == last_page) && (last_page_info != null))
                            {
                                last_page_info.m_Rows.Add(row);
                                continue;
                            }
                            last_page = page;
                            if (m_SyncPageRecords.TryGetValue(last_page, out last_page_info))
                            {
                                last_page_info.m_Rows.Add(row);
                                continue;
                            }
                            last_page_info = new SyncPageInfo();
                            last_page_info.m_Rows = new List<DataRow>();
                            last_page_info.m_Rows.Add(row);
                            last_page_info.m_Modified = false;
                            last_page_info.m_Page = last_page;
                            m_SyncPageRecords.Add(last_page, last_page_info);
                        }
                        table.Columns[page_ref].ReadOnly = true;
                    }
                }
            }

            if (m_StoredTransaction != -1)
            {
                WrapperMain.AddStatus("WRAPPER_FINISHING_LAST");
                m_State = DbState.GetTranState;
                DbExternal.SyncTranState(DbConst.GetTranState, m_StoredTransaction);
            }
            else
            {
                ChangesStartInt();
            }
        }

        /// <summary>
        /// Shows progress and opens the get transaction, sending the stored guid and log number.
        /// </summary>
        private static void ChangesStartInt()
        {
            m_ChangesRowsCount = 0;
            foreach (DbDataTable table in m_StoredChanges.Tables)
            {
                if (table.m_DbTable.ReadOnly == false)
                {
                    // Each writable change row counts twice in progress.
                    m_ChangesRowsCount += (table.Rows.Count * 2);
                }
            }

            WrapperMain.ShowProgress(m_NextProgressString, "COMMON_CANCEL", 0);
            m_State = DbState.GetBegin;
            DbExternal.SyncBegin(DbConst.GetBegin,EDbSyncType.GetChanges,!m_SyncSaving && !((m_ChangesRowsCount > 0)),m_StoredGuid.ToByteArray(),m_StoredLogNr);
        }

        private static void GetEvent()
        {
            switch (m_State)
            {
                // With CommonInt nonzero the pending put is treated as committed: stored rows are
                // accepted and the change log cleared. In both cases the transaction id is dropped
                // and the file saved before the pull starts.
                case DbState.GetTranState:
                    if ((DbExternal.m_Event == EDbEvent.Command) && (DbExternal.m_UserRef == DbConst.GetTranState) && (DbExternal.m_Tran == m_StoredTransaction))
                    {
                        if (HandleError(false))
                            break;
                        m_StoredTransaction = -1;
                        if (DbExternal.m_CommonInt != 0) {
                            m_StoredDb.AcceptChanges();
                            m_StoredChanges.Clear();
                            m_StoredChanges.AcceptChanges();
                        }
                        SaveDb(true);
                        ChangesStartInt();
                    }
                    break;
                case DbState.GetBegin:
                    if ((DbExternal.m_Event == EDbEvent.Command) && (DbExternal.m_UserRef == DbConst.GetBegin))
                    {
                        if (HandleError(false))
                            break;
                        m_SyncTran = DbExternal.m_Tran;
                        m_SyncPages = DbExternal.m_NumPages;
                        m_StoredLogNr = DbExternal.m_LastLogNr;
                        // The progress maximum is pages + change count + Nul items; for example, 3
                        // pages, 2 change rows (counted as 4) and no Nul items give 7.
                        WrapperMain.InitProgress(m_SyncPages + m_ChangesRowsCount + (m_NulRows == null ? 0 : m_NulRows.Count));

                        if (m_SyncPages > 0)
                        {
                            m_State = DbState.GetInd;
                        }
                        else
                        {
                            m_State = DbState.GetEnd;
                            DbExternal.SyncEnd(DbConst.GetEnd, m_SyncTran);
                        }
                    }
                    break;
                // Each page indication marks its page as resent and replaces stored rows by key. A
                // row that the server resends is removed from its old page's list, so at the end
                // only rows the server left out remain in the lists of resent pages.
                case DbState.GetInd:
                    if ((DbExternal.m_Event == EDbEvent.SyncIndRecords) && (m_SyncTran == DbExternal.m_Tran))
                    {
                        WrapperMain.AddProgress(1);
                        DbExternal.SyncDataResp(m_SyncTran);
                        SyncPageInfo page_info;
                        if (m_SyncPageRecords.TryGetValue(DbExternal.m_LastPage, out page_info))
                        {
                            page_info.m_Modified = true;
                        }
                        DbDataTable table = null;
                        DbDataTable tab_ch = null;
                        if (DbExternal.m_Ref >= 0)
                        {
                            table = m_StoredScheme.GetTableById(DbExternal.m_Ref, m_StoredDb);
                            tab_ch = m_StoredScheme.GetTableById(DbExternal.m_Ref, m_StoredChanges);
                        }
                        if ((tab_ch != null) && (table != null) && (DbExternal.m_Bytes != null))
                        {
                            int page_ref = table.Columns.IndexOf("__page");
                            if (page_ref >= 0)
                            {
                                DataRow row;
                                foreach (byte[] mem in DbExternal.m_Bytes)
                                {
                                    row = table.NewRow();
                                    Deserialize(row, mem, null);
                                    row[page_ref] = DbExternal.m_LastPage;
                                    DataRow src = DbPrimaryKey.FindRow(row, false);
                                    if (src != null)
                                    {
                                        // The replaced row leaves its old page's list, so it is
                                        // not deleted at the end of the phase.
                                        int old_page = (int)src[page_ref];
                                        if ((page_info == null) || (page_info.m_Page != old_page))
                                            m_SyncPageRecords.TryGetValue(old_page, out page_info);
                                        if (page_info != null)
                                            page_info.m_Rows.Remove(src);
                                        src.Delete();
                                        table.Rows.Add(row);
                                    }
                                    else
                                    {
                                        // A server row whose key was not stored before: if the
                                        // change log has an entry for that key, it is normally
                                        // turned into an update below.
                                        table.Rows.Add(row);
                                        DataRow ch_row = DbPrimaryKey.FindRow(tab_ch, row, false);
                                        if (ch_row != null)
                                        {
                                            bool more_up = true;
                                            // For tables with an auto key, a last key column at or
                                            // above the column's AutoFillBase keeps the change
                                            // row's state.
                                            if (table.m_PkAuto == true)
                                            {
                                                int pk_ind = table.m_PkOffset + table.m_PkCount - 1;
                                                if ((Decimal)ch_row[pk_ind] >= (Decimal)table.m_DbTable.Columns[pk_ind].AutoFillBase)
                                                {
                                                    more_up = false;
                                                }
                                            }
                                            else if (table.m_PkAutoRefTable != null)
                                            {
                                                DbDataTable element_table = tab_ch.m_PkAutoRefTable;
                                                DataRow element_row = element_table.NewRow();
                                                // Copy pk
                                                for (int i = 0; i < element_table.m_PkCount; i++)
                                                    element_row[i + element_table.m_PkStartIndex] = ch_row[i + table.m_PkStartIndex];
                                                // Copy common tc
                                                if ((element_table.m_TcIndex > 0) && (tab_ch.m_TcIndex > 0))
                                                    element_row[element_table.m_TcIndex] = ch_row[tab_ch.m_TcIndex];
                                                // Copy original tc
                                                if ((element_table.m_TcOrigIndex > 0) && (tab_ch.m_TcOrigIndex > 0))
                                                    element_row[element_table.m_TcOrigIndex] = ch_row[tab_ch.m_TcOrigIndex];
                                                element_row = DbPrimaryKey.FindRow(element_row, false);
                                                if (element_row != null)
                                                {
                                                    int pk_ind = element_table.m_PkOffset + element_table.m_PkCount - 1;
                                                    if ((Decimal)element_row[pk_ind] >= (Decimal)element_table.m_DbTable.Columns[pk_ind].AutoFillBase)
                                                    {
                                                        int state_ref = element_table.Columns.IndexOf("__state");
                                                        if ((state_ref >= 0) && ((char)element_row[state_ref] == 'i'))
                                                        {
                                                            more_up = false;
                                                        }
                                                    }
                                                }
                                            }
                                            if (more_up == true)
                                            {
                                                int state_ref = tab_ch.Columns.IndexOf("__state");
                                                if (state_ref >= 0)
                                                {
                                                    tab_ch.Columns[state_ref].ReadOnly = false;
                                                    ch_row[state_ref] = 'u';
                                                    tab_ch.Columns[state_ref].ReadOnly = true;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        m_SyncPages--;
                        // Once all pages have arrived, every row still listed under a resent page
                        // was not resent and is deleted, together with its change row.
                        if (m_SyncPages <= 0)
                        {
                            foreach (KeyValuePair<int, SyncPageInfo> info in m_SyncPageRecords)
                            {
                                if (info.Value.m_Modified == true)
                                {
                                    foreach (DataRow row in info.Value.m_Rows)
                                    {
                                        tab_ch = m_StoredChanges.FindTable(row.Table.TableName);
                                        if (tab_ch != null)
                                        {
                                            DataRow tab_ch_row = DbPrimaryKey.FindRow(tab_ch, row, false);
                                            if (tab_ch_row != null)
                                            {
                                                tab_ch_row.Delete();
                                            }
                                        }
                                        row.Delete();
                                    }
                                }
                            }
                            m_SyncPageRecords = null;
                            m_State = DbState.GetEnd;
                            DbExternal.SyncEnd(DbConst.GetEnd, m_SyncTran);
                        }
                    }
                    break;
                case DbState.GetEnd:
                    if ((DbExternal.m_Event == EDbEvent.Command) && (DbExternal.m_Tran == m_SyncTran) && (DbExternal.m_UserRef == DbConst.GetEnd))
                    {
                        if (HandleError(false))
                            break;
                        // With nothing to push, the exchange ends. Notifications are applied, both
                        // sets accepted, and the active set rebuilt (keeping Nul tables when
                        // saving) with the change log reapplied, then saved and reported ready.
                        if ((m_ChangesRowsCount == 0) && (m_NulRows == null))
                        {
                            m_State = DbState.Connected;
                            SyncApplyNotify(false);
                            SyncClearNotify(false);
                            m_StoredDb.AcceptChanges();
                            m_StoredChanges.AcceptChanges();
                            CreateActDb(m_SyncSaving, ref m_ActDb, ref m_ActScheme, m_StoredDb, m_StoredScheme);
                            // A failed replay is reported through HandleError with the same text
                            // as a missing page.
                            if (ApplyChanges(m_ActDb, m_StoredChanges) == false)
                            {
                                DbExternal.m_Error = "Not all records pages info recieved";
                                HandleError(false);
                            }
                            else
                            {
                                WrapperMain.HideProgress();
                                SaveDb(true);
                                DbReady(false);
                                if (m_SyncSaving == true)
                                {
                                    if (WrapperMain.m_DbSaveForm.Visible)
                                    {
                                        WrapperMain.m_DbSaveForm.DialogResult = DialogResult.OK;
                                    }
                                    m_OfflineSaveOk = true;
                                }
                            }
                        }
                        else
                        {
                            // Otherwise the push phase starts.
                            m_StoredChanges.AcceptChanges();
                            PutStart();
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Aborts a running exchange by reloading the file. States with an open transfer first send
        /// SyncEnd with the GetEnd ref for m_SyncTran; other states are left alone.
        /// </summary>
        public static void CancelChanges()
        {
            switch (m_State)
            {
                case DbState.GetBegin:
                case DbState.GetEnd:
                case DbState.PutBegin:
                case DbState.PutEnd:
                    m_State = DbState.Connected;
                    RestoreDb();
                    break;

                case DbState.GetInd:
                case DbState.PutReq:
                case DbState.PutNul:
                case DbState.PutCommit:
                    DbExternal.SyncEnd(DbConst.GetEnd, m_SyncTran);
                    m_State = DbState.Connected;
                    RestoreDb();
                    break;
            }
        }

        private static void PutStart()
        {
            m_State = DbState.PutBegin;
            DbExternal.SyncBegin(DbConst.PutBegin,EDbSyncType.PutChanges,false,m_StoredGuid.ToByteArray(),m_StoredLogNr);
        }

        /// <summary>
        /// Sends the next chunk of change rows, like RestoreSendNextMsg. 'i' sends the full record,
        /// and 'd' sends the key and the old value from m_TcOrigIndex, or -1. 'u' sends the key,
        /// that value and the columns in the row's DbMap. After the last chunk, Nul items follow
        /// when saving, then the transaction is locked.
        /// </summary>
        private static void PutSendNextMsg()
        {
            if (m_SyncActTab < m_StoredChanges.Tables.Count)
            {
                while (true)
                {
                    int add = 0;
                    DbDataTable table = (DbDataTable)m_StoredChanges.Tables[m_SyncActTab];
                    bool first = false;
                    if (table.m_DbTable.ReadOnly == true)
                    {
                        m_SyncActTab++;
                        if (m_SyncActTab >= m_StoredDb.Tables.Count)
                            break;
                        continue;
                    }
                    if (m_SyncActRow < table.Rows.Count)
                    {
                        DbExternal.SyncDataReqInit(m_SyncTran, table.m_DbTable.Id);
                        first = true;
                    }
                    while ((m_SyncActRow < table.Rows.Count) && (add < 5000))
                    {
                        DataRow row = table.Rows[m_SyncActRow];
                        switch ((char)row["__state"])
                        {
                            case 'i':
                                add += table.m_DbTable.RecordSize;
                                byte[] mem = Serialize(row, null);
                                DbExternal.SyncDataReqAddInsert(mem);
                                break;
                            case 'd':
                                int old = -1;
                                byte[] pk = DbPrimaryKey.SerializeKey(row);
                                add += table.m_PkSize;
                                if (table.m_TcOrigIndex != -1)
                                {
                                    add += 4;
                                    old = (int)(Decimal)row[table.m_TcOrigIndex];
                                }
                                DbExternal.SyncDataReqAddDelete(pk, old);
                                break;
                            case 'u':
                                int old2 = -1;
                                byte[] pk2 = DbPrimaryKey.SerializeKey(row);
                                add += table.m_PkSize;
                                if (table.m_TcOrigIndex != -1)
                                {
                                    add += 4;
                                    old2 = (int)(Decimal)row[table.m_TcOrigIndex];
                                }
                                // An update whose map has no ids is not sent. The size estimate,
                                // for example with m_PkSize 4, m_TcOrigIndex set, 6 serialized
                                // bytes and 2 orders, is 4 + 4 + 6 + 8 = 22.
                                DbMap map = new DbMap(row, false);
                                if (map.m_Ids.Length > 0)
                                {
                                    byte[] mem2 = Serialize(row, map.m_Ids);
                                    add += mem2.Length;
                                    add += (map.m_Orders.Length * 4);
                                    DbExternal.SyncDataReqAddUpdate(old2, pk2, map.m_Orders, mem2);
                                }
                                break;
                        }
                        m_SyncActRow++;
                    }
                    if (m_SyncActRow >= table.Rows.Count)
                    {
                        m_SyncActRow = 0;
                        m_SyncActTab++;
                    }
                    if (first == true)
                    {
                        WrapperMain.AddProgress(add);
                        DbExternal.SyncDataReqSend(DbConst.PutReq);
                        return;
                    }
                    if (m_SyncActTab >= m_StoredDb.Tables.Count)
                        break;
                }
            }
            // Nul items are sent only in a put started from Save.
            if ((m_SyncSaving == true) && (m_NulRows != null))
            {
                m_State = DbState.PutNul;
                m_SyncActRow = 0;
                PutSendNextNulMsg();
            }
            else
            {
                m_State = DbState.PutLockTran;
                DbExternal.SyncLock(DbConst.PutLockTran, m_SyncTran);
            }
        }

        /// <summary>
        /// Sends one Nul item per reply, matched by m_ActRef; after the last one the transaction is
        /// locked.
        /// </summary>
        private static void PutSendNextNulMsg()
        {
            if (m_SyncActRow < m_NulRows.Count)
            {
                m_ActRef = m_NulRows[m_SyncActRow].SendReq(m_SyncTran);
                m_SyncActRow++;
                WrapperMain.AddProgress(1);
            }
            else
            {
                m_NulRows = null;
                m_State = DbState.PutLockTran;
                DbExternal.SyncLock(DbConst.PutLockTran, m_SyncTran);
            }
        }

        /// <summary>
        /// Put states. Begin sends the first chunk; an error in Req or Nul is a collision that goes
        /// to the user's choice and ends the transaction. LockTran stores the transaction id in the
        /// file before the commit. Commit clears it, accepts the stored copy, empties the change
        /// log and saves, and End starts the pull again.
        /// </summary>
        private static void PutEvent()
        {
            switch (m_State)
            {
                case DbState.PutBegin:
                    if ((DbExternal.m_Event == EDbEvent.Command) && (DbExternal.m_UserRef == DbConst.PutBegin))
                    {
                        if (HandleError(false))
                            break;
                        m_SyncTran = DbExternal.m_Tran;
                        m_State = DbState.PutReq;
                        m_SyncActTab = 0;
                        m_SyncActRow = 0;
                        PutSendNextMsg();
                    }
                    break;
                case DbState.PutReq:
                    if ((DbExternal.m_Event == EDbEvent.Command) && (DbExternal.m_UserRef == DbConst.PutReq) && (m_SyncTran == DbExternal.m_Tran))
                    {
                        if (HandleError(true))
                        {
                            DbExternal.SyncEnd(DbConst.PutEnd, m_SyncTran);
                            break;
                        }
                        PutSendNextMsg();
                    }
                    break;
                case DbState.PutNul:
                    if ((DbExternal.m_Event == EDbEvent.Command) && (DbExternal.m_Ref == m_ActRef) && (DbExternal.m_UserRef == DbConst.Save) && (DbExternal.m_Tran == m_SyncTran))
                    {
                        if (HandleError(true))
                        {
                            DbExternal.SyncEnd(DbConst.PutEnd, m_SyncTran);
                            break;
                        }
                        PutSendNextNulMsg();
                    }
                    break;
                case DbState.PutLockTran:
                    if ((DbExternal.m_Event == EDbEvent.Command) && (DbExternal.m_UserRef == DbConst.PutLockTran) && (m_SyncTran == DbExternal.m_Tran))
                    {
                        // Persisted before committing so that, if the outcome is lost, the next
                        // ChangesStart can query it with GetTranState.
                        m_StoredTransaction = m_SyncTran;
                        if (SaveTranToDb() == false)
                        {
                            DbExternal.m_Error = "Cannot save db transaction";
                            HandleError(false);
                            DbExternal.SyncEnd(DbConst.PutEnd, m_SyncTran);
                            break;
                        }
                        m_State = DbState.PutCommit;
                        DbExternal.SyncCommit(DbConst.PutCommit, m_SyncTran, true);
                    }
                    break;
                case DbState.PutCommit:
                    if ((DbExternal.m_Event == EDbEvent.Command) && (DbExternal.m_UserRef == DbConst.PutCommit) && (m_SyncTran == DbExternal.m_Tran))
                    {
                        // The id is cleared whether or not the commit succeeded; on error the
                        // cleared value is written back with SaveTranToDb.
                        m_StoredTransaction = -1;
                        if (HandleError(true))
                        {
                            SaveTranToDb();
                            DbExternal.SyncEnd(DbConst.PutEnd, m_SyncTran);
                            break;
                        }
                        m_State = DbState.PutEnd;
                        DbExternal.SyncEnd(DbConst.PutEnd, m_SyncTran);
                        m_StoredDb.AcceptChanges();
                        m_StoredChanges.Clear();
                        m_StoredChanges.AcceptChanges();
                        SaveDb(true);
                    }
                    break;
                case DbState.PutEnd:
                    if ((DbExternal.m_Event == EDbEvent.Command) && (DbExternal.m_UserRef == DbConst.PutEnd) && (DbExternal.m_Tran == m_SyncTran))
                    {
                        if (HandleError(true))
                            break;
                        // The change log is empty by now and m_NulRows is null, so this pull ends
                        // in GetEnd without another push.
                        ChangesStart(m_SyncSaving);
                    }
                    break;
            }
        }

        /// <summary>
        /// Builds m_NulRows from every row of writable Nul-storage tables, keeping only rows for
        /// which DbSaveItem.Create returns an item; null when there are none.
        /// </summary>
        private static void PutPrepareLinks()
        {
            m_NulRows = new List<DbSaveItem>();
            foreach (DbDataTable tab in m_ActDb.Tables)
            {
                if (tab.m_DbTable.ReadOnly == false)
                {
                    if (tab.m_DbTable.Storage == EDbStorageType.Nul)  // only memory tables
                    {
                        foreach (DataRow row in tab.Rows)
                        {
                            DbSaveItem item = DbSaveItem.Create(row);
                            if (item != null)
                                m_NulRows.Add(item);
                        }
                    }
                }
            }
            if (m_NulRows.Count == 0) m_NulRows = null;
        }

        /// <summary>
        /// Buffers one notification record until the matching SyncCommit; ignored while
        /// NotConnected.
        /// </summary>
        private static void SyncNotifyInd()
        {
            if (m_State == DbState.NotConnected)
                return;
            if (m_NotifyAct == null)
            {
                m_NotifyAct = new DbSyncNotify();
                m_NotifyAct.m_Records = new List<DbSyncNotifyRecord>();
            }
            DbSyncNotifyRecord rec = new DbSyncNotifyRecord();
            rec.m_Event = DbExternal.m_Event;
            rec.m_PageNr = DbExternal.m_LastPage;
            rec.m_Table = DbExternal.m_Ref;
            rec.m_Bytes = DbExternal.m_Bytes;
            // Records with CommonInt nonzero are later decoded as pairs of arrays.
            rec.m_HasTc = DbExternal.m_CommonInt != 0;
            m_NotifyAct.m_Records.Add(rec);
        }

        /// <summary>
        /// Files the buffered records under the commit's log number; a log number already present
        /// keeps its first batch. When Connected, the batches are applied at once to both the
        /// stored and the active set.
        /// </summary>
        private static void SyncCommitInd()
        {
            if (m_NotifyAct == null)
                return;
            if (m_NotifyList == null)
                m_NotifyList = new Dictionary<int, DbSyncNotify>();
            if (!m_NotifyList.ContainsKey(DbExternal.m_LastLogNr))
            {
                m_NotifyAct.m_LogNr = DbExternal.m_LastLogNr;
                m_NotifyList.Add(m_NotifyAct.m_LogNr, m_NotifyAct);
            }
            m_NotifyAct = null;
            if (m_State == DbState.Connected)
                SyncApplyNotify(true);
        }

        /// <summary>
        /// clear_all false keeps records that are still waiting for their commit.
        /// </summary>
        private static void SyncClearNotify(bool clear_all)
        {
            m_NotifyList = null;
            if (clear_all == true)
                m_NotifyAct = null;
        }

        /// <summary>
        /// Applies batches in strict log order from m_StoredLogNr + 1 and stops at the first gap.
        /// Example: log 41 with batches 42, 43 and 45 applies 42 and 43 and leaves the log at 43,
        /// while 45 waits. Applied batches stay in the list until SyncClearNotify.
        /// </summary>
        private static void SyncApplyNotify(bool apply_act)
        {
            if (m_NotifyList == null)
                return;
            DbSyncNotify notify;
            while (m_NotifyList.TryGetValue(m_StoredLogNr + 1, out notify))
            {
                foreach (DbSyncNotifyRecord rec in notify.m_Records)
                {
                    if (rec.m_Event == EDbEvent.SyncNotifyDelete)
                    {
                        SyncNotifyDeleteStored(rec);
                    }
                    else
                    {
                        SyncNotifyModifyStored(rec);
                    }
                    if (apply_act != false)
                    {
                        if (rec.m_Event == EDbEvent.SyncNotifyDelete)
                        {
                            SyncNotifyDeleteAct(rec);
                        }
                        else
                        {
                            SyncNotifyModifyAct(rec);
                        }
                    }
                }
                m_StoredLogNr++;
            }
        }

        /// <summary>
        /// Removes the key from the stored copy and, when tab_ch is given, its change row, in both
        /// cases without leaving a Deleted row.
        /// </summary>
        private static void SyncNotifyDeleteStoredOne(DbDataTable tab_ch, DataRow row)
        {
            DataRow src = DbPrimaryKey.FindRow(row, true);
            if (src != null)
            {
                src.Delete();
                src.AcceptChanges();
            }
            if (tab_ch == null)
                return;
            src = DbPrimaryKey.FindRow(tab_ch, row, true);
            if (src != null)
            {
                src.Delete();
                src.AcceptChanges();
            }
        }

        /// <summary>
        /// A record must carry the paired arrays exactly when the table has m_TcIndex; otherwise it
        /// is ignored. A paired record with an odd count is ignored as a whole.
        /// </summary>
        private static void SyncNotifyDeleteStored(DbSyncNotifyRecord rec)
        {
            if (rec.m_Bytes == null)
                return;
            DbDataTable table = m_StoredScheme.GetTableById(rec.m_Table, m_StoredDb);
            if (table == null)
                return;
            DbDataTable tab_ch = null;
            if (m_StoredChanges != null)
                tab_ch = m_StoredScheme.GetTableById(rec.m_Table, m_StoredChanges);
            if (table.m_TcIndex == -1)
            {
                if (rec.m_HasTc != false)
                    return;
            }
            else
            {
                if (rec.m_HasTc != true)
                    return;
            }
            DataRow row = table.NewRow();
            if (rec.m_HasTc == true)
            {
                if ((rec.m_Bytes.Count & 1) != 0)
                    return;
                for (int i = 0; i < rec.m_Bytes.Count; i += 2)
                {
                    DbPrimaryKey.DeserializeKey(row, rec.m_Bytes[i], rec.m_Bytes[i + 1]);
                    SyncNotifyDeleteStoredOne(tab_ch, row);
                }
            }
            else
            {
                foreach (byte[] mem in rec.m_Bytes)
                {
                    DbPrimaryKey.DeserializeKey(row, mem,null);
                    SyncNotifyDeleteStoredOne(tab_ch, row);
                }
            }
        }

        /// <summary>
        /// Inserts or overwrites stored rows, stamping new rows with the record's page number;
        /// values are copied into an existing row and accepted.
        /// </summary>
        private static void SyncNotifyModifyStored(DbSyncNotifyRecord rec)
        {
            if (rec.m_Bytes == null)
                return;
            DbDataTable table = m_StoredScheme.GetTableById(rec.m_Table, m_StoredDb);
            if (table == null)
                return;
            int cols = table.Columns.Count;
            int pp = table.Columns.IndexOf("__page");
            table.Columns[pp].ReadOnly = false;
            DataRow row = table.NewRow();
            row[pp] = rec.m_PageNr;
            DataRow src;
            foreach (byte[] mem in rec.m_Bytes)
            {
                Deserialize(row, mem, null);
                src = DbPrimaryKey.FindRow(row, true);
                if (src == null)
                {
                    table.Rows.Add(row);
                    row.AcceptChanges();
                    row = table.NewRow();
                    row[pp] = rec.m_PageNr;
                    continue;
                }
                src.BeginEdit();
                for (int i = 0; i < cols; i++)
                {
                    DbDataColumn col = (DbDataColumn)table.Columns[i];
                    if ((col.ReadOnly == false) && (!src[i].Equals(row[i])))
                    {
                        src[i] = row[i];
                    }
                }
                src.EndEdit();
                src.AcceptChanges();
            }
            table.Columns[pp].ReadOnly = true;
        }

        /// <summary>
        /// Does for one row of the active set what NotifyDelete does per key.
        /// </summary>
        private static void SyncNotifyDeleteActOne(DataRow row)
        {
            DataRow src = DbPrimaryKey.FindRow(row, true);
            if (src == null)
                return;
            switch (src.RowState)
            {
                case DataRowState.Unchanged:
                case DataRowState.Modified:
                    src.Delete();
                    src.AcceptChanges();
                    break;
                case DataRowState.Deleted:
                    src.AcceptChanges();
                    break;
            }
        }

        /// <summary>
        /// Applies the same checks as SyncNotifyDeleteStored to the active set.
        /// </summary>
        private static void SyncNotifyDeleteAct(DbSyncNotifyRecord rec)
        {
            if (rec.m_Bytes == null)
                return;
            DbDataTable table = m_ActScheme.GetTableById(rec.m_Table, m_ActDb);
            if (table == null)
                return;
            if (table.m_TcIndex == -1)
            {
                if (rec.m_HasTc != false)
                    return;
            }
            else
            {
                if (rec.m_HasTc != true)
                    return;
            }
            DataRow row = table.NewRow();
            if (rec.m_HasTc == true)
            {
                if ((rec.m_Bytes.Count & 1) != 0)
                    return;
                for (int i = 0; i < rec.m_Bytes.Count; i += 2)
                {
                    DbPrimaryKey.DeserializeKey(row, rec.m_Bytes[i], rec.m_Bytes[i + 1]);
                    SyncNotifyDeleteActOne(row);
                }
            }
            else
            {
                foreach (byte[] mem in rec.m_Bytes)
                {
                    DbPrimaryKey.DeserializeKey(row, mem,null);
                    SyncNotifyDeleteActOne(row);
                }
            }
        }

        /// <summary>
        /// Uses the same merge as ReplaceRows, without __pp and __volid. Plain rows are
        /// overwritten, Modified rows keep the user's edits over the new values, and a locally
        /// Added key keeps the local row.
        /// </summary>
        private static void SyncNotifyModifyAct(DbSyncNotifyRecord rec)
        {
            if (rec.m_Bytes == null)
                return;
            DbDataTable table = m_ActScheme.GetTableById(rec.m_Table, m_ActDb);
            if (table == null)
                return;
            DataRow row;
            DataRow temp = null;
            int cols = table.Columns.Count;
            row = table.NewRow();
            foreach (byte[] mem in rec.m_Bytes)
            {
                Deserialize(row, mem, null);
                DataRow src = DbPrimaryKey.FindRow(row, true);
                if (src == null)
                {
                    table.Rows.Add(row);
                    row.AcceptChanges();
                    row = table.NewRow();
                    continue;
                }
                switch (src.RowState)
                {
                    case DataRowState.Unchanged:
                    case DataRowState.Deleted:
                        bool deleted = src.RowState == DataRowState.Deleted;
                        if (deleted)
                            src.RejectChanges();
                        src.BeginEdit();
                        for (int i = 0; i < cols; i++)
                        {
                            DbDataColumn col = (DbDataColumn)table.Columns[i];
                            if ((col.ReadOnly == false) && (!src[i].Equals(row[i])))
                            {
                                src[i] = row[i];
                            }
                        }
                        src.EndEdit();
                        src.AcceptChanges();
                        if (deleted)
                            src.Delete();
                        break;
                    case DataRowState.Modified:
                        if (temp == null)
                            temp = table.NewRow();
                        for (int i = 0; i < cols; i++)
                            temp[i] = src[i];
                        src.RejectChanges();
                        src.BeginEdit();
                        for (int i = 0; i < cols; i++)
                        {
                            DbDataColumn col = (DbDataColumn)table.Columns[i];
                            if (col.ReadOnly == false)
                            {
                                if (src[i].Equals(temp[i]))
                                    temp[i] = row[i];

                                if (!src[i].Equals(row[i]))
                                    src[i] = row[i];
                            }
                        }
                        src.EndEdit();
                        src.AcceptChanges();
                        src.BeginEdit();
                        for (int i = 0; i < cols; i++)
                        {
                            if (table.Columns[i].ReadOnly == false)
                                src[i] = temp[i];
                        }
                        src.EndEdit();
                        break;
                    case DataRowState.Added:
                        table.Rows.Add(row);
                        row.AcceptChanges();
                        row.Delete();
                        row = table.NewRow();
                        break;
                }
            }
        }
                
        /// <summary>
        /// Returns Incompatible when a stored table is missing from the active scheme, or when a
        /// Cfg table of the active scheme is missing from the stored one or differs in record size,
        /// columns or bit-field layout. Other tables are compared by name only. Example: stored {A,
        /// B} and active {A} give Incompatible.
        /// </summary>
        internal static DbSchemeDiff CompareSchemes(DbScheme StoredScheme, DbScheme ActScheme)
        {
            Dictionary<string, int> stored_tables = new Dictionary<string, int>();
            foreach (DbTable table in StoredScheme.Tables)
            {
                stored_tables.Add(table.Name, 0);
            }
            foreach (DbTable table in ActScheme.Tables)
            {
                stored_tables.Remove(table.Name);
                if (table.Storage == EDbStorageType.Cfg)
                {
                    DbTable stored_table;
                    if (StoredScheme.TablesNames.TryGetValue(table.Name, out stored_table))
                    {
                        if (stored_table.RecordSize != table.RecordSize)
                            return DbSchemeDiff.Incompatible;
                        if (stored_table.Columns.Count != table.Columns.Count)
                            return DbSchemeDiff.Incompatible;
                        for (int i = 0; i < stored_table.Columns.Count; i++)
                        {
                            if (!stored_table.Columns[i].Equals(table.Columns[i]))
                                return DbSchemeDiff.Incompatible;
                            if (stored_table.Columns[i].Format == EDbExternalColumnFormat.BitField)
                            {
                                DbBitField stored_bf;
                                if (!StoredScheme.BitFieldsIds.TryGetValue((uint)stored_table.Columns[i].FormatParam, out stored_bf))
                                    return DbSchemeDiff.Incompatible;
                                DbBitField new_bf;
                                if (!ActScheme.BitFieldsIds.TryGetValue((uint)table.Columns[i].FormatParam, out new_bf))
                                    return DbSchemeDiff.Incompatible;
                                if (new_bf.Items.Count != stored_bf.Items.Count)
                                    return DbSchemeDiff.Incompatible;
                                for (int j = 0; j < new_bf.Items.Count; j++)
                                {
                                    DbBitFieldItem new_bfi = new_bf.Items[j];
                                    DbBitFieldItem stored_bfi = stored_bf.Items[j];
                                    if (new_bfi.Name != stored_bfi.Name)
                                        return DbSchemeDiff.Incompatible;
                                    if (new_bfi.Lsb != stored_bfi.Lsb)
                                        return DbSchemeDiff.Incompatible;
                                    if (new_bfi.NumBits != stored_bfi.NumBits)
                                        return DbSchemeDiff.Incompatible;
                                    // Only whether an enum is attached must match, not which one.
                                    if ((new_bfi.Enum == 0) && (stored_bfi.Enum != 0))
                                        return DbSchemeDiff.Incompatible;
                                    if ((new_bfi.Enum != 0) && (stored_bfi.Enum == 0))
                                        return DbSchemeDiff.Incompatible;
                                }
                            }
                        }
                    }
                    else
                    {
                        return DbSchemeDiff.Incompatible;
                    }
                }
            }
            if (stored_tables.Count > 0)
            {
                return DbSchemeDiff.Incompatible;
            }
            return DbSchemeDiff.Same;
        }
        
        internal static bool ConvertSchemes(bool changes)
        {
            return false;
        }

        /// <summary>
        /// Stored rows on one server page; m_Modified marks pages the server sent during the get
        /// phase.
        /// </summary>
        private class SyncPageInfo
        {
            public List<DataRow> m_Rows;
            public bool m_Modified;
            public int m_Page;
        }

        public delegate void DataSetCreatedHandler(DbDataSet data_set, bool local_db, DbDataSetType type);
    }
}

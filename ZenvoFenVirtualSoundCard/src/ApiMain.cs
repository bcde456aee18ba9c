/*
 * Drives the virtual sound card's login-to-session sequence as a chain of asynchronous callbacks,
 * where each step's completion handler starts the next. PrepareCache authorizes the user, checks
 * the freeride permission, loads five local tables and prepares a session through a named database
 * function. It then fills local destinations, saves, and finally builds the Database view and
 * activates the session. An unauthorized user, a disabled freeride or a connection from another
 * client instead ends in DeactivateSessions, which saves, disposes the view and exits and logs out
 * through WrapperMain. The steps share SessionId, the playback choice stored in the user
 * preferences and the two status flags.
 */
using CommonUtils;
using NetSpeaker.DatabaseModel;
using NetSpeaker.DatabaseModel.Entities;
using ZenvoFen.VirtualSoundCard.Destinations;
using ZenvoFen.VirtualSoundCard.Settings;
using ZenvoFenUtils;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Wrapper;

namespace ZenvoFen.VirtualSoundCard
{
    public class ApiMain
    {
        #region Members
        /// <summary>
        /// 
        /// </summary>
        private Database _database = null;
        #endregion // Members

        #region Properties
        /// <summary>
        /// current session -  is from reading - owner of session database - setting by prepareVSCSession - getting by others
        /// </summary>
        public decimal SessionId { get; private set; }

        /// <summary>
        /// Handed to the Database view in PrepareData, where GetDestinationsAsync clears it and
        /// gives it to a DestinationsSource, so it has to be set before that step runs.
        /// </summary>
        public ObservableCollection<DestinationItem> DestsData { get; set; }

        #endregion // Properties

        #region Singleton
        /// <summary>
        /// 
        /// </summary>
        private static ApiMain s_instance = null;
        public static ApiMain Instance
        {
            get
            {
                // The first access constructs the instance and, through the constructor, registers
                // the XML resource; later accesses reuse that instance.
                if (s_instance == null)
                {
                    s_instance = new ApiMain();
                }
                return s_instance;
            }
        }

        private ApiMain()
        {
            // Registers MainDbUtils.xml with DbXmlExecutor when the singleton is created, before
            // any Execute call in this class can run.
            InitializeXMLResources();
        }
        #endregion // Singleton
        #region Private members
        /// <summary>
        /// 
        /// </summary>
        private void UpdatePlaybackDeviceDone()
        {
            DbMain.CheckSaved(false);
        }

        private void InitializeXMLResources()
        {
            DbXmlExecutor.AddResource("MainDbUtils.xml", VirtualSoundCard.Properties.Resources.MainDbUtils);
        }

        #endregion Private members

        #region Public methods

        public void Initialize()
        {
            // Clears both status flags so that a repeated PrepareCache starts from a clean state;
            // only CheckFreerideEnabledDone sets them again.
            UserHasNoFreeride = false;
            ConnectedFromOtherPC = false;
        }


        /// <summary>
        /// 
        /// </summary>
        public void PrepareCache()
        {
            Initialize();
            // Starts the chain; AuthorizedDone receives the user name and id once authorization
            // completes.
            Main.GetActualAuthorizedUser(WrapperMain.ActualUser, AuthorizedDone);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="name"></param>
        /// <param name="id"></param>
        private void AuthorizedDone(string name, decimal id)
        {
            // Either an empty name or the id -1m counts as a failed authorization: the user sees a
            // balloon and all sessions are deactivated, which ends in exit and logout.
            if (string.IsNullOrEmpty(name) || (id == -1m))
            {
                BalloonNotificator.Instance.ShowInfo(National.GetText("BALLOON_INFO_01"), National.GetText("BALLOON_INFO_LOGIN_USER_UNSUCC"));
                /* Poustim funkci na vyhození všech session, takže i vypnutí copy okna + typově deadsession */
                DeactivateSessions();
                return;
            }


            // The id is stored in the preferences because OnPrepareCacheDone later passes it to
            // the session function.
            MainWindow.m_userPrefHandler.ActUser.UserId = id;
            CheckFreerideEnabled(id);
        }


        /// <summary>
        /// 
        /// </summary>
        /// <param name="userId"></param>
        private void CheckFreerideEnabled(decimal userId)
        {
            DbXmlExecutor.Execute("CheckIfFreerideIsEnabled", CheckFreerideEnabledDone, userId);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="task"></param>
        private void CheckFreerideEnabledDone(DbXmlTask task)
        {
            // A null task skips both checks and falls through to the not-permitted branch below.
            if (task != null)
            {
                /* Pokud je freeride povolen */
                object freerideEnabledObj = task.GetVar("FreerideEnabled", true);
                object freerideFromAnotherClient = task.GetVar("FreerideFromAnotherClient", true);
                // Only an explicit true continues. If FreerideFromAnotherClient is also true, the
                // user is flagged as connected elsewhere and sessions are deactivated; if it is
                // false or missing, the cache is loaded.
                if (freerideEnabledObj != null && ((bool)freerideEnabledObj))
                {
                    if (freerideFromAnotherClient != null && ((bool)freerideFromAnotherClient))
                    {
                        ConnectedFromOtherPC = true;
                        DeactivateSessions();
                    }
                    else
                    {
                        CacheDb();
                    }
                    return;
                }
            }
            /* Freeride neni povolen */
            UserHasNoFreeride = true;
            DeactivateSessions();
        }

        /// <summary>
        /// 
        /// </summary>
        private void CacheDb()
        {
            // Reads five local tables in one batch between Begin and End, with OnPrepareCacheDone
            // as the callback given to Begin; the Database view and GetDefaultPlaybackDevice read
            // these cached tables.
            DbAccessor accessor = new DbAccessor();
            accessor.Begin(OnPrepareCacheDone);
            accessor.ReadRows("loc_ELLELIX_SEST_SESSIONS", string.Empty);
            accessor.ReadRows("loc_ELLELIX_SEST_SESSIONS_SOURCES", string.Empty);
            accessor.ReadRows(NetSpeaker.DatabaseModel.Tables.ELLELIX_SEST_HW_SOURCES.LocalTableName, string.Empty);
            accessor.ReadRows(NetSpeaker.DatabaseModel.Tables.ELLELIX_SEST_HW_SOURCES_CONTROL.LocalTableName, string.Empty);
            accessor.ReadRows(NetSpeaker.DatabaseModel.Tables.ELLELIX_SEST_HW_SOURCES_DEFAULT.LocalTableName, string.Empty);
            accessor.End();
        }

        /// <summary>
        /// 
        /// </summary>
        private void OnPrepareCacheDone()
        {
            // The view is created only here, so GetSessionPanelDelay and the later steps rely on
            // this point having been reached.
            _database = new Database();
            DefaultPlayback = _database.GetDefaultPlaybackDevice();
            // On a first run, the stored playback choice is replaced by the default console render
            // device when one exists; otherwise the stored choice is sent unchanged.
            if ((MainWindow.m_userPrefHandler.ActUser.FirstRun) && (ApiMain.Instance.DefaultPlayback != null))
            {
                MainWindow.m_userPrefHandler.ActUser.PlaybackName = ApiMain.Instance.DefaultPlayback.Name;
                MainWindow.m_userPrefHandler.ActUser.PlaybackId = ApiMain.Instance.DefaultPlayback.HwSourceId;
            }
            // The function receives the user id, the playback name and id, and -1m; its results
            // are read back in PrepareSessionDone.
            DbXmlExecutor.Execute(Xml.Function.PrepareVSCSession.Name, PrepareSessionDone, MainWindow.m_userPrefHandler.ActUser.UserId, MainWindow.m_userPrefHandler.ActUser.PlaybackName, MainWindow.m_userPrefHandler.ActUser.PlaybackId, -1m);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="task"></param>
        private void PrepareSessionDone(DbXmlTask task)
        {
            // With a null task nothing further runs, so the chain stops without either activating
            // or deactivating a session.
            if (task != null)
            {
                object temp;
                temp = task.GetVar("selectedSessionId", true);
                // Each missing result falls back to -1m for the ids and an empty string for the
                // name. The returned device replaces whatever the preferences held.
                SessionId = (temp != null) ? ((decimal)temp) : -1m;
                temp = task.GetVar("selectedHwSourceId", true);
                MainWindow.m_userPrefHandler.ActUser.PlaybackId = (temp != null) ? ((decimal)temp) : -1m;
                temp = task.GetVar("selectedHwSourceName", true);
                MainWindow.m_userPrefHandler.ActUser.PlaybackName = (temp != null) ? (temp.ToString()) : "";

                /* Spustim vyplneni tabulky pro poslouchani na lokalu - ovlivnuje to ovsem data ktera z ni nactu pri startu */
                DestinationsUtils.PrepareLocDestinations(SessionId, SaveDb);
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="task"></param>
        void SaveDb(DbXmlTask task)
        {
            /* Musim ulozit, abych mel pripraveno DefaultPlayback, ktere potrebuji pro nastaveni default v playback Comboxu po spusteni aplikace. */
            DbMain.CheckSaved(false, false, PrepareData);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="shit"></param>
        private void PrepareData(bool shit)
        {
            // Destinations is assigned before FillDestinations because GetDestinationsAsync clears
            // that collection. SuccessfulLogin comes last, so the session is activated only after
            // devices are read and the destination source is registered.
            _database.Destinations = DestsData;
            FillSettings();
            FillDestinations();
            SuccessfulLogin();
        }



        /// <summary>
        /// 
        /// </summary>
        private void FillSettings()
        {
            PlaybackDevices = new List<PlaybackDevice>();
            PlaybackDevices = _database.GetPlaybackDevices();
        }

        public List<PlaybackDevice> PlaybackDevices { get; private set; }

        public ELLELIX_SEST_HW_SOURCES_Entity DefaultPlayback { get; private set; }

        /// <summary>
        /// Returns info about how is needed fo wait to session panel appear
        /// </summary>
        /// <returns></returns>
        public decimal GetSessionPanelDelay()
        {
            // Valid only after OnPrepareCacheDone has created _database; before that the field is
            // null.
            return _database.GetSessionPanelDelay();
        }

        /// <summary>
        /// 
        /// </summary>
        private void FillDestinations()
        {
            _database.GetDestinationsAsync();
        }


        /// <summary>
        /// 
        /// </summary>
        private void SuccessfulLogin()
        {
            // Marks the current session active and unmutes its source in the cached rows before
            // telling the user that login succeeded.
            _database.ActivateSession();
            BalloonNotificator.Instance.ShowInfo(National.GetText("BALLOON_INFO_01"), National.GetText("BALLOON_INFO_LOGIN_SUCC"));
        }

        /// <summary>
        /// 
        /// </summary>
        public void DeactivateSessions()
        {
            // Reached from every refusal path in the login chain as well as from callers outside;
            // DeactivationDone and ExitActions follow as callbacks.
            DbXmlExecutor.Execute("DeactivateSessionsAndKeepDestinations", DeactivationDone);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="task"></param>
        private void DeactivationDone(DbXmlTask task)
        {
            // ExitActions runs only as the completion callback of CheckSaved, after the save step.
            DbMain.CheckSaved(false, false, ExitActions);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="pica"></param>
        private void ExitActions(bool pica)
        {
            // _database is still null when deactivation happens before the cache was loaded, as
            // after a failed authorization or a disabled freeride.
            if (_database != null)
            {
                _database.Dispose();
            }
            WrapperMain.Exit();
            WrapperMain.Logout();
        }

        #endregion Public methods

        #region Properties
        /// <summary>
        /// Set when the freeride check returns no task or a false or missing FreerideEnabled; reset
        /// by Initialize.
        /// </summary>
        public bool UserHasNoFreeride{get; private set;}
        /// <summary>
        /// Set when freeride is enabled but reported as coming from another client; reset by
        /// Initialize.
        /// </summary>
        public bool ConnectedFromOtherPC { get; private set; }

        #endregion Properties

    }
}

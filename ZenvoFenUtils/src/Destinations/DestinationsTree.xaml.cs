/*
 * A WPF view that shows a session's destinations in tvDestinations through a DestinationsSource.
 * Init asks AddNeededPar for twelve tables and passes the returned ints, in a fixed order, to
 * DestinationsSource.Init. The six session tables get the SessionIdPar string as their second
 * argument. Init then binds the source to the tree and registers it with AddSource. Each language
 * change calls the source's Filled again.
 */
using CommonUtils;
using Wrapper;

namespace ZenvoFenUtils.Destinations
{
    /// <summary>
    /// Tree of the session's destinations (groups, speakers, common destinations); the session comes from the parent view's "SessionId".
    /// </summary>
    public partial class DestinationsTree : DbWpfView
    {
        private const string SessionIdPar = "Par(SessionId)";
        private DestinationsSource m_Source;

        public DestinationsTree()
        {
            InitializeComponent();
            m_Source = new DestinationsSource(this);
            // The new language id is ignored; only Filled is rerun.
            National.OnLanguageChanged += (string langId) => m_Source.Filled();
        }

        public override void Init()
        {
            int groups = AddNeededPar("ELLELIX_SRVT_GROUPS", "", "");
            int speakers = AddNeededPar("ELLELIX_SRVT_SPEAKERS", "", "");
            int speakersRec = AddNeededPar("ELLELIX_SRVT_GROUPS_RECS", "", "");
            int speakersInfo = AddNeededPar("ELLELIX_SRVT_SPEAKERS_INFO", "", "");
            // From here the session tables take SessionIdPar; the server-wide tables above and
            // below take an empty string.
            int locDests = AddNeededPar("loc_ELLELIX_SEST_SESSIONS_DESTS", SessionIdPar, "");
            int locDestsInfo = AddNeededPar("loc_ELLELIX_SEST_SESSIONS_DESTS_INFO", SessionIdPar, "");
            int dests = AddNeededPar("ELLELIX_SEST_SESSIONS_DESTS", SessionIdPar, "");
            int destsInfo = AddNeededPar("ELLELIX_SEST_SESSIONS_DESTS_INFO", SessionIdPar, "");
            int serverSession = AddNeededPar("ELLELIX_SEST_SESSIONS", SessionIdPar, "");
            int serverSessionInfo = AddNeededPar("ELLELIX_SEST_SESSIONS_INFO", SessionIdPar, "");
            int commonDest = AddNeededPar("ELLELIX_SRVT_COMMON_DSTS", "", "");
            int commonDestInfo = AddNeededPar("ELLELIX_SRVT_COMMON_DSTS_INFO", "", "");

            // All twelve values are plain ints, so a swapped argument still compiles; the order
            // must match DestinationsSource.Init's parameter list.
            m_Source.Init(SessionIdPar, groups, speakers, speakersRec, speakersInfo, locDests, locDestsInfo,
                dests, destsInfo, serverSession, serverSessionInfo, commonDest, commonDestInfo);
            m_Source.SetDataContext(tvDestinations);
            AddSource(m_Source);
        }
    }
}

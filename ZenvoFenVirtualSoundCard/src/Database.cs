/*
 * Reads the locally cached hardware-source and session tables to answer what ApiMain's login chain
 * needs: the playback devices with their default volume, the default playback device and the
 * current session's panel delay. DatabaseManager turns table rows into entity lists, which are
 * combined with LINQ joins on HwSourceId. ActivateSession edits the current session's rows in
 * place. GetDestinationsAsync registers the server tables that a DestinationsSource needs and
 * hands it the shared Destinations collection. Every session lookup takes its id from
 * ApiMain.Instance.SessionId.
 */
using CommonUtils;
using NetSpeaker.DatabaseModel;
using NetSpeaker.DatabaseModel.Entities;
using ZenvoFen.VirtualSoundCard.Destinations;
using ZenvoFen.VirtualSoundCard.Entities;
using ELLELIX_SEST_SESSIONS_Entity = ZenvoFen.VirtualSoundCard.Entities.ELLELIX_SEST_SESSIONS_Entity;
using ZenvoFen.VirtualSoundCard.Settings;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using Wrapper;

namespace ZenvoFen.VirtualSoundCard
{
    public class Database : DbBasicView
    {
        #region table names

        /// <summary>
        /// 
        /// </summary>
        private const string TableHwSources = "loc_ELLELIX_SEST_HW_SOURCES";

        #endregion

        #region public variables
        /// <summary>
        /// 
        /// </summary>
        public ObservableCollection<DestinationItem> Destinations { get; set; }
        #endregion

        #region private members
        /// <summary>
        /// 
        /// </summary>
        private const string TableHwSourcesLines = "loc_ELLELIX_SEST_HW_SOURCES_LINES";


        /// <summary>
        /// 
        /// </summary>
        private const string TableLocSessions = "loc_ELLELIX_SEST_SESSIONS";

        /// <summary>
        /// 
        /// </summary>
        private const string TableLocSessionsSource = "loc_ELLELIX_SEST_SESSIONS_SOURCES";

        /// <summary>
        /// 
        /// </summary>
        private DestinationsSource _destsSource = null;

        #endregion

        #region public methods

        /// <summary>
        /// Fills PlaybackDevice object with list of playback devices and their audio volume (needed for 
        /// </summary>
        /// <returns></returns>
        public List<PlaybackDevice> GetPlaybackDevices()
        {
            // Returns an empty list rather than null when either table is absent from the cache.
            List<PlaybackDevice> playbackDevices = new List<PlaybackDevice>();
            DataTable hwSources = Accessor.GetTable(TableHwSources);
            DataTable sourcesControl = Accessor.GetTable(NetSpeaker.DatabaseModel.Tables.ELLELIX_SEST_HW_SOURCES_CONTROL.LocalTableName);
            if (hwSources != null && sourcesControl != null)
            {
                List<ELLELIX_SEST_HW_SOURCES_Entity> hwSourceList = DatabaseManager.Instance.CreateEntities<ELLELIX_SEST_HW_SOURCES_Entity>(hwSources.Rows);
                List<ELLELIX_SEST_HW_SOURCES_CONTROL_Entity> hwSourceControlList = DatabaseManager.Instance.CreateEntities<ELLELIX_SEST_HW_SOURCES_CONTROL_Entity>(sourcesControl.Rows);
                // Inner join: a playback source without a matching control row is left out, and a
                // source with several matching rows yields one device per row. Only controls of
                // type MEDIA_AUDIO_RENDER with control type DEFAULT_VOLUME pass. Example: source 1
                // (Playback), source 2 (not Playback) and one qualifying control for source 1 with
                // value v give a single device {Id 1, name of source 1, Volume v}.
                var playback = from source in hwSourceList
                               join control in hwSourceControlList
                               on source.HwSourceId equals control.HwSourceId
                               where (source.Playback)
                               where ((control.CdriType == TracePrintGenerated.CDRI_E_TYPE.MEDIA_AUDIO_RENDER) && (control.Type == TracePrintGenerated.MEDIA_E_AUDIO_CONTROL_TYPE.DEFAULT_VOLUME))
                               select new
                               {
                                   HwSourceId = source.HwSourceId,
                                   Name = source.Name,
                                   Volume = control.Value
                               };
                foreach (var playbackDevice in playback)
                {
                    var playbackDeviceObj = new PlaybackDevice { Id = playbackDevice.HwSourceId, Name = playbackDevice.Name, Volume = playbackDevice.Volume };
                    playbackDevices.Add(playbackDeviceObj);
                }
            }
            return playbackDevices;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public ELLELIX_SEST_HW_SOURCES_Entity GetDefaultPlaybackDevice()
        {
            // Reads the three tables that CacheDb in ApiMain loads before this is called.
            DataTable hwSources = Accessor.GetTable(NetSpeaker.DatabaseModel.Tables.ELLELIX_SEST_HW_SOURCES.LocalTableName);
            DataTable hwSourcesDefaults = Accessor.GetTable(NetSpeaker.DatabaseModel.Tables.ELLELIX_SEST_HW_SOURCES_DEFAULT.LocalTableName);
            DataTable hwSourcesControls = Accessor.GetTable(NetSpeaker.DatabaseModel.Tables.ELLELIX_SEST_HW_SOURCES_CONTROL.LocalTableName);
            var hwSourceList            = DatabaseManager.Instance.CreateEntities<ELLELIX_SEST_HW_SOURCES_Entity>(hwSources.Rows);
            var hwSourcesDefaultsList   = DatabaseManager.Instance.CreateEntities<ELLELIX_SEST_HW_SOURCES_DEFAULT_Entity>(hwSourcesDefaults.Rows);
            var hwSourcesControlsList   = DatabaseManager.Instance.CreateEntities<ELLELIX_SEST_HW_SOURCES_CONTROL_Entity>(hwSourcesControls.Rows);
            
            // The defaults are first filtered to the console role of the render type, then joined
            // to their sources. FirstOrDefault returns null when no such default exists, and
            // ApiMain checks for that before using the result.
            var defaultPlayback = from sourceDefault in hwSourcesDefaultsList
                         where (sourceDefault.CdriType == TracePrintGenerated.CDRI_E_TYPE.MEDIA_AUDIO_RENDER) && (sourceDefault.CdriRole == TracePrintGenerated.CDRI_E_MEDIA_ROLE.CONSOLE)
                         join source in hwSourceList on sourceDefault.HwSourceId equals source.HwSourceId
                         select source;

            return defaultPlayback.FirstOrDefault();
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public decimal GetSessionPanelDelay()
        {
            // Reads through a new DbAccessor rather than the inherited Accessor.
            DbAccessor accessor = new DbAccessor();
            DataTable sessions          = accessor.GetTable(Tables.ELLELIX_SEST_SESSIONS.LocalTableName);
            // The filter is the column name, '=' and the current session id; for id 12 it reads as
            // the column name followed by =12. The first matching row supplies PanelDelay, and
            // with no match the delay stays 0.
            DataRow[] activeSessionRows = sessions.Select(Tables.ELLELIX_SEST_SESSIONS.SessionId.ColumnName + '=' + ApiMain.Instance.SessionId);
            decimal delay = 0;
            if ( activeSessionRows.Length > 0) 
            {
                ELLELIX_SEST_SESSIONS_Entity activeSession = new ELLELIX_SEST_SESSIONS_Entity(activeSessionRows[0]);
                delay = activeSession.PanelDelay;
            }
            return delay;
        }

        /// <summary>
        /// 
        /// </summary>
        internal void ActivateSession()
        {
            // Looks up the current session in both the sessions table and its sources table, and
            // changes only the first matching row of each. A muted source is unmuted and the
            // session is flagged active, both in the cached rows; with no match nothing changes.
            DataTable sessions = Accessor.GetTable(TableLocSessions);
            DataRow[] activeSessionRows = sessions.Select("SessionId=" + ApiMain.Instance.SessionId);

            DataTable sessionsRow = Accessor.GetTable(TableLocSessionsSource);
            DataRow[] activeSessionRowsRow = sessionsRow.Select("SessionId=" + ApiMain.Instance.SessionId);

            if( activeSessionRowsRow.Length > 0 )
            {
                if ((bool)activeSessionRowsRow[0]["Flags_MUTED"])
                {
                    activeSessionRowsRow[0]["Flags_MUTED"] = false;
                }
            }
            if (activeSessionRows.Length > 0)
            {
                activeSessionRows[0]["Flags_ACTIVE"] = true;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        internal void GetDestinationsAsync()
        {
            // Runs only while no source is registered, so repeated calls do nothing until
            // ResetSource clears the field.
            if(_destsSource == null)
            {
                // Each AddNeededPar call registers a needed table and returns an index, and the
                // indices go to DestinationsSource in this order. Groups are limited to rows whose
                // type column equals the ZONE enum name, and session destinations are limited to
                // the current session.
                int groupsDelegateIndex = AddNeededPar("ELLELIX_SRVT_GROUPS", "", "", string.Format("{0}='{1}'", Tables.ELLELIX_SRVT_GROUPS.Type.ColumnName, TracePrintGenerated.ELLELIX_SRV_E_GROUP_TYPE.ZONE));
                int spksDelegateIndex = AddNeededPar("ELLELIX_SRVT_SPEAKERS", "", "");
                int spksInfoDelegateIndex = AddNeededPar("ELLELIX_SRVT_SPEAKERS_INFO", "", "");
                int dstsDelegateIndex = AddNeededPar("ELLELIX_SRVT_COMMON_DSTS", "", "");
                int dstsInfoDelegateIndex = AddNeededPar("ELLELIX_SRVT_COMMON_DSTS_INFO", "", "");
                int dstsInGroupsDelegateIndex = AddNeededPar("ELLELIX_SRVT_GROUPS_RECS", "", "");
                int locSessionsDestsDelegateIndex = AddNeededPar("loc_ELLELIX_SEST_SESSIONS_DESTS", "", "", "SessionId=" + ApiMain.Instance.SessionId);

                // The collection is emptied before the source is created, and the source is given
                // this same instance, so its items come only from the new source; Destinations
                // must not be null here.
                Destinations.Clear();
                _destsSource = new DestinationsSource(this, groupsDelegateIndex, spksDelegateIndex, spksInfoDelegateIndex, dstsDelegateIndex, dstsInfoDelegateIndex, dstsInGroupsDelegateIndex, locSessionsDestsDelegateIndex);
                _destsSource.Destinations = this.Destinations;
                AddAssign(_destsSource);
            }

        }

        /// <summary>
        /// 
        /// </summary>
        internal void ResetSource()
        {
            // Dropping the reference lets the next GetDestinationsAsync build and register a new
            // source.
            _destsSource = null;
        }
        #endregion
    }
}

/*
 * Connects the session's microphone row to bindable MicData: database changes are copied into
 * MicData, and user edits to it are written back to the row and saved. The microphone is the first
 * source row of the session whose Type is 'MIKE'. Two static ConsoleMain flags, the current muted
 * state and whether an effect is playing, together decide whether the session is active.
 * SolveAutoMute takes the effect list, updates the playing flag, and mutes the microphone while
 * something plays if auto-mute is on.
 */
using System;
using System.Data;
using System.Windows;
using Wrapper;
using ZenvoFenConsoleWpfAPI.Sessions;

namespace ZenvoFenConsoleWpfAPI.Main
{
    /// <summary>
    /// Microphone of the console session: talk (mute), volume, level and auto-mute while effects play.
    /// </summary>
    public class MicSource : DbWpfCommonSource
    {
        public MicData m_MicData;

        public MicSource(DbWpfView view) : base(view)
        { }

        public void Init(int allSessions, int allHwSources, int allSessionsSourcesVol, int dests)
        {
            base.Init();
            AddDataView(allSessions, "Session", true, new DbAssignColumn("SessionId", typeof(decimal)),
                new DbAssignColumn("Flags_ACTIVE", typeof(bool)));
            AddDataView(allSessionsSourcesVol, "SourcesVol", true, "Level", typeof(decimal));
            m_MicData = new MicData();
            // The initial auto-mute value comes from the saved user preferences, which
            // UserDataChanged writes back when the user toggles it.
            m_MicData.AutoMute = ConsoleMain.m_UserPref.m_AutoMute;
            AddDataProperty(m_MicData);
        }

        /// <summary>
        /// The session's source row of the chosen microphone.
        /// </summary>
        private DataRow GetMicRow()
        {
            DataRow session = GetDataRow("Session");
            DbDataTable sources = Accessor.GetTable("loc_ELLELIX_SEST_SESSIONS_SOURCES");
            // Returns null when the session row or the sources table is missing.
            if (session == null || sources == null)
                return null;
            // The filter is built from the session id, e.g. SessionId=7 AND Type='MIKE'. With no
            // match the result is null, and with several the first is used.
            DataRow[] rows = sources.Select(string.Format("SessionId={0} AND Type='MIKE'", session["SessionId"]));
            return rows.Length > 0 ? rows[0] : null;
        }

        public override void DbDataChanged(SetDataEvent e)
        {
            DataRow mic = GetMicRow();
            // The controls are enabled only when a microphone row exists; otherwise MicData keeps
            // its last values.
            SetEnabledProperty(mic != null);
            if (mic == null)
                return;
            m_MicData.Muted = (bool)mic["Flags_MUTED"];
            m_MicData.Volume = (decimal)mic["Volume"];
            DataView vols = GetDataView("SourcesVol");
            if (vols != null)
            {
                foreach (DataRowView vol in vols)
                {
                    // Level comes from the volume row that matches both the session id and the
                    // source id. If several match, the last wins; if none match, the previous
                    // level stays.
                    if ((decimal)vol["SessionId"] == (decimal)mic["SessionId"] && (decimal)vol["SourceId"] == (decimal)mic["SourceId"])
                        m_MicData.Level = (decimal)vol["Level"];
                }
            }
            ConsoleMain.m_ActMicMuted = m_MicData.Muted;
        }

        protected override void UserDataChanged(object data, DependencyProperty property, object oldValue, object newValue)
        {
            // AutoMute is a user preference, not a database value, so it is saved to the settings
            // and handled before any microphone row is needed.
            if (property == MicData.AutoMuteProperty)
            {
                ConsoleMain.m_UserPref.m_AutoMute = (bool)newValue;
                ConsoleMain.SaveSettings();
                return;
            }
            DataRow mic = GetMicRow();
            if (mic == null)
                return;
            if (property == MicData.MutedProperty)
            {
                mic["Flags_MUTED"] = newValue;
                ConsoleMain.m_ActMicMuted = (bool)newValue;
                DataRow session = GetDataRow("Session");
                // The session stays active when the microphone is unmuted or an effect is playing.
                // For example, muting while an effect plays still leaves Flags_ACTIVE true.
                session["Flags_ACTIVE"] = !(bool)newValue || ConsoleMain.m_ActIsPlaying;
                ConsoleMain.SaveDb();
            }
            else if (property == MicData.VolumeProperty)
            {
                mic["Volume"] = newValue;
                ConsoleMain.SaveDb();
            }
        }

        /// <summary>
        /// Notes whether an effect plays; with auto-mute on, a playing effect mutes the microphone.
        /// </summary>
        public void SolveAutoMute(DbWpfCollection effects)
        {
            // Any single playing item sets the flag; an empty list counts as nothing playing.
            bool playing = false;
            foreach (object item in effects)
            {
                if (((EffectListItem)item).EffectState == EffectListItem.State.Playing)
                    playing = true;
            }
            ConsoleMain.m_ActIsPlaying = playing;
            // Auto-mute only ever mutes. When playback stops, the microphone stays muted until the
            // user unmutes it.
            if (playing && m_MicData.AutoMute && !m_MicData.Muted)
                m_MicData.Muted = true;
        }

        protected override void Exit()
        { }
    }

    /// <summary>
    /// Bindable microphone state. Muted defaults to true, so the microphone shows as muted until a
    /// row has been read.
    /// </summary>
    public class MicData : DbWpfCommonDataObject
    {
        public static readonly DependencyProperty MutedProperty =
            DependencyProperty.Register("Muted", typeof(bool), typeof(MicData), new UIPropertyMetadata(true));
        public static readonly DependencyProperty VolumeProperty =
            DependencyProperty.Register("Volume", typeof(decimal), typeof(MicData), new UIPropertyMetadata(0m));
        public static readonly DependencyProperty LevelProperty =
            DependencyProperty.Register("Level", typeof(decimal), typeof(MicData), new UIPropertyMetadata(0m));
        public static readonly DependencyProperty AutoMuteProperty =
            DependencyProperty.Register("AutoMute", typeof(bool), typeof(MicData), new UIPropertyMetadata(false));

        public bool Muted
        {
            get { return (bool)GetValue(MutedProperty); }
            set { SetValue(MutedProperty, value); }
        }
        public decimal Volume
        {
            get { return (decimal)GetValue(VolumeProperty); }
            set { SetValue(VolumeProperty, value); }
        }
        public decimal Level
        {
            get { return (decimal)GetValue(LevelProperty); }
            set { SetValue(LevelProperty, value); }
        }
        public bool AutoMute
        {
            get { return (bool)GetValue(AutoMuteProperty); }
            set { SetValue(AutoMuteProperty, value); }
        }
    }
}

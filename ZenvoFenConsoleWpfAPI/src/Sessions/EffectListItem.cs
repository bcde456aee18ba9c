/*
 * One playlist entry, built from a file row: the file id is its value and the file name without
 * its folder is its text, so a path ending in intro.mp3 shows intro.mp3. The Refill methods take
 * newer rows. The session source row supplies the source id and the row that Play writes to, and
 * the source info row's PlayState sets the play state. SetState raises StateChanged only when the
 * state actually changes.
 */
using System;
using System.Data;
using System.IO;
using Wrapper;

namespace ZenvoFenConsoleWpfAPI.Sessions
{
    /// <summary>
    /// One MP3 effect of the session's playlist: its file, its session source and play state.
    /// </summary>
    public class EffectListItem : DbWpfCollectionItem
    {
        public enum State
        {
            Stopped,
            Playing
        }

        public delegate void StateChangedEventHandler(EffectListItem sender, State status);
        public event StateChangedEventHandler StateChanged;

        private DataRow m_SourceRow;

        public State EffectState { get; private set; }
        public string Name { get; private set; }
        public decimal SessionId { get; private set; }
        public decimal SourceId { get; private set; }

        public EffectListItem(DbWpfCommonSource source, DataRow fileRow, decimal sessionId)
            : base(source, Path.GetFileName(fileRow["pFileName"].ToString()), (decimal)fileRow["FileId"], null)
        {
            Name = fileRow["pFileName"].ToString();
            SessionId = sessionId;
            // SourceId stays -1 until a session source row is assigned.
            SourceId = -1;
        }

        public void RefillSessionRow(DataRow row)
        {
        }

        public void RefillSessionSourceRow(DataRow row)
        {
            m_SourceRow = row;
            if (row != null)
                SourceId = (decimal)row["SourceId"];
        }

        public void RefillSessionSourceInfoRow(DataRow row)
        {
            // Any PlayState other than PLAYING counts as stopped.
            if (row != null)
                SetState(row["PlayState"].ToString() == "PLAYING" ? State.Playing : State.Stopped);
        }

        public void RefillPlayListRow(DataRow row)
        {
            // Name keeps the full path, while Text shows only the file name.
            Name = row["pFileName"].ToString();
            Text = Path.GetFileName(Name);
        }

        public void RefillCmdRow(DataRow row)
        {
        }

        public void RefillSessionSourceVolRow(DataRow row)
        {
        }

        /// <summary>
        /// Starts or stops the effect: its session source is activated or deactivated.
        /// </summary>
        public void Play(bool play)
        {
            // Without a source row the call does nothing, and the state stays as it was.
            if (m_SourceRow == null)
                return;
            m_SourceRow["Flags_ACTIVE"] = play;
            // The state changes at once, before any info row confirms it; a later info row can set
            // it back.
            SetState(play ? State.Playing : State.Stopped);
        }

        private void SetState(State state)
        {
            // Setting the same state again raises no event.
            if (EffectState == state)
                return;
            EffectState = state;
            if (StateChanged != null)
                StateChanged(this, state);
        }
    }
}

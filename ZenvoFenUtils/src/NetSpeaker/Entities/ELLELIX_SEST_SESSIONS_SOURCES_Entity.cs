/*
 * Read-only typed view of one ELLELIX_SEST_SESSIONS_SOURCES row: the session and source ids, the
 * active flag and the source type.
 */
using System.Data;
using NetSpeaker.DatabaseModel.Tables;

namespace NetSpeaker.DatabaseModel.Entities
{
    public class ELLELIX_SEST_SESSIONS_SOURCES_Entity : AEntity
    {
        public ELLELIX_SEST_SESSIONS_SOURCES_Entity(DataRow row) : base(row) { }

        public decimal SessionId
        {
            get { return GetDecimal(ELLELIX_SEST_SESSIONS_SOURCES.SessionId.ColumnName); }
        }

        public decimal SourceId
        {
            get { return GetDecimal(ELLELIX_SEST_SESSIONS_SOURCES.SourceId.ColumnName); }
        }

        public bool Active
        {
            get { return GetBool(ELLELIX_SEST_SESSIONS_SOURCES.Flags_ACTIVE.ColumnName); }
        }

        /// <summary>
        /// The enum is nested in the table's Type class, and the column text is parsed into it
        /// ignoring case, so "PLAY_LIST" or "play_list" both give ValueType.PLAY_LIST.
        /// </summary>
        public ELLELIX_SEST_SESSIONS_SOURCES.Type.ValueType Type
        {
            get { return GetEnum<ELLELIX_SEST_SESSIONS_SOURCES.Type.ValueType>(ELLELIX_SEST_SESSIONS_SOURCES.Type.ColumnName); }
        }
    }
}

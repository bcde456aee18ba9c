/*
 * Read-only typed view of one ELLELIX_SEST_SESSIONS_SOURCES_INFO row: the SessionId and SourceId,
 * the ActFileId column and the play state.
 */
using System.Data;
using NetSpeaker.DatabaseModel.Tables;
using TracePrintGenerated;

namespace NetSpeaker.DatabaseModel.Entities
{
    public class ELLELIX_SEST_SESSIONS_SOURCES_INFO_Entity : AEntity
    {
        public ELLELIX_SEST_SESSIONS_SOURCES_INFO_Entity(DataRow row) : base(row) { }

        public decimal SessionId
        {
            get { return GetDecimal(ELLELIX_SEST_SESSIONS_SOURCES_INFO.SessionId.ColumnName); }
        }

        public decimal SourceId
        {
            get { return GetDecimal(ELLELIX_SEST_SESSIONS_SOURCES_INFO.SourceId.ColumnName); }
        }

        public decimal ActFileId
        {
            get { return GetDecimal(ELLELIX_SEST_SESSIONS_SOURCES_INFO.ActFileId.ColumnName); }
        }

        /// <summary>
        /// Parsed from the column text on every read rather than cached, so it follows later
        /// changes to the row.
        /// </summary>
        public ELLELIX_E_SES_PLAY_STATE PlayState
        {
            get { return GetEnum<ELLELIX_E_SES_PLAY_STATE>(ELLELIX_SEST_SESSIONS_SOURCES_INFO.PlayState.ColumnName); }
        }
    }
}

/*
 * Typed view of one ELLELIX_SEST_SESSIONS row, holding its SessionId and the Flags_ACTIVE column
 * as Active, the only member that writes back into the row.
 */
using System.Data;
using NetSpeaker.DatabaseModel.Tables;

namespace NetSpeaker.DatabaseModel.Entities
{
    public class ELLELIX_SEST_SESSIONS_Entity : AEntity
    {
        public ELLELIX_SEST_SESSIONS_Entity(DataRow row) : base(row) { }

        public decimal SessionId
        {
            get { return GetDecimal(ELLELIX_SEST_SESSIONS.SessionId.ColumnName); }
        }

        public bool Active
        {
            get { return GetBool(ELLELIX_SEST_SESSIONS.Flags_ACTIVE.ColumnName); }
            set { m_row[ELLELIX_SEST_SESSIONS.Flags_ACTIVE.ColumnName] = value; }
        }
    }
}

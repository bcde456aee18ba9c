/*
 * A sessions-list entry is created empty, with text "", value -1 and SessionId -1, and takes its
 * data only when Refill copies a session row into it.
 */
using System;
using System.Data;
using Wrapper;

namespace ZenvoFenConsoleWpfAPI.Sessions
{
    /// <summary>
    /// One of the server's sessions in the sessions list.
    /// </summary>
    public class SessionsListItem : DbWpfCollectionItem
    {
        public decimal SessionId { get; private set; }
        public bool Active { get; private set; }

        public SessionsListItem(DbWpfCommonSource source)
            : base(source, "", -1m, null)
        {
            SessionId = -1;
        }

        public void Refill(DataRow session, DataRow source)
        {
            SessionId = (decimal)session["SessionId"];
            Value = SessionId;
            Text = session["pName"].ToString();
            // Active needs the session's Flags_ACTIVE and, when a source row is given, that row's
            // Flags_ACTIVE too; a null source counts as active.
            Active = (bool)session["Flags_ACTIVE"] && (source == null || (bool)source["Flags_ACTIVE"]);
        }
    }
}

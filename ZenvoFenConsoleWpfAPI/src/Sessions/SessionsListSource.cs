/*
 * Keeps a bound collection of session items in step with the cached session tables, for one panel
 * mode and one user or virtual input. Init registers the data views the mode needs. Each relevant
 * table change then runs Refill, which updates or adds an item per matching session and then drops
 * items whose sessions are gone. USER mode reads the registered views, VIRTUAL_INPUT mode queries
 * the tables through Accessor, and any other mode leaves the list as it is.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Wrapper;

namespace ZenvoFenConsoleWpfAPI.Sessions
{
	/// <summary>
	/// Source pro data panelu se session-created streams.
	/// </summary>
	public class SessionsListSource : DbWpfCommonSource
	{
		/// <summary>
		/// This is the same object assigned to Data, so items are changed in place rather than the
		/// collection being replaced.
		/// </summary>
		private DbWpfCollection m_Items;
		private string m_panelMode;
		/// <summary>
		/// Both ids stay -1 until Init runs.
		/// </summary>
		private int m_userId = -1;
		private int m_virtInputdId = -1;

		public SessionsListSource(DbWpfView view) : base(view)
		{ }

		/// <summary>
		/// Must run before any refill, because Refill uses m_Items and the mode set here. The info
		/// view is registered in every mode, the sessions and sources views only in VIRTUAL_INPUT
		/// and USER, and the virtual input views only in VIRTUAL_INPUT.
		/// </summary>
		public void Init(int allServerSessions, int allServerSessionsInfo, int allServerSessionsSources, 
			int allServerVirtualInputs, int allServerVirtualInputsUsers, string panelMode, int userId, int virtInputId)
		{
			base.Init();
			m_panelMode = panelMode;
			m_userId = userId;
			m_virtInputdId = virtInputId;

			m_Items = new DbWpfCollection();
			this.Data = m_Items;
			AddDataView(allServerSessionsInfo, "AllServerSessionsInfo", true,
				new DbAssignColumn("SessionId", typeof(decimal)),
				new DbAssignColumn("State", typeof(string)),
				new DbAssignColumn("pStateInfo", typeof(string)));

			if (panelMode == Main.ConsoleMode.VIRTUAL_INPUT.ToString() || panelMode == Main.ConsoleMode.USER.ToString())
			{
				AddDataView(allServerSessions, "AllServerSessions", true,
					new DbAssignColumn("SessionId", typeof(decimal)),
					new DbAssignColumn("pName", typeof(string)),
					new DbAssignColumn("Flags_ACTIVE", typeof(bool)));

				AddDataView(allServerSessionsSources, "AllServerSessionsSources", true,
					new DbAssignColumn("Type", typeof(string)),
					new DbAssignColumn("Id", typeof(decimal)),
					new DbAssignColumn("Flags_ACTIVE", typeof(bool)));

				if (panelMode == Main.ConsoleMode.VIRTUAL_INPUT.ToString())
				{
					AddDataView(allServerVirtualInputs, "AllServerVirtualInputs", true,
						new DbAssignColumn("pName", typeof(string)));

					AddDataView(allServerVirtualInputsUsers, "AllServerVirtualInputsUsers", true,
						new DbAssignColumn("RecId", typeof(decimal)),
						new DbAssignColumn("UserId", typeof(decimal)));
				}
			}
		}

		public override void DbDataChanged(SetDataEvent e)
		{
			if (IsSessionInfoListRefill(e))
				Refill();
		}

		public bool IsSessionInfoListRefill(SetDataEvent e)
		{
			// A missing event or row leaves no table to check, so it is treated as needing a
			// refill.
			if (e == null) return true;
			if (e.m_Row == null) return true;

			string tableName = e.m_Row.Table.TableName;
			return tableName == "ELLELIX_SRVT_VIRTUAL_INPUTS" ||
				tableName == "ELLELIX_SRVT_VIRTUAL_INPUTS_USERS" ||
				tableName == "ELLELIX_SEST_SESSIONS" ||
				tableName == "ELLELIX_SEST_SESSIONS_SOURCES" ||
				tableName == "ELLELIX_SEST_SESSIONS_INFO";
		}

		public void Refill()
		{
			if (m_panelMode == Main.ConsoleMode.USER.ToString())
			{
				var serverSessions = GetDataView("AllServerSessions");
				var serverSessionsInfo = GetDataView("AllServerSessionsInfo");
				var serverSessionsSources = GetDataView("AllServerSessionsSources");

				// With no sessions nothing can match, so the list is emptied and the obsolete pass
				// is skipped.
				if (serverSessions == null || serverSessions.Count == 0)
				{
					m_Items.Clear();
					return;
				}

				foreach (DataRowView serverSession in serverSessions)
				{
					// A session gets an item only if it has a source row whose Type is the mode
					// name and whose Id is this user.
					var serverSessionSource = GetSessionSources((decimal)serverSession["SessionId"], m_panelMode, m_userId);
					if (serverSessionSource != null)
						GetSessionItem(serverSession.Row, serverSessionSource);
				}

				DeleteObsolete(serverSessions, serverSessionsSources);
			}
			else if (m_panelMode == Main.ConsoleMode.VIRTUAL_INPUT.ToString())
			{
				var serverSessions = GetSessionsWithVirtInput(m_panelMode, m_userId, m_virtInputdId);

				if (serverSessions.Length > 0)
				{
					foreach (var serverSession in serverSessions)
					{
						var serverSessionSource = GetSessionSources((decimal)serverSession["SessionId"], m_panelMode, m_virtInputdId);
						GetSessionItem(serverSession, serverSessionSource);
					}
				}
				else
					m_Items.Clear();

				DeleteObsolete(serverSessions);
			}
		}

		private void DeleteObsolete(DataRow[] serverSessions)
		{
			// Walks backward so that RemoveAt does not shift items not yet checked.
			for (int i = m_Items.Count - 1; i > -1; i--)
			{
				SessionsListItem item = (SessionsListItem)m_Items[i];
				bool removeItem = true;

				foreach (var serverSession in serverSessions)
				{
					// The state test comes before reading SessionId, because a Deleted row's
					// values cannot be read. A Detached or Deleted row also ends the search with
					// the item kept.
					if (serverSession.RowState == DataRowState.Detached ||
						serverSession.RowState == DataRowState.Deleted ||
						(decimal)serverSession["SessionId"] == item.SessionId)
					{
						removeItem = false;
						break;
					}
				}

				if (removeItem)
					m_Items.RemoveAt(i);
			}
		}

		private DataRow[] GetSessionsWithVirtInput(string type, decimal userId, int virtInputId)
		{
			var sessionsSources = Accessor.GetTable("ELLELIX_SEST_SESSIONS_SOURCES");

			if (sessionsSources != null)
			{
				// ziskat virt.input id podle user id
				var virtualInputUsers = Accessor.GetTable("ELLELIX_SRVT_VIRTUAL_INPUTS_USERS");
				var virtInputIds = new List<decimal>();
				if (virtualInputUsers != null)
				{
					// Example: user 5 is linked to inputs 3 and 7 and virtInputId is 7, giving [3,
					// 7]. Only 7 passes the check below, so only sources with Type='VIRTUAL_INPUT'
					// AND Id=7 are collected.
					var virtInputFilter = virtualInputUsers.Select("UserId=" + userId.ToString());
					if (virtInputFilter.Length > 0)
					{
						foreach (var row in virtInputFilter)
						if (!virtInputIds.Contains((decimal)row["VirtualInputId"]))
							virtInputIds.Add((decimal)row["VirtualInputId"]);
					}
				}

				// ziskat session sources podle virt.input id
				var sessionSources = new List<DataRow>();
				foreach (var virtInputId2 in virtInputIds)
				{
					if (virtInputId2 == virtInputId)
						sessionSources.AddRange(sessionsSources.Select("Type='VIRTUAL_INPUT' AND Id=" + virtInputId2.ToString()));
				}

				// ziskat sessions pro session sources
				var serverSessions = new List<DataRow>();

				var serverSessionsTable = Accessor.GetTable("ELLELIX_SEST_SESSIONS");
				if (serverSessionsTable != null)
				{
					foreach (var sessionSource in sessionSources)
					{
						var serverSession = serverSessionsTable.Select("SessionId=" + sessionSource["SessionId"].ToString());
						// A session row is used only when exactly one row has that id, and it is
						// added once even if several sources point to it.
						if (serverSession.Length == 1)
						if (!serverSessions.Contains(serverSession[0]))
							serverSessions.Add(serverSession[0]);
					}
				}

				return serverSessions.ToArray();
			}

			return new DataRow[0];
		}

		private void DeleteObsolete(DataView serverSessions, DataView serverSessionsSources)
		{
			for (int i = m_Items.Count - 1; i > -1; i--)
			{
				SessionsListItem item = (SessionsListItem)m_Items[i];
				// DataView.Find searches on the Sort key, so both views are sorted on SessionId.
				// Find returns -1 when no row has that id.
				serverSessions.Sort = "SessionId";
				serverSessionsSources.Sort = "SessionId";

				// An item is kept only if its session is in both the sessions view and the sources
				// view.
				if (serverSessions.Find(item.SessionId) == -1 || serverSessionsSources.Find(item.SessionId) == -1)
					m_Items.RemoveAt(i);
			}
		}

		private DataRow GetSessionSources(decimal sessionId, string type, decimal id)
		{
			var serverSessionsSources = Accessor.GetTable("ELLELIX_SEST_SESSIONS_SOURCES");

			if (serverSessionsSources != null)
			{
				// Only the first match is returned. Null means no source of this type and id
				// exists, or GetTable returned null.
				var rows = serverSessionsSources.Select(string.Format("SessionId={0} AND Type='{1}' AND Id={2}", sessionId, type, id));
				if (rows.Length == 0) return null;
				return rows[0];
			}
			return null;
		}

		private DataRow GetSessionInfo(decimal sessionId)
		{
			var serverSessionsInfo = Accessor.GetTable("ELLELIX_SEST_SESSIONS_INFO");

			if (serverSessionsInfo != null)
			{
				var rows = serverSessionsInfo.Select(string.Format("SessionId={0}", sessionId));
				if (rows.Length == 0) return null;
				return rows[0];
			}
			return null;
		}

		/// <summary>
		/// Provede update jedné položky v panelu sessions-created streams.
		/// </summary>
		private void GetSessionItem(DataRow serverSession, DataRow serverSessionSource)
		{
			bool itemNew = true;

			// An existing item is refilled in place so the bound object stays the same. Only a
			// session without an item gets a new one appended.
			for (int i = 0; i < m_Items.Count; i++)
			{
				SessionsListItem item = (SessionsListItem)m_Items[i];

				if (item.SessionId == (decimal)serverSession["SessionId"]) // item je ok
				{
					itemNew = false;
					item.Refill(serverSession, serverSessionSource);
					break;
				}
			}

			if (itemNew)
			{
				SessionsListItem item = new SessionsListItem(this);
				item.Refill(serverSession, serverSessionSource);
				m_Items.Add(item);
			}
		}

		protected override void Exit()
		{ }
	}
}

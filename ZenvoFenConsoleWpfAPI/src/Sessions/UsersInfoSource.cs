/*
 * Raises a red header warning about streams from another client when the current user's
 * FreerideState is ACTIVE, the local session is inactive and nothing is playing. Init registers
 * the users info view for ConsoleMain.m_ActUserId and the local session view. Each data change
 * recomputes the flag and raises the header change.
 */
using System.Data;
using Wrapper;

namespace ZenvoFenConsoleWpfAPI.Sessions
{
	public class UsersInfoSource : DbWpfCommonSource
	{
		private bool oldVisible;

		public UsersInfoSource(DbWpfView view) : base(view)
		{}

		public void Init(int locSession)
		{
			base.Init();

			AddDataView(m_View.AddNeededPar("ELLELIX_SRVT_USERS_INFO", ZenvoFenConsoleWpfAPI.Main.ConsoleMain.m_ActUserId.ToString(),
				"FreerideState"), "UsersInfo", true,
				"FreerideState", typeof(string));
			AddDataView(locSession, "LocSession", true,
				"Flags_ACTIVE", typeof(bool));
			oldVisible = false;
		}

		public override void DbDataChanged(SetDataEvent e)
		{
			DataView UsersInfo = GetDataView("UsersInfo");
			DataView LocSession = GetDataView("LocSession");

			bool locVisible = false;
			// Only rows from the users info or local session tables recompute the flag, and other
			// tables keep the last result. Empty views, playback or an event without a row hide
			// the warning.
			if (UsersInfo != null && UsersInfo.Count > 0 && 
				LocSession != null && LocSession.Count > 0 &&
				!ZenvoFenConsoleWpfAPI.Main.ConsoleMain.m_ActIsPlaying &&
				e != null && e.m_Row != null)
				locVisible = e.m_Row.Table.TableName == "ELLELIX_SRVT_USERS_INFO" || e.m_Row.Table.TableName == "loc_ELLELIX_SEST_SESSIONS"
					? !(bool)LocSession[0]["Flags_ACTIVE"] && UsersInfo[0]["FreerideState"].ToString() == "ACTIVE"
					: oldVisible;

			ZenvoFenConsoleWpfAPI.Main.ConsoleMain.OnConsoleModeSetHeaderChanged(
				locVisible ? CommonUtils.National.GetText("PLAYER_USER_STREAMS_FROM_ANOTHER_CLIENT") : "",
				locVisible ? System.Windows.Media.Brushes.Red : System.Windows.Media.Brushes.Black);

			oldVisible = locVisible;
		}

		protected override void Exit()
		{ }
	}
}

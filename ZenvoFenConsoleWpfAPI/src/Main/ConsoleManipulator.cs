/*
 * Drives the console's top-level flow: it looks up the authorized user, picks a role and switches
 * between the roles view and the session views. Init asks for the user and continues in
 * AuthorizedDone, which either logs out or calls SolveRoles. SolveRoles queues database reads
 * whose completion, SolveRolesCacheDone, either applies the stored role automatically or shows the
 * chooser. SetMode records the mode in ConsoleMain.m_ActMode. Logout and Close read that value to
 * decide whether sessions must be deactivated first. For session modes, data preparation continues
 * in PrapareDbDataDone, which saves the database and then shows the user view.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace ZenvoFenConsoleWpfAPI.Main
{
    using CommonUtils;
    using CommonUtils.WpfNavigator;
    using ZenvoFenUtils;
    using ZenvoFenConsoleWpfAPI.Sessions;
    using ZenvoFenConsoleWpfAPI.Roles;
    using Wrapper;

    public class ConsoleManipulator
    {
        /// <summary>
        /// Shows and hides views by unique key; SetAct and CloseAct go through it.
        /// </summary>
        public WpfNavigator m_Navigator;

        /// <summary>
        /// Raised at the end of every SetMode call, after the roles view is shown or session data
        /// preparation has been requested.
        /// </summary>
        public event ConsoleModeChanged ModeChanged;

        /// <summary>
        /// Raised only from PrapareDbDataDone, after the database save callback has shown the user
        /// view.
        /// </summary>
        public event EventHandler DatabaseDataPrepared;

        /// <summary>
        /// Callback kept by GoBackToRolesMode and invoked once sessions are deactivated; a second
        /// call made before that happens replaces it.
        /// </summary>
        private Wrapper.WrapperVoidDel m_BackToRolesDone;
        public DbAccessor m_Accessor;

        /// <summary>
        /// Role taken from the stored preference in SolveRolesCacheDone; SetRole applies it through
        /// SetMode.
        /// </summary>
        private ConsoleMode m_SelectedRole;

        public ConsoleManipulator()
        {
            m_Navigator = new WpfNavigator();
            m_Accessor = new DbAccessor();
        }

        private void SetRole()
        {
            SetMode(m_SelectedRole);
        }
        private void LogoutRole()
        {
            ConsoleMain.LogoutDone();
        }
        private void SetRoleChooser()
        {
            SetMode(ConsoleMode.Roles);
        }

        /// <summary>
        /// Entry point of the login flow; the answer arrives asynchronously in AuthorizedDone.
        /// </summary>
        public void Init()
        {
            ZenvoFenUtils.Main.GetActualAuthorizedUser(WrapperMain.ActualUser, new ZenvoFenUtils.Main.GetActualAuthorizedUserDoneDel(AuthorizedDone));
        }

        /// <summary>
        /// The cast throws InvalidCastException if the navigator returns a view of another type.
        /// </summary>
        private void SetAct(string uniqueKey)
        {
            DbWpfViewDef view = (DbWpfViewDef)m_Navigator.Show(uniqueKey);
        }

        public void SetMode(ConsoleMode mode)
        {
            SetMode(mode, null);
        }
        /// <summary>
        /// The mode is recorded before the switch, so Logout and Close see the new mode even while
        /// session data is still being prepared.
        /// </summary>
        public void SetMode(ConsoleMode mode, object param)
        {
            ConsoleMain.m_ActMode = mode;

            switch (mode)
            {
                case ConsoleMode.Roles:
                    SetAct("KEY_ROLES");
                    break;
                case ConsoleMode.FREE_RIDE:
                case ConsoleMode.USER:
                case ConsoleMode.VIRTUAL_INPUT:
                    // Every session mode passes its own name as a string, together with the
                    // current user, virtual input and the saved microphone, listening-in and
                    // panel-delay preferences. Completion continues in PrapareDbDataDone.
                    ConsoleMain.Parametr = mode.ToString();
                    SessionMain.PrepareSessionsDbData(new WrapperVoidDel(PrapareDbDataDone), mode.ToString(), ConsoleMain.m_ActUserId, ConsoleMain.m_ActVirtInputId, ConsoleMain.m_UserPref.m_SelectedMicName, ConsoleMain.m_UserPref.m_SelectedMicId, ConsoleMain.m_UserPref.m_SelectedListeningInName, ConsoleMain.m_UserPref.m_SelectedListeningInId, ConsoleMain.m_UserPref.m_SelectedListeningInVolume, ConsoleMain.m_UserPref.m_PanelDelay);
                    break;
            }
            if (ModeChanged != null)
                ModeChanged(mode);
        }

        /// <summary>
        /// A result counts only when the name is non-empty and the id is not -1. Otherwise any user
        /// already set stays in place. For example, ("", 5) is ignored, and if
        /// ConsoleMain.m_ActUserId is still -1 the user is reported as not found and logged out.
        /// </summary>
        private void AuthorizedDone(string name, decimal id)
        {
            if (!string.IsNullOrEmpty(name) && id != -1)
            {
                ConsoleMain.SetActUser(name, id);
            }

            if (ConsoleMain.m_ActUserId == -1)
            {
                ZenvoFenUtils.Main.UserNotFound(WrapperMain.ActualUser);
                Logout();
                return;
            }

            SolveRoles();
        }

        /// <summary>
        /// In Roles mode session deactivation is skipped; in any other mode, logout waits for the
        /// deactivation callback.
        /// </summary>
        public void Logout()
        {
            if (ConsoleMain.m_ActMode != ConsoleMode.Roles)
                ConsoleMain.DeactivateSessions(new WrapperVoidDel(LogoutDone));
            else
                LogoutDone();
        }
        private void LogoutDone()
        {
            LogoutRole();
        }
        /// <summary>
        /// Follows the same rule as Logout but finishes through CloseDone.
        /// </summary>
        internal void Close()
        {
            if (ConsoleMain.m_ActMode != ConsoleMode.Roles)
                ConsoleMain.DeactivateSessions(new WrapperVoidDel(CloseDone));
            else
                CloseDone();
        }
        public void CloseDone()
        {
            ConsoleMain.CloseDone();
        }
        public void GoBackToRolesMode(Wrapper.WrapperVoidDel done)
        {
            m_BackToRolesDone = done;
            ConsoleMain.DeactivateSessions(new WrapperVoidDel(DeactivateSessionsDone));
        }
        /// <summary>
        /// Runs three asynchronous steps in order: local destinations are prepared for the stored
        /// session id, then the database is saved, then the user view is shown and
        /// DatabaseDataPrepared is raised. Neither the task nor the save flag is examined.
        /// </summary>
        public void PrapareDbDataDone()
        {
            ZenvoFenUtils.DestinationsUtils.PrepareLocDestinations(ConsoleMain.m_UserPref.m_SessionId,
                (DbXmlTask tsk) =>
                {
                    ConsoleMain.SaveDb((bool val) =>
                    {
                        SetAct("KEY_USER");
                        if (DatabaseDataPrepared != null) DatabaseDataPrepared(this, EventArgs.Empty);
                    });
                });
        }
        private void DeactivateSessionsDone()
        {
            // SetMode switches to the roles view and raises ModeChanged before the caller's
            // callback runs.
            ConsoleMain.m_Manipulator.SetMode(ConsoleMode.Roles, true);
            if (m_BackToRolesDone != null)
                m_BackToRolesDone();
        }

        internal void CloseAct()
        {
            m_Navigator.Hide();
        }
        #region SolveRoles
        /// <summary>
        /// The reads are queued between Begin and End. The accessor then calls SolveRolesCacheDone,
        /// which reads the tables back through GetTable. The three reads cover virtual input names,
        /// virtual-input-to-user links and the current user's row.
        /// </summary>
        public void SolveRoles()
        {
            m_Accessor.Begin(SolveRolesCacheDone);
            m_Accessor.ReadColumns("ELLELIX_SRVT_VIRTUAL_INPUTS", "pName");
            m_Accessor.ReadColumns("ELLELIX_SRVT_VIRTUAL_INPUTS_USERS", "UserId");
            m_Accessor.ReadRows("ELLELIX_SRVT_USERS", ConsoleMain.m_ActUserId.ToString());
            m_Accessor.End();
        }
        private void SolveRolesCacheDone()
        {
            // The preference is keyed by server host and user id. It is null if none has been
            // stored, and the method then drops straight to the chooser at the end.
            UserRolePref pref = ZenvoFenConsoleWpfAPI.Roles.RolesStorage.m_ActRolesPref.GetStoredRole(ConsoleMain.m_ActServerHost, ConsoleMain.m_ActUserId);
            ConsoleMain.m_UserRolePref = pref;
            DbDataTable vitInputs = m_Accessor.GetTable("ELLELIX_SRVT_VIRTUAL_INPUTS_USERS");
            // The links are filtered to the current user. Whether any remain decides later whether
            // the chooser is still worth showing after a failed auto-select.
            System.Data.DataRow[] vitInputs1 = vitInputs.Select("UserId=" + ConsoleMain.m_ActUserId.ToString());
            bool userHasVirtInputs = vitInputs1.Length > 0;
            bool foundVitInput = false;
            if (pref != null)
            {
                System.Data.DataRow actUserRow = GetActUserRow(ConsoleMain.m_ActUserId);
                // Auto-selection needs the flag to be set and the user row to be present.
                // Otherwise the role chooser is shown.
                if (pref.m_AutoSelectRole && actUserRow != null)
                {
                    m_SelectedRole = pref.m_SelectedRoleType;
                    switch (m_SelectedRole)
                    {
                        case ConsoleMode.FREE_RIDE:
                            // This expects the permission column to hold a non-null bool; the cast
                            // throws on DBNull.
                            if ((bool)actUserRow["Flags_FREE_RIDE_PERMITTED"] == true)
                            {
                                SetRole();
                                return;
                            }
                            break;
                        case ConsoleMode.USER:
                            if ((bool)actUserRow["Flags_USER_INPUT_PERMITTED"] == true)
                            {
                                SetRole();
                                return;
                            }
                            break;
                        case ConsoleMode.VIRTUAL_INPUT:
                            {
                                // The stored virtual input must still be linked to this user,
                                // compared by VirtualInputId.
                                foreach (System.Data.DataRow row in vitInputs1)
                                {
                                    if ((decimal)row["VirtualInputId"] == pref.m_SelectedVirtInputId)
                                    {
                                        foundVitInput = true;
                                        break;
                                    }
                                }
                                if (foundVitInput)
                                {
                                    DbDataTable virtInps = m_Accessor.GetTable("ELLELIX_SRVT_VIRTUAL_INPUTS");
                                    // Converts the table to entities only to look up the display
                                    // name. If no entity matches, the name is empty but the role
                                    // is still applied.
                                    List<NetSpeaker.DatabaseModel.Entities.ELLELIX_SRVT_VIRTUAL_INPUTS_Entity> inputs1 = NetSpeaker.DatabaseModel.DatabaseManager.Instance.CreateEntities<NetSpeaker.DatabaseModel.Entities.ELLELIX_SRVT_VIRTUAL_INPUTS_Entity>(virtInps);
                                    NetSpeaker.DatabaseModel.Entities.ELLELIX_SRVT_VIRTUAL_INPUTS_Entity act2 = inputs1.FirstOrDefault(vi => vi.VirtualInputId == pref.m_SelectedVirtInputId);
                                    {
                                        ConsoleMain.m_ActVirtInputId = pref.m_SelectedVirtInputId;
                                        ConsoleMain.m_ActVirtualInputName = act2 != null ? act2.Name : string.Empty;
                                        SetRole();
                                        return;
                                    }
                                }
                            }
                            break;
                    }
                    // Separate messages distinguish a virtual input that is no longer linked from
                    // a role whose permission flag is off.
                    if (m_SelectedRole == ConsoleMode.VIRTUAL_INPUT && !foundVitInput)
                    {
                        ZenvoFenUtils.ErrorDialog.Show(false, National.GetText("COMMON_ERROR"), National.GetText("ROLE_CHOOSER_ERROR_NO_ROLE_HEADER"), string.Format(National.GetText("ROLE_CHOOSER_ERROR_NO_SEL_VIRT_INPUT_ROLE_REMARKS"), ConsoleMain.m_ActUser), null, false);
                    }
                    else
                    {
                        ZenvoFenUtils.ErrorDialog.Show(false, National.GetText("COMMON_ERROR"), National.GetText("ROLE_CHOOSER_ERROR_NO_ROLE_HEADER"), string.Format(National.GetText("ROLE_CHOOSER_ERROR_NO_SEL_ROLE_REMARKS"), ConsoleMain.m_ActUser, National.GetText("ROLE_NAME_" + m_SelectedRole.ToString())), null, false);
                    }
                    // Auto-select is switched off so the failed choice is not retried
                    // automatically. This changes the in-memory preference only; nothing here
                    // writes it to disk.
                    ZenvoFenConsoleWpfAPI.Roles.RolesStorage.m_ActRolesPref.DisableAutoSelectRole(ConsoleMain.m_ActServerHost, ConsoleMain.m_ActUserId);
                    // The chooser is shown if any role remains possible: free ride, user input or
                    // at least one linked virtual input. Otherwise the user is logged out.
                    if ((bool)actUserRow["Flags_FREE_RIDE_PERMITTED"] == true || (bool)actUserRow["Flags_USER_INPUT_PERMITTED"] == true || userHasVirtInputs)
                        SetRoleChooser();
                    else
                    {
                        LogoutRole();
                    }
                    return;
                }
            }
            // Reached when no preference is stored, auto-select is off or the user row is missing.
            SetRoleChooser();
        }

        /// <summary>
        /// Returns the first row whose UserId matches, or null when the table is absent or no row
        /// matches.
        /// </summary>
        private System.Data.DataRow GetActUserRow(decimal id)
        {
            DbDataTable users = m_Accessor.GetTable("ELLELIX_SRVT_USERS");
            if (users == null)
                return null;
            System.Data.DataRow[] rows = users.Select("UserId=" + id.ToString());
            if (rows.Length <= 0)
                return null;
            return rows[0];
        }
        #endregion
    }
}

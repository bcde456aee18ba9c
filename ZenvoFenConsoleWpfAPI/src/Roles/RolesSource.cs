/*
 * Builds the list of roles the current user may take from three data views. The user row's
 * permission flags add the free ride and user input roles, and each virtual input linked to the
 * user adds one virtual-input role. The list is rebuilt from scratch on every database change, and
 * DbRefreshed fires afterwards, even when the user row is missing and the list stays empty.
 * RoleAutoSelect is read from the stored role preference for the current server and user.
 */
using System;
using System.Data;
using System.Windows;

namespace ZenvoFenConsoleWpfAPI.Roles
{
    using ZenvoFenConsoleWpfAPI.Main;
    using Wrapper;

    /// <summary>
    /// Roles the logged user may take: free ride, user input and his virtual inputs (device's tables).
    /// </summary>
    public class RolesSource : DbWpfCommonSource
    {
        public static readonly DependencyProperty RoleAutoSelectProperty =
            DependencyProperty.Register("RoleAutoSelect", typeof(bool), typeof(RolesSource), new UIPropertyMetadata(false));
        public bool RoleAutoSelect
        {
            get { return (bool)GetValue(RoleAutoSelectProperty); }
            set { SetValue(RoleAutoSelectProperty, value); }
        }

        public delegate void DbRefreshedDel();
        public event DbRefreshedDel DbRefreshed;

        public DbWpfCollection m_Items;

        public RolesSource(DbWpfView view) : base(view)
        {
            m_Items = new DbWpfCollection();
        }

        public void Init(int virtInputs, int virtInputsUsers, int srvUser, int srvUsersInfo)
        {
            base.Init();
            AddDataView(virtInputs, "VirtInputs", true, "pName", typeof(string));
            AddDataView(virtInputsUsers, "VirtInputsUsers", true, "UserId", typeof(decimal));
            AddDataView(srvUser, "User", true, new DbAssignColumn("Flags_FREE_RIDE_PERMITTED", typeof(bool)),
                new DbAssignColumn("Flags_USER_INPUT_PERMITTED", typeof(bool)));
            m_Items.Clear();
            // Data points at m_Items itself, so bindings see the list being cleared and refilled
            // in place.
            Data = m_Items;
            UserRolePref pref = RolesStorage.m_ActRolesPref.GetStoredRole(ConsoleMain.m_ActServerHost, ConsoleMain.m_ActUserId);
            // Without a stored preference, auto-select is off.
            RoleAutoSelect = pref != null && pref.m_AutoSelectRole;
        }

        public override void DbDataChanged(SetDataEvent e)
        {
            m_Items.Clear();
            DataRow user = GetDataRow("User");
            if (user != null)
            {
                // The order of the checks sets the list order: free ride first, then user input,
                // then virtual inputs.
                if ((bool)user["Flags_FREE_RIDE_PERMITTED"])
                    m_Items.Add(new RoleItem(this, ConsoleMode.FREE_RIDE, -1, ""));
                if ((bool)user["Flags_USER_INPUT_PERMITTED"])
                    m_Items.Add(new RoleItem(this, ConsoleMode.USER, -1, ""));
                DataView inputs = GetDataView("VirtInputs");
                DataView inputsUsers = GetDataView("VirtInputsUsers");
                if (inputs != null && inputsUsers != null)
                {
                    // Joins the user's link rows to the input rows by VirtualInputId. A link with
                    // no matching input adds nothing, and each matching pair adds one role; links
                    // to inputs 3 and 5, for example, give two roles.
                    foreach (DataRowView inputUser in inputsUsers)
                    {
                        foreach (DataRowView input in inputs)
                        {
                            if ((decimal)input["VirtualInputId"] == (decimal)inputUser["VirtualInputId"])
                                m_Items.Add(new RoleItem(this, ConsoleMode.VIRTUAL_INPUT, (decimal)input["VirtualInputId"], input["pName"].ToString()));
                        }
                    }
                }
            }
            // Fires after the list has been refilled, so handlers see the final items.
            if (DbRefreshed != null)
                DbRefreshed();
        }

        protected override void Exit()
        {
            // Clearing the items on exit leaves no roles from the previous data in the list.
            m_Items.Clear();
        }
    }
}

/*
 * Code-behind for the role selection view; it feeds a shared RolesSource and writes the user's
 * choice back to role storage. The constructor installs a new RolesSource in
 * ConsoleMain.m_RolesSource. Init registers the four data sets the source needs, filtered to the
 * current user, then binds controls and loads the stored preference. When the source refreshes,
 * the view toggles between the list and the error text and re-selects the stored role. Accepting a
 * role switches the console mode and persists the selection. Toggling auto-select persists it
 * immediately.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace ZenvoFenConsoleWpfAPI.Roles
{
    using CommonUtils;
    using ZenvoFenConsoleWpfAPI.Main;
    using Wrapper;

    /// <summary>
    /// Interaction logic for RoleChooser.xaml
    /// </summary>
    public partial class RoleChooser : Wrapper.DbWpfView
    {
        /// <summary>
        /// Handles returned by AddNeededPar; RolesSource.Init receives them to tell the four data
        /// sets apart.
        /// </summary>
        private int m_VirtInputs, m_VirtInputsUsers, m_SrvUser, m_SrvUsersInfo;

        /// <summary>
        /// Stored preference read at the end of Init; it may be null. SetSelectedRole uses it to
        /// preselect a row, and the auto-select handler updates it.
        /// </summary>
        private UserRolePref m_UserRolePref;

        public RoleChooser()
        {
            this.InitializeComponent();
            // Each new chooser replaces the shared source held in ConsoleMain.
            ConsoleMain.m_RolesSource = new RolesSource(this);
        }

        #region BaseView
        public override void Init()
        {
            National.OnLanguageChanged += new National.LanguageChanged(National_OnLanguageChanged);
            m_VirtInputs = AddNeededPar("ELLELIX_SRVT_VIRTUAL_INPUTS", "", "pName");
            // The filters use the current user id, so Init must run after ConsoleMain has the user
            // set.
            m_VirtInputsUsers = AddNeededPar("ELLELIX_SRVT_VIRTUAL_INPUTS_USERS", "", "", "UserId=" + ZenvoFenConsoleWpfAPI.Main.ConsoleMain.m_ActUserId.ToString());
            m_SrvUser = AddNeededPar("ELLELIX_SRVT_USERS", "", "", "UserId=" + ZenvoFenConsoleWpfAPI.Main.ConsoleMain.m_ActUserId.ToString());
            m_SrvUsersInfo = AddNeededPar("ELLELIX_SRVT_USERS_INFO", ZenvoFenConsoleWpfAPI.Main.ConsoleMain.m_ActUserId.ToString(), "FreerideState");

            ConsoleMain.m_RolesSource.Init(m_VirtInputs, m_VirtInputsUsers, m_SrvUser, m_SrvUsersInfo);
            // User edits and database changes share one handler, which reacts only to the
            // auto-select property.
            ConsoleMain.m_RolesSource.UserPropertyChanged += new DbWpfCommonSource.PropertyChangedDel(m_RolesSource_UserPropertyChanged);
            ConsoleMain.m_RolesSource.DbPropertyChanged += new DbWpfCommonSource.PropertyChangedDel(m_RolesSource_UserPropertyChanged);
            ConsoleMain.m_RolesSource.DbRefreshed += new RolesSource.DbRefreshedDel(m_RolesSource_DbRefreshed);
            ConsoleMain.m_RolesSource.SetDataContext(this.lvRoles);
            ConsoleMain.m_RolesSource.SetDataContext(this.chbAutoSelectRole);
            ConsoleMain.m_RolesSource.SetDataContext(this.tbRolesError);

            this.lvRoles.ItemsSource = (System.Collections.IEnumerable)ConsoleMain.m_RolesSource.Data;

            AddSource(ConsoleMain.m_RolesSource);

            // If no preference is found here, SetSelectedRole falls back to the first row.
            m_UserRolePref = ZenvoFenConsoleWpfAPI.Roles.RolesStorage.m_ActRolesPref.GetStoredRole(ConsoleMain.m_ActServerHost, ConsoleMain.m_ActUserId);
        }

        private void National_OnLanguageChanged(string lang_id)
        {
            // Every item is expected to be a RoleItem; any other entry would make the as-cast
            // yield null and the SetTexts call throw.
            for (int i = 0; i < ConsoleMain.m_RolesSource.m_Items.Count; i++)
            {
                RoleItem item = ConsoleMain.m_RolesSource.m_Items[i] as RoleItem;
                item.SetTexts();
            }
            this.tbRolesError.Text = string.Format(National.GetText("ROLE_CHOOSER_ERROR_NO_ROLE_REMARKS"), ConsoleMain.m_ActUser);
        }

        private void m_RolesSource_DbRefreshed()
        {
            // An empty role list shows the error text instead of the list and disables accepting
            // and auto-select.
            this.tbRolesError.Visibility = ConsoleMain.m_RolesSource.m_Items.Count == 0 ? Visibility.Visible : Visibility.Hidden;
            this.lvRoles.Visibility = ConsoleMain.m_RolesSource.m_Items.Count == 0 ? Visibility.Hidden : Visibility.Visible;
            this.btnAcceptRole.IsEnabled = ConsoleMain.m_RolesSource.m_Items.Count > 0;
            this.chbAutoSelectRole.IsEnabled = ConsoleMain.m_RolesSource.m_Items.Count > 0;
            SetSelectedRole();
        }
        /// <summary>
        /// Writes the new flag back to the source and mirrors it into the cached preference. The
        /// current selection is then persisted at once.
        /// </summary>
        private void m_RolesSource_UserPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            if (e.Property == RolesSource.RoleAutoSelectProperty)
            {
                ConsoleMain.m_RolesSource.SetValue(e.Property, e.NewValue);
                if (m_UserRolePref != null)
                {
                    m_UserRolePref.m_AutoSelectRole = (bool)e.NewValue;
                }
                // GetSelectedRole also updates ConsoleMain's current virtual input when a virtual
                // input row is selected. StoreActRole itself takes the role and virtual input from
                // the selected row.
                StoreActRole(GetSelectedRole(), ConsoleMain.m_ActVirtInputId);
            }
        }
        
        private void AcceptRole()
        {
            // With no roles there is nothing to choose, so only an error dialog is shown and
            // nothing is stored.
            if (ConsoleMain.m_RolesSource.m_Items.Count == 0)
            {
                CommonUtils.ErrorDialog.Show(false, CommonUtils.National.GetText("COMMON_APP_NAME") + " : " + CommonUtils.National.GetText("COMMON_ERROR"),
                                                    CommonUtils.National.GetText("ROLE_CHOOSER_ERROR_NO_ROLE_HEADER"), 
                                                    string.Format(CommonUtils.National.GetText("ROLE_CHOOSER_ERROR_NO_ROLE_REMARKS"), ConsoleMain.m_ActUser), 
                                                    null);
                return;
            }
            // SelectRole runs first as the argument, so the mode switch starts before the
            // selection is saved.
            StoreActRole(SelectRole(), ConsoleMain.m_ActVirtInputId);
        }
        /// <summary>
        /// Stores only when a row is selected. StoreUserRole updates or creates the entry for the
        /// current host and user, and SaveSettings then writes Roles.xml.
        /// </summary>
        private void StoreActRole(ConsoleMode roleType, decimal virtInputId)
        {
            RoleItem item = null;
            if (this.lvRoles.SelectedIndex > -1 && this.lvRoles.SelectedIndex < this.lvRoles.Items.Count)
            {
                item = this.lvRoles.Items[this.lvRoles.SelectedIndex] as RoleItem;
                ZenvoFenConsoleWpfAPI.Roles.RolesStorage.m_ActRolesPref.StoreUserRole(ConsoleMain.m_RolesSource.RoleAutoSelect, item.ItemMode, item.VirtInputId);

                ZenvoFenConsoleWpfAPI.Roles.RolesStorage.SaveSettings();
            }
        }

        /// <summary>
        /// Roles stands for no selection, in which case the mode is left unchanged.
        /// </summary>
        public ConsoleMode SelectRole()
        {
            ConsoleMode role = GetSelectedRole();
            if (role != ConsoleMode.Roles)
            {
                ZenvoFenConsoleWpfAPI.Main.ConsoleMain.m_Manipulator.SetMode(role);
            }
            return role;
        }
        /// <summary>
        /// The bounds check guards the index against a list that has changed. For a virtual input
        /// row, ConsoleMain's current virtual input id and name are set as a side effect.
        /// </summary>
        public ConsoleMode GetSelectedRole()
        {
            if (this.lvRoles.SelectedIndex > -1 && this.lvRoles.SelectedIndex < this.lvRoles.Items.Count)
            {
                RoleItem item = this.lvRoles.Items[this.lvRoles.SelectedIndex] as RoleItem;
                if (item.ItemMode == ConsoleMode.VIRTUAL_INPUT)
                {
                    ConsoleMain.m_ActVirtInputId = item.VirtInputId;
                    ConsoleMain.m_ActVirtualInputName = item.VirtInputName;
                }
                return item.ItemMode;
            }
            return ConsoleMode.Roles;
        }
        /// <summary>
        /// Picks the first row whose mode matches the stored role; virtual input rows must also
        /// match the stored id. For example, with stored VIRTUAL_INPUT id 7 and rows FREE_RIDE,
        /// VIRTUAL_INPUT 3, VIRTUAL_INPUT 7, the index is 2. With no match the first row is
        /// selected, if there is one.
        /// </summary>
        private void SetSelectedRole()
        {
            int index = -1;
            for (int i = 0; i < ConsoleMain.m_RolesSource.m_Items.Count; i++)
            {
                RoleItem setRoleItem = ConsoleMain.m_RolesSource.m_Items[i] as RoleItem;
                if (m_UserRolePref != null && setRoleItem.ItemMode == m_UserRolePref.m_SelectedRoleType)
                {
                    if (setRoleItem.ItemMode == ConsoleMode.VIRTUAL_INPUT)
                    {
                        if (setRoleItem.VirtInputId == m_UserRolePref.m_SelectedVirtInputId)
                        {
                            index = i;
                            break;
                        }
                    }
                    else
                    {
                        index = i;
                        break;
                    }
                }
            }
            
            if (index == -1)
            {
                if (ConsoleMain.m_RolesSource.m_Items.Count > 0)
                    this.lvRoles.SelectedIndex = 0;
            }
            else
            {
                this.lvRoles.SelectedIndex = index;
            }
        }
        #endregion

        #region Handlers
        /// <summary>
        /// The accept command is always enabled; AcceptRole itself handles an empty list.
        /// </summary>
        private void AcceptRoleCommandBinding_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.Handled = true;
            e.CanExecute = true;
        }
        private void AcceptRoleCommandBinding_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            AcceptRole();
        }
        #endregion
    }
}

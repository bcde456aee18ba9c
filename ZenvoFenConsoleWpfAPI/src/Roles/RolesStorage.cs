/*
 * Keeps per-user role preferences in memory and in Roles.xml under the application's config path.
 * RolesStorage.Init stores the AppStorage and loads the file, so it must run before LoadSettings
 * or SaveSettings. RolesPref holds a list of UserRolePref entries, each keyed by server host and
 * user id. Storing, lookup and disabling auto-select change only the in-memory list until
 * SaveSettings is called.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;

namespace ZenvoFenConsoleWpfAPI.Roles
{
    using CommonUtils;
    using ZenvoFenUtils;
    using ZenvoFenConsoleWpfAPI.Main;
    using Wrapper;

    public static class RolesStorage
    {
        public const string m_IniFileName = "Roles.xml";
        public static RolesPref m_ActRolesPref;

        public static CommonUtils.AppStorage m_ConfigStorage;

        public static void Init(CommonUtils.AppStorage storage)
        {
            // Creating the directory first ensures the file path used by later saves exists.
            if (!Directory.Exists(storage.GetConfigPath()))
                Directory.CreateDirectory(storage.GetConfigPath());
            m_ConfigStorage = storage;
            LoadSettings();
        }

        public static void LoadSettings()
        {
            // The result is written through ref into m_ActRolesPref.
            Serializer.Deserialize<RolesPref>(m_ConfigStorage.GetConfigFilePath(m_IniFileName), ref m_ActRolesPref);
        }
        public static void SaveSettings()
        {
            Serializer.Serialize<RolesPref>(m_ConfigStorage.GetConfigFilePath(m_IniFileName), m_ActRolesPref);
        }
    }

    [Serializable]
    public class RolesPref
    {
        public List<UserRolePref> m_Roles;
        public RolesPref()
        {
            m_Roles = new List<UserRolePref>();
        }

        /// <summary>
        /// The entry is keyed by ConsoleMain's current host and user rather than by parameters. The
        /// first match is updated, or a new entry is appended. The entry also becomes
        /// ConsoleMain.m_UserRolePref.
        /// </summary>
        public void StoreUserRole(bool autoSelectRole, ConsoleMode selectedRole, decimal selectedVirtInputId)
        {
            UserRolePref pref = null;
            foreach (UserRolePref storedRole in m_Roles)
            {
                if (storedRole.m_ServerHost == ConsoleMain.m_ActServerHost && storedRole.m_UserId == ConsoleMain.m_ActUserId)
                {
                    pref = storedRole;
                    break;
                }
            }
            if (pref == null)
            {
                pref = new UserRolePref();
                m_Roles.Add(pref);
            }
            pref.m_AutoSelectRole = autoSelectRole;
            pref.m_SelectedRoleType = selectedRole;
            pref.m_SelectedVirtInputId = selectedVirtInputId;
            pref.m_ServerHost = ConsoleMain.m_ActServerHost;
            pref.m_UserId = ConsoleMain.m_ActUserId;
            ConsoleMain.m_UserRolePref = pref;
        }
        /// <summary>
        /// Returns the first entry matching host and user, or null.
        /// </summary>
        public UserRolePref GetStoredRole(string actServerHost, decimal actUserId)
        {
            foreach (UserRolePref role in m_Roles)
            {
                if (role.m_ServerHost == actServerHost && role.m_UserId == actUserId)
                    return role;
            }
            return null;
        }
        /// <summary>
        /// Clears the flag on every matching entry, not just the first.
        /// </summary>
        public void DisableAutoSelectRole(string actServerHost, decimal actUserId)
        {
            foreach (UserRolePref role in m_Roles)
            {
                if (role.m_ServerHost == actServerHost && role.m_UserId == actUserId)
                    role.m_AutoSelectRole = false;
            }
        }
    }

    [Serializable]
    public class UserRolePref
    {
        public string m_ServerHost;
        public decimal m_UserId;
        public bool m_AutoSelectRole;
        public ConsoleMode m_SelectedRoleType;
        public decimal m_SelectedVirtInputId;
        public bool m_Mp3View;
        public bool m_DestView;

        /// <summary>
        /// A new entry defaults to FREE_RIDE with auto-select off and virtual input id -1.
        /// </summary>
        public UserRolePref()
        {
            m_AutoSelectRole = false;
            m_SelectedRoleType = ConsoleMode.FREE_RIDE;
            m_SelectedVirtInputId = -1;
            m_Mp3View = false;
            m_DestView = false;
        }
    }
}

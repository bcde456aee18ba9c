/*
 * Resolves configuration and data locations for a Windows application, letting per-machine
 * registry values override the defaults given to the AppStorage base. The override key is
 * Software\company\product\app\ followed by the MD5 of the exe name, opened read-only under
 * HKEY_LOCAL_MACHINE. GetConfigPath and GetDataPath return a folder, while GetConfigFilePath and
 * GetDataFilePath return a file path for an id. Both kinds first honour the ExeFolder and
 * WorkingDir storage types. They then use an explicit registry string if one exists. Otherwise
 * they combine the VersionedOnly and CurrentUserOnly DWORD flags with the defaults to choose a
 * base storage type.
 */
using System.IO;
using System.Text;
using Microsoft.Win32;
using System.Security.Cryptography;

using CommonUtils;

namespace WinUtils
{
    public class WinAppStorage : AppStorage
    {
        /// <summary>
        /// The constructor overwrites this initial value with a format built from companyName.
        /// </summary>
        protected readonly string m_RegistryKeyFormat = @"Software\Contoso Systems\{0}\{1}\{2}";
        protected readonly string m_RegistryKey;

        public WinAppStorage(string appExeName, string versionFolder, string version, string companyName,
            string productName, string appName, AppStorageType defaultConfigStorage, AppStorageType defaultDataStorage) :
            base(appExeName, versionFolder, version, companyName, productName, appName, defaultConfigStorage, defaultDataStorage)
        {
            m_RegistryKeyFormat = @"Software\" + companyName + @"\{0}\{1}\{2}";

            // The last key segment is the lowercase hex MD5 of m_AppExeName: 16 hash bytes, each
            // written with "x2", give 32 characters, so each exe name gets its own key.
            MD5 md5 = MD5.Create();
            md5.ComputeHash(Encoding.Default.GetBytes(m_AppExeName));
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < md5.Hash.Length; ++i)
                sb.Append(md5.Hash[i].ToString("x2"));

            // For example, company C, product P and app A give Software\C\P\A\ followed by the 32
            // hex characters.
            m_RegistryKey = string.Format(m_RegistryKeyFormat, m_ProductName, m_AppName, sb.ToString());
        }

        public override string GetConfigFilePath(string id)
        {
            return GetId(id, true);
        }

        public override string GetDataFilePath(string id)
        {
            return GetId(id, false);
        }

        private string GetId(string id, bool config)
        {
            Utils.CheckNullParameters(new Utils.ParamDef[] { new Utils.ParamDef("id", id) });

            // key is null when the subkey does not exist. The overload below then decides from the
            // constructor defaults alone.
            RegistryKey key = GetRootRegistryKey();
            string path = GetId(id, key, config);
            if (key != null) key.Close();
            return path;
        }

        private string GetId(string id, RegistryKey key, bool config)
        {
            // ExeFolder and WorkingDir return before the registry is read. The id is appended here
            // with no separator added, unlike the later branches, which insert
            // Path.DirectorySeparatorChar.
            if (config && m_DefaultConfigStorageType == AppStorageType.ExeFolder)
                return GetExePath() + id;
            if (!config && m_DefaultDataStorageType == AppStorageType.ExeFolder)
                return GetExePath() + id;
            if (config && m_DefaultConfigStorageType == AppStorageType.WorkingDir)
                return GetWorkingDir() + id;
            if (!config && m_DefaultDataStorageType == AppStorageType.WorkingDir)
                return GetWorkingDir() + id;

            string obj = null;
            string path = "";
            bool version = false;

            if (key != null)
            {
                // A non-empty string value named after the id is returned verbatim as the whole
                // file path, with nothing appended.
                if (!string.IsNullOrEmpty(obj = key.GetValue(id) as string))
                    path = obj.ToString();
                else
                {
                    bool versionValue = false;
                    object dwordValue = key.GetValue("VersionedOnly");
                    // The value has to be stored as a DWORD for the (int) unboxing to succeed.
                    // Only the value 1 counts.
                    if (dwordValue != null && (int) dwordValue == 1)
                        versionValue = true;
                    // The registry can only switch versioning on. A default of true with
                    // VersionedOnly set to 0 still gives true.
                    version = versionValue || (config ? m_DefaultConfigStorageVersion : m_DefaultDataStorageVersion);

                    bool currentUserValue = false;
                    dwordValue = key.GetValue("CurrentUserOnly");
                    if (dwordValue != null && (int) dwordValue == 1)
                        currentUserValue = true;
                    bool currentUser = currentUserValue ||
                        (config ? m_DefaultConfigStorageCurrentUser : m_DefaultDataStorageCurrentUser);

                    // The Build methods derive the folder from GetStorageType and do not use id or
                    // setCurrentUser here; the separator and the id are then appended.
                    path = (config ? BuildConfigPath(id, currentUser, version, ref currentUser) :
                        BuildDataPath(id, currentUser, version, ref currentUser)) +
                        Path.DirectorySeparatorChar + id;
                }

                key.Close();
            }
            else
            {
                // With no key, both registry flags stay false, so the result equals the registry
                // branch with neither flag set.
                bool versionValue = false;
                version = versionValue || (config ? m_DefaultConfigStorageVersion : m_DefaultDataStorageVersion);

                bool currentUserValue = false;
                bool currentUser = currentUserValue ||
                    (config ? m_DefaultConfigStorageCurrentUser : m_DefaultDataStorageCurrentUser);

                path = (config ? BuildConfigPath(id, currentUser, version, ref currentUser) :
                    BuildDataPath(id, currentUser, version, ref currentUser)) +
                    Path.DirectorySeparatorChar + id;
            }

            return path;
        }

        private RegistryKey GetRootRegistryKey()
        {
            // Only HKEY_LOCAL_MACHINE is consulted, so the overrides apply to the whole machine.
            // OpenSubKey returns null when the key is missing, and closing localKey leaves the
            // opened subkey usable.
            RegistryKey localKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Default);
            RegistryKey key = localKey.OpenSubKey(m_RegistryKey, false);
            if (localKey != null) localKey.Close();

            return key;
        }

        private string GetPath(RegistryKey key, bool config)
        {
            if (config && m_DefaultConfigStorageType == AppStorageType.ExeFolder)
                return GetExePath();
            if (!config && m_DefaultDataStorageType == AppStorageType.ExeFolder)
                return GetExePath();
            if (config && m_DefaultConfigStorageType == AppStorageType.WorkingDir)
                return GetWorkingDir();
            if (!config && m_DefaultDataStorageType == AppStorageType.WorkingDir)
                return GetWorkingDir();

            string obj = null;
            string path = "";
            bool version = false;

            if (key != null)
            {
                // For folders the override values are named AppConfigStorage and AppDataStorage
                // instead of the id. A non-empty string is returned as the folder.
                if (!string.IsNullOrEmpty(obj = key.GetValue(config ? "AppConfigStorage" : "AppDataStorage") as string))
                    path = obj.ToString();
                else
                {
                    bool versionValue = false;
                    object dwordValue = key.GetValue("VersionedOnly");
                    if (dwordValue != null && (int) dwordValue == 1)
                        versionValue = true;
                    version = versionValue || (config ? m_DefaultConfigStorageVersion : m_DefaultDataStorageVersion);

                    bool currentUserValue = false;
                    dwordValue = key.GetValue("CurrentUserOnly");
                    if (dwordValue != null && (int) dwordValue == 1)
                        currentUserValue = true;
                    bool currentUser = currentUserValue ||
                        (config ? m_DefaultConfigStorageCurrentUser : m_DefaultDataStorageCurrentUser);

                    // id is null because the result is a folder, not a file path.
                    path = config ? BuildConfigPath(null, currentUser, version, ref currentUser) :
                        BuildDataPath(null, currentUser, version, ref currentUser);
                }

                key.Close();
                return path;
            }

            bool ver = false;
            version = ver || (config ? m_DefaultConfigStorageVersion : m_DefaultDataStorageVersion);

            bool cu = false;
            bool curUser = cu || (config ? m_DefaultConfigStorageCurrentUser : m_DefaultDataStorageCurrentUser);

            path = config ? BuildConfigPath(null, curUser, version, ref curUser) :
                BuildDataPath(null, curUser, version, ref curUser);

            return path;
        }

        /// <summary>
        /// Virtual, so a subclass can map the flags to another folder. This version ignores id and
        /// setCurrentUser and lets the base pick the config folder for the storage type.
        /// </summary>
        protected virtual string BuildConfigPath(string id, bool currentUser, bool version, ref bool setCurrentUser)
        {
            return base.GetConfigPath(base.GetStorageType(true, currentUser, version)); 
        }

        protected virtual string BuildDataPath(string id, bool currentUser, bool version, ref bool setCurrentUser)
        {
            return base.GetDataPath(base.GetStorageType(false, currentUser, version));
        }

        private string GetPath(bool config)
        {
            RegistryKey key = GetRootRegistryKey();
            string path = GetPath(key, config);
            if (key != null) key.Close();
            return path;
        }

        /// <summary>
        /// Data and config folders resolve through the same GetPath, with config false or true.
        /// </summary>
        public override string GetDataPath()
        {
            return GetPath(false);
        }

        public override string GetConfigPath()
        {
            return GetPath(true);
        }
    }
}

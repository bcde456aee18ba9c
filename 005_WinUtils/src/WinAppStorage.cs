/*
 * Resolves config and data file paths and folders for a Windows application, letting registry
 * values under the local machine hive override the base class defaults. The constructor fixes one
 * registry key path per application. Each public path method opens that key read-only and walks
 * the same order of choices: a fixed exe or working directory first, then an explicit path stored
 * in the registry, then flags that force versioned or per-user storage. The base class then builds
 * the folder. When the key is absent, only the defaults passed to the constructor decide.
 */
using System;
using System.IO;
using System.Windows.Forms;
using CommonUtils;
using Microsoft.Win32;

namespace WinUtils
{
    public class WinAppStorage
        : AppStorage
    {
        protected readonly string m_RegistryKey;
        /// <summary>
        /// This is only an initial format; the constructor always replaces it with one built from
        /// companyName, leaving three slots for product, app and exe hash.
        /// </summary>
        protected readonly string m_RegistryKeyFormat = @"Software\JALRINIA\{0}\{1}\{2}";

        public WinAppStorage(
            string appExeName, string versionFolder, string version, string companyName, string productName, string appName,
            AppStorageType defaultConfigStorage, AppStorageType defaultDataStorage)
            : base(appExeName, versionFolder, version, companyName, productName, appName, defaultConfigStorage, defaultDataStorage)
        {
            m_RegistryKeyFormat = "Software\\" + companyName + "\\{0}\\{1}\\{2}";

            // The exe name is hashed so the last key segment has a fixed length. Each of MD5's 16
            // bytes becomes two lowercase hex digits, giving 32 characters, with the bytes taken
            // from the system's default encoding.
            System.Security.Cryptography.MD5 md5 = System.Security.Cryptography.MD5.Create();
            md5.ComputeHash(System.Text.Encoding.Default.GetBytes(m_AppExeName));
            System.Text.StringBuilder sBuilder = new System.Text.StringBuilder();
            for (int i = 0; i < md5.Hash.Length; i++)
            {
                sBuilder.Append(md5.Hash[i].ToString("x2"));
            }

            // Yields Software\<companyName>\<product>\<app>\<hash>, relative to the local machine
            // hive.
            m_RegistryKey = String.Format(m_RegistryKeyFormat, m_ProductName, m_AppName, sBuilder.ToString());
        }

        #region Override

        public override string GetConfigFilePath(string id)
        {
            return GetId(id, true);
        }

        public override string GetDataFilePath(string id)
        {
            return GetId(id, false);
        }

        /// <summary>
        /// Rejects a null id, opens the registry key (null when it does not exist) and returns the
        /// resolved full file path.
        /// </summary>
        private string GetId(string id, bool config)
        {
            Utils.CheckNullParameters(
                new Utils.ParamDef("id", id));

            RegistryKey localmachine = GetRootRegistryKey();
            string result = GetId(id, localmachine, config);
            if (localmachine != null)
                localmachine.Close();

            return result;
        }

        private string GetId(string id, RegistryKey key, bool config)
        {
            // Fixed-folder storage types win before any registry lookup; the id is appended to the
            // folder with no separator added here.
            if (config && m_DefaultConfigStorageType == AppStorageType.CurrentDirectory)
                return GetExePath() + id;

            if (!config && m_DefaultDataStorageType == AppStorageType.CurrentDirectory)
                return GetExePath() + id;

            if (config && m_DefaultConfigStorageType == AppStorageType.WorkingDirectory)
                return GetWorkingDir() + id;

            if (!config && m_DefaultDataStorageType == AppStorageType.WorkingDirectory)
                return GetWorkingDir() + id;

            object registryValue = null;
            string exeId = "";
            bool setVersion = false;
            if (key != null)
            {
                // A non-empty string value named after the id is taken as the full path as is,
                // skipping every flag below. A non-string value reads as null and falls through.
                if (!String.IsNullOrEmpty((string)(registryValue = key.GetValue(id) as string)))
                {
                    exeId = registryValue.ToString();
                }
                else
                {
                    bool versionedOnly = false;
                    registryValue = key.GetValue("VersionedOnly");
                    // VersionedOnly and CurrentUserOnly count only when they hold the integer 1,
                    // and a value of another registry type makes the cast throw. Either flag can
                    // only switch its option on: VersionedOnly=1 with a false default still gives
                    // setVersion true, while 0 leaves the default.
                    if ((registryValue != null) && ((int)registryValue == 1))
                    {
                        versionedOnly = true;
                    }
                    setVersion = (versionedOnly || ((config) ? m_DefaultConfigStorageVersion : m_DefaultDataStorageVersion));
                    bool currentUserOnly = false;
                    registryValue = key.GetValue("CurrentUserOnly");
                    if ((registryValue != null) && ((int)registryValue == 1))
                    {
                        currentUserOnly = true;
                    }
                    bool setCurrentUser = (currentUserOnly || ((config) ? m_DefaultConfigStorageCurrentUser : m_DefaultDataStorageCurrentUser));

                    // Builds folder + "\" + id; a built folder C:\Data and id settings.xml give
                    // C:\Data\settings.xml.
                    exeId = (
                        (config)
                        ? BuildConfigPath(id, setCurrentUser, setVersion, ref setCurrentUser)
                        : BuildDataPath(id, setCurrentUser, setVersion, ref setCurrentUser)
                        )
                        + @"\"
                        + id;
                }
                key.Close();
            }
            else
            {
                // Without a registry key, only the constructor defaults choose versioned and
                // per-user storage.
                setVersion = (false || ((config) ? m_DefaultConfigStorageVersion : m_DefaultDataStorageVersion));
                bool setCurrentUser = (false || ((config) ? m_DefaultConfigStorageCurrentUser : m_DefaultDataStorageCurrentUser));

                exeId = (
                    (config)
                    ? BuildConfigPath(id, setCurrentUser, setVersion, ref setCurrentUser)
                    : BuildDataPath(id, setCurrentUser, setVersion, ref setCurrentUser)
                    )
                    + @"\"
                    + id;
            }
            return exeId;
        }

        /// <summary>
        /// Opens the base hive only to reach the subkey. The returned key is read-only and null
        /// when absent, and the caller must close it.
        /// </summary>
        private RegistryKey GetRootRegistryKey()
        {
            RegistryKey localmachine = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Default);
            RegistryKey key = localmachine.OpenSubKey(m_RegistryKey, false);

            if (localmachine != null)
                localmachine.Close();

            return key;
        }

        /// <summary>
        /// Follows the same order as GetId, but an explicit folder comes from the AppConfigStorage
        /// or AppDataStorage value and the result is a folder with no id appended.
        /// </summary>
        private string GetPath(RegistryKey key, bool config)
        {
            if (config && m_DefaultConfigStorageType == AppStorageType.CurrentDirectory)
                return GetExePath();

            if (!config && m_DefaultDataStorageType == AppStorageType.CurrentDirectory)
                return GetExePath();

            if (config && m_DefaultConfigStorageType == AppStorageType.WorkingDirectory)
                return GetWorkingDir();

            if (!config && m_DefaultDataStorageType == AppStorageType.WorkingDirectory)
                return GetWorkingDir();

            object registryValue = null;
            string path = "";
            bool setVersion = false;
            if (key != null)
            {
                if (!String.IsNullOrEmpty((string)(registryValue = key.GetValue(((config) ? "AppConfigStorage" : "AppDataStorage")) as string)))
                {
                    path = registryValue.ToString();
                }
                else
                {
                    bool versionedOnly = false;
                    registryValue = key.GetValue("VersionedOnly");
                    if ((registryValue != null) && ((int)registryValue == 1))
                    {
                        versionedOnly = true;
                    }
                    setVersion = (versionedOnly || ((config) ? m_DefaultConfigStorageVersion : m_DefaultDataStorageVersion));
                    bool currentUserOnly = false;
                    registryValue = key.GetValue("CurrentUserOnly");
                    if ((registryValue != null) && ((int)registryValue == 1))
                    {
                        currentUserOnly = true;
                    }
                    bool setCurrentUser = (currentUserOnly || ((config) ? m_DefaultConfigStorageCurrentUser : m_DefaultDataStorageCurrentUser));

                    // A null id is passed because only the folder is wanted.
                    path = ((config)
                        ? BuildConfigPath(null, setCurrentUser, setVersion, ref setCurrentUser)
                        : BuildDataPath(null, setCurrentUser, setVersion, ref setCurrentUser)
                        );
                }
                key.Close();
            }
            else
            {
                setVersion = (false || ((config) ? m_DefaultConfigStorageVersion : m_DefaultDataStorageVersion));
                bool setCurrentUser = (false || ((config) ? m_DefaultConfigStorageCurrentUser : m_DefaultDataStorageCurrentUser));

                path = ((config)
                    ? BuildConfigPath(null, setCurrentUser, setVersion, ref setCurrentUser)
                    : BuildDataPath(null, setCurrentUser, setVersion, ref setCurrentUser)
                    );
            }
            return path;
        }

        /// <summary>
        /// Overridable hook: the base picks the folder from the storage type formed from the
        /// config, current-user and version flags; id and setCurrentUser are passed through for
        /// overriders.
        /// </summary>
        protected virtual string BuildConfigPath(string id, bool currentUser, bool version, ref bool setCurrentUser)
        {
            return GetConfigPath(GetStorageType(true, currentUser, version));
        }

        protected virtual string BuildDataPath(string id, bool currentUser, bool version, ref bool setCurrentUser)
        {
            return GetDataPath(GetStorageType(false, currentUser, version));
        }

        /// <summary>
        /// Opens the registry key and resolves the folder for config or data, closing the key
        /// afterward.
        /// </summary>
        private string GetPath(bool config)
        {
            RegistryKey localmachine = GetRootRegistryKey();
            string result = GetPath(localmachine, config);
            if (localmachine != null)
                localmachine.Close();

            return result;
        }

        public override string GetDataPath()
        {
            return GetPath(false);
        }

        public override string GetConfigPath()
        {
            return GetPath(true);
        }

        #endregion
    }
}

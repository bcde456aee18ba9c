/*
 * Builds the folder paths where an application keeps its configuration and data files. The
 * constructor stores the name parts and the two default storage types, and each type setter also
 * derives a "current user" flag and a "versioned" flag from the type. GetConfigPath(type) and
 * GetDataPath(type) map a storage type to a folder. Most folders are built as special folder,
 * company, product and application name, plus the version folder for the versioned types. The
 * executable folder and the working directory are the other choices, and the working directory is
 * captured once at construction. Subclasses supply the abstract file and folder getters on top of
 * these helpers.
 */
using System;
using System.IO;
using System.Reflection;

namespace CommonUtils
{
    public abstract class AppStorage
    {
        protected AppStorageType m_DefaultConfigStorageType = AppStorageType.CurrentUser;
        /// <summary>
        /// Assign through this property, not the field: the setter keeps
        /// m_DefaultConfigStorageCurrentUser and m_DefaultConfigStorageVersion in step, and writing
        /// the field directly leaves them stale.
        /// </summary>
        protected AppStorageType DefaultConfigStorageType
        {
            get { return m_DefaultConfigStorageType; }
            set
            {
                m_DefaultConfigStorageType = value;
                GetStorageType(value, out m_DefaultConfigStorageCurrentUser,
                    out m_DefaultConfigStorageVersion);
            }
        }

        protected AppStorageType m_DefaultDataStorageType = AppStorageType.CurrentUser;
        /// <summary>
        /// Same rule as the config property: the setter refreshes m_DefaultDataStorageCurrentUser
        /// and m_DefaultDataStorageVersion.
        /// </summary>
        protected AppStorageType DefaultDataStorageType
        {
            get { return m_DefaultDataStorageType; }
            set
            {
                m_DefaultDataStorageType = value;
                GetStorageType(value, out m_DefaultDataStorageCurrentUser,
                    out m_DefaultDataStorageVersion);
            }
        }

        /// <summary>
        /// Derived flags. CurrentUserVersion sets both true, AllUsers sets both false, and ExeDir
        /// or WorkingDir also give false for both.
        /// </summary>
        protected bool m_DefaultConfigStorageCurrentUser;
        protected bool m_DefaultConfigStorageVersion;

        protected bool m_DefaultDataStorageCurrentUser;
        protected bool m_DefaultDataStorageVersion;

        protected string m_AppName;
        protected string m_ProductName;
        protected string m_AppExeName;
        protected string m_VersionFolder;
        /// <summary>
        /// The constructor always assigns its companyName argument here, so instances built through
        /// it never keep this initial value.
        /// </summary>
        protected readonly string m_CompanyName = "JALRINIA";
        protected string m_Version;

        protected const string m_DefaultConfigId = "AppConfigStorage";
        protected const string m_DefaultDataId = "AppDataStorage";

        protected const string m_VersionSuffix = "VersionedOnly";
        protected const string m_CurrentUserSuffix = "CurrentUserOnly";

        protected const bool m_CreateNonExistKeys = true;

        /// <summary>
        /// Format strings with one placeholder, for example string.Format(IniFileMask, "App") gives
        /// "App.xml".
        /// </summary>
        public const string HelpFileMask = "{0}.html";
        public const string HixFileMask = "{0}Hix.xml";
        public const string IniFileMask = "{0}.xml";
        public const string LangsFileMask = "{0}Langs.xml";

        /// <summary>
        /// Holds the current directory with a trailing separator as it was at construction, so
        /// later changes to the process's current directory are not seen.
        /// </summary>
        private string m_WorkingDirectory;

        /// <summary>
        /// The name fields are set first because every path getter concatenates them. The default
        /// types go through their properties so that the derived flags are filled as well.
        /// </summary>
        public AppStorage(string appExeName, string versionFolder, string version,
                          string companyName, string productName, string appName,
                          AppStorageType defaultConfigStorage,
                          AppStorageType defaultDataStorage)
        {
            m_AppName = appName;
            m_CompanyName = companyName;
            m_ProductName = productName;
            m_AppExeName = appExeName;
            m_VersionFolder = versionFolder;

            DefaultConfigStorageType = defaultConfigStorage;
            DefaultDataStorageType = defaultDataStorage;

            m_Version = version;
            m_WorkingDirectory = Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar;
        }

        /// <summary>
        /// By default this is the subclass's config folder; override it to point elsewhere.
        /// </summary>
        public virtual string GetWrapperExternalPath()
        {
            return GetConfigPath();
        }

        public abstract string GetConfigFilePath(string id);

        public abstract string GetDataFilePath(string id);

        public abstract string GetDataPath();

        public abstract string GetConfigPath();

        /// <summary>
        /// An AppStorageType value not listed here gives null, so callers must handle null. The
        /// ExeDir and WorkingDir results end with a separator, while the special-folder results do
        /// not.
        /// </summary>
        protected string GetConfigPath(AppStorageType type)
        {
            switch (type)
            {
                case AppStorageType.AllUsers:
                    return GetAllUserConfigPath();
                case AppStorageType.AllUsersVersion:
                    return GetAllUserVersionConfigPath();
                case AppStorageType.CurrentUser:
                    return GetUserConfigPath();
                case AppStorageType.CurrentUserVersion:
                    return GetUserVersionConfigPath();
                case AppStorageType.ExeDir:
                    return GetExePath();
                case AppStorageType.WorkingDir:
                    return GetWorkingDir();
                default:
                    return null;
            }
        }

        /// <summary>
        /// Mirrors GetConfigPath(type) but uses the data getters. These sit under the Personal and
        /// CommonDocuments folders instead of the ApplicationData folders.
        /// </summary>
        protected string GetDataPath(AppStorageType type)
        {
            switch (type)
            {
                case AppStorageType.AllUsers:
                    return GetAllUserDataPath();
                case AppStorageType.AllUsersVersion:
                    return GetAllUserVersionDataPath();
                case AppStorageType.CurrentUser:
                    return GetUserDataPath();
                case AppStorageType.CurrentUserVersion:
                    return GetUserVersionDataPath();
                case AppStorageType.ExeDir:
                    return GetExePath();
                case AppStorageType.WorkingDir:
                    return GetWorkingDir();
                default:
                    return null;
            }
        }

        /// <summary>
        /// Rebuilds a storage type from flags, the reverse of the private overload. An ExeDir or
        /// WorkingDir default of the chosen kind (config or data) wins over the flags. Example:
        /// config=true, currentUser=false, version=true with the config default CurrentUser skips
        /// both overrides and returns AllUsersVersion.
        /// </summary>
        protected AppStorageType GetStorageType(bool config, bool currentUser, bool version)
        {
            if (config && m_DefaultConfigStorageType == AppStorageType.ExeDir)
                return AppStorageType.ExeDir;
            if (!config && m_DefaultDataStorageType == AppStorageType.ExeDir)
                return AppStorageType.ExeDir;

            if (config && m_DefaultConfigStorageType == AppStorageType.WorkingDir)
                return AppStorageType.WorkingDir;
            if (!config && m_DefaultDataStorageType == AppStorageType.WorkingDir)
                return AppStorageType.WorkingDir;

            // The non-short-circuit & on two bools gives the same result as &&.
            if (currentUser & version)
                return AppStorageType.CurrentUserVersion;
            else if (currentUser && !version)
                return AppStorageType.CurrentUser;
            if (!currentUser & version)
                return AppStorageType.AllUsersVersion;

            return AppStorageType.AllUsers;
        }

        /// <summary>
        /// Example: AllUsersVersion gives currentUser=false and version=true, and ExeDir gives
        /// false for both.
        /// </summary>
        private void GetStorageType(AppStorageType type, out bool currentUser, out bool version)
        {
            currentUser = (type == AppStorageType.CurrentUser ||
                           type == AppStorageType.CurrentUserVersion) ? true : false;
            version = (type == AppStorageType.AllUsersVersion ||
                       type == AppStorageType.CurrentUserVersion) ? true : false;         
        }

        /// <summary>
        /// Gives &lt;CommonDocuments&gt;\company\product\app with no trailing separator. The
        /// separator depends on the platform.
        /// </summary>
        protected virtual string GetAllUserDataPath()
        {
            return Environment.GetFolderPath(Environment.SpecialFolder.CommonDocuments) +
                Path.DirectorySeparatorChar + m_CompanyName + Path.DirectorySeparatorChar + m_ProductName + Path.DirectorySeparatorChar + m_AppName;
        }

        protected virtual string GetUserDataPath()
        {
            return Environment.GetFolderPath(Environment.SpecialFolder.Personal) +
                    Path.DirectorySeparatorChar + m_CompanyName + Path.DirectorySeparatorChar + m_ProductName + Path.DirectorySeparatorChar + m_AppName;
        }

        /// <summary>
        /// The versioned getters add m_VersionFolder as a last level under the unversioned path.
        /// </summary>
        protected virtual string GetAllUserVersionDataPath()
        {
            return Environment.GetFolderPath(Environment.SpecialFolder.CommonDocuments) +
                Path.DirectorySeparatorChar + m_CompanyName + Path.DirectorySeparatorChar + m_ProductName + Path.DirectorySeparatorChar + m_AppName + Path.DirectorySeparatorChar + m_VersionFolder;
        }

        protected virtual string GetUserVersionDataPath()
        {
            return Environment.GetFolderPath(Environment.SpecialFolder.Personal) +
                    Path.DirectorySeparatorChar + m_CompanyName + Path.DirectorySeparatorChar + m_ProductName + Path.DirectorySeparatorChar + m_AppName + Path.DirectorySeparatorChar + m_VersionFolder;
        }

        /// <summary>
        /// Config folders use CommonApplicationData for all users and ApplicationData for the
        /// current user, with the same company, product and app levels.
        /// </summary>
        protected virtual string GetAllUserConfigPath()
        {
            return Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) +
                Path.DirectorySeparatorChar + m_CompanyName + Path.DirectorySeparatorChar + m_ProductName + Path.DirectorySeparatorChar + m_AppName;
        }

        protected virtual string GetUserConfigPath()
        {
            return Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) +
                    Path.DirectorySeparatorChar + m_CompanyName + Path.DirectorySeparatorChar + m_ProductName + Path.DirectorySeparatorChar + m_AppName;
        }

        protected virtual string GetAllUserVersionConfigPath()
        {
            return Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) +
                Path.DirectorySeparatorChar + m_CompanyName + Path.DirectorySeparatorChar + m_ProductName + Path.DirectorySeparatorChar + m_AppName + Path.DirectorySeparatorChar + m_VersionFolder;
        }

        protected virtual string GetUserVersionConfigPath()
        {
            return Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) +
                    Path.DirectorySeparatorChar + m_CompanyName + Path.DirectorySeparatorChar + m_ProductName + Path.DirectorySeparatorChar + m_AppName + Path.DirectorySeparatorChar + m_VersionFolder;
        }

        /// <summary>
        /// The folder of the entry assembly, with a trailing separator added.
        /// </summary>
        protected virtual string GetExePath()
        {
            return Path.GetDirectoryName(Assembly.GetEntryAssembly().Location) + Path.DirectorySeparatorChar;
        }

        protected virtual string GetWorkingDir()
        {
            return m_WorkingDirectory;
        }
    }
}

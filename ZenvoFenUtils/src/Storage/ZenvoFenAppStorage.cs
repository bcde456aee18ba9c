/*
 * A WinAppStorage subclass that adds no members; its constructor passes every argument unchanged
 * to the base class, so all storage behaviour comes from WinAppStorage.
 */
using CommonUtils;
using WinUtils;

namespace ZenvoFenUtils.Storage
{
    /// <summary>
    /// Storage of the ZenvoFen programs' configuration and data
    /// </summary>
    public class ZenvoFenAppStorage : WinAppStorage
    {
        public ZenvoFenAppStorage(string exe, string versionFolder, string version,
            string CompanyName, string ProductName, string ApplicationName,
            AppStorageType AllUsersConfigStorage, AppStorageType PrivateUsersConfigStorage)
            : base(exe, versionFolder, version, CompanyName, ProductName, ApplicationName,
                   AllUsersConfigStorage, PrivateUsersConfigStorage)
        {
        }
    }
}

/*
 * Lists where a program keeps its files; ExeFolder and CommonData are aliases that share the
 * values of ExeDir and AllUsers.
 */
namespace CommonUtils
{
    public enum AppStorageType
    {
        AllUsers,
        AllUsersVersion,
        CurrentUser,
        CurrentUserVersion,
        ExeDir,
        WorkingDir,
        ExeFolder = ExeDir,
        CommonData = AllUsers
    }
}

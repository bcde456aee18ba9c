using CommonUtils;

namespace ZenvoFenUtils
{
    public static partial class Main
    {
        /// <summary>
        /// Tells that the logged account has no user on the device.
        /// </summary>
        public static void UserNotFound(string user)
        {
            // Texts come already localized from National, so translate is false. The user name
            // fills the remarks template, and no exception is shown.
            ErrorDialog.Show(false, National.GetText("COMMON_ERROR"), National.GetText("USER_NOT_FOUND_HEADER"),
                string.Format(National.GetText("USER_NOT_FOUND_REMARKS"), user), null, false);
        }
    }
}

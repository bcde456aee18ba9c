using System;

namespace ZenvoFenUtils
{
    /// <summary>
    /// Error message of the ZenvoFen programs; the details of the exception only when asked for
    /// </summary>
    public static class ErrorDialog
    {
        public static void Show(bool translate, string title, string header, string remarks, Exception exception, bool showDetails)
        {
            // With showDetails false the exception is dropped, so the dialog gets null and shows
            // no details.
            CommonUtils.ErrorDialog.Show(translate, title, header, remarks, showDetails ? exception : null);
        }
    }
}

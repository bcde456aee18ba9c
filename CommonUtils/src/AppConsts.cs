namespace CommonUtils
{
    /// <summary>
    /// Names the Wrapper's database layer uses in the config dir.
    /// </summary>
    public static class AppConsts
    {
        /// <summary>
        /// These are settable, so a program can change the names at startup.
        /// </summary>
        public static string DbCacheDir { get; set; } = "DatabaseCache";
        public static string DbFileName { get; set; } = "db.xml";
    }
}

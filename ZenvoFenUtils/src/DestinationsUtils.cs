using Wrapper;

namespace ZenvoFenUtils
{
    /// <summary>
    /// Local destinations of a session (DbXml functions of ZenvoFenUtils.xml)
    /// </summary>
    public static class DestinationsUtils
    {
        /// <summary>
        /// Fills the session's local destinations with the server's speakers, groups and common destinations
        /// </summary>
        public static void PrepareLocDestinations(decimal sessionId, DbXmlTaskDone done)
        {
            DbXmlExecutor.Execute("PrepareLocDestinations", done, sessionId);
        }
    }
}

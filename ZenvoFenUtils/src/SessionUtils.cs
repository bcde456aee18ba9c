using Wrapper;

namespace ZenvoFenUtils
{
    /// <summary>
    /// Local sessions (DbXml functions of ZenvoFenUtils.xml)
    /// </summary>
    public static class SessionUtils
    {
        /// <summary>
        /// Deactivates all local sessions and their destinations
        /// </summary>
        public static void DeactivateSessions(DbXmlTaskDone done)
        {
            // Takes no arguments, and done receives the finished task.
            DbXmlExecutor.Execute("DeactivateSessions", done);
        }

        /// <summary>
        /// Prepares the local session of the mode: its microphone and listening-in sources and panel delay
        /// </summary>
        public static void PrepareSessionsDbData(DbXmlTaskDone done, string mode, decimal userId, decimal virtInputId,
            string micName, decimal micId, string listenName, decimal listenId, decimal listenVolume, decimal panelDelay, bool activate)
        {
            // Arguments go by position, so keep this order in step with the PrepareSessionsDbData
            // function in ZenvoFenUtils.xml.
            DbXmlExecutor.Execute("PrepareSessionsDbData", done, mode, userId, virtInputId,
                micName, micId, listenName, listenId, listenVolume, panelDelay, activate);
        }
    }
}

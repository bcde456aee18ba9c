using Wrapper;

namespace ZenvoFenUtils.LocalHw
{
    /// <summary>
    /// The PC's audio devices used by the sessions (DbXml functions of ZenvoFenUtils.xml)
    /// </summary>
    public static class LocalHwUtils
    {
        /// <summary>
        /// Sets the playback device, its volume and mute of the sessions of the mode and user
        /// </summary>
        public static void UpdatePlaybackDevice(string mode, decimal userId, decimal hwSourceId, bool muted, decimal volume, WrapperVoidDel done)
        {
            // The finished task is ignored and done gets no result; done may be null. Arguments go
            // by position, so keep this order in step with the DbXml function.
            DbXmlExecutor.Execute("UpdatePlaybackDevice", delegate(DbXmlTask task) { if (done != null) done(); },
                mode, userId, hwSourceId, muted, volume);
        }

        /// <summary>
        /// Sets how long the session panel waits before it appears
        /// </summary>
        public static void SetSessionPanelDelay(decimal sessionId, decimal delay, WrapperVoidDel done)
        {
            // As above, only completion is reported, and a null done is skipped.
            DbXmlExecutor.Execute("SetSessionPanelDelay", delegate(DbXmlTask task) { if (done != null) done(); },
                sessionId, delay);
        }
    }
}

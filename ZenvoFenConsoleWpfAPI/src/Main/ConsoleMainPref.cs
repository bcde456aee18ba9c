/*
 * Holds the console preferences: last server and user, chosen microphone and listening-in device
 * with its volume, panel delay, session id and auto-mute. The constructor seeds every field, so a
 * fresh instance has empty names and -1 ids.
 */
using System;
using System.Xml.Serialization;

namespace ZenvoFenConsoleWpfAPI.Main
{
    [Serializable]
    public class ConsoleMainPref
    {
        public string m_LastServerHost;
        public decimal m_LastUserId;

        public string m_SelectedMicName;
        public decimal m_SelectedMicId;
        public string m_SelectedListeningInName;
        public decimal m_SelectedListeningInId;
        public decimal m_SelectedListeningInVolume;

        public decimal m_PanelDelay;
        /// <summary>
        /// XmlSerializer skips this field, so the session id is neither written to nor read from
        /// XML and keeps whatever value it is given in memory.
        /// </summary>
        [XmlIgnore]
        public decimal m_SessionId;

        public bool m_AutoMute;
        public ConsoleMainPref()
        {
            m_LastServerHost = "";
            m_LastUserId = 1;
            m_SelectedMicName = "";
            m_SelectedListeningInName = "";
            m_SelectedMicId = -1;
            m_SelectedListeningInId = -1;
            m_AutoMute = false;
            m_SelectedListeningInVolume = 4096;
            m_SessionId = -1;
            m_PanelDelay = -1;
        }
    }
}

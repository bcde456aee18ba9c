/*
 * Holds the main window's placement and the display and debug options as public fields so a
 * serializer can store them. The constructor sets the defaults; XmlSerializer calls it before
 * filling in stored fields, so fields absent from saved XML keep these defaults.
 */
using System;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;


namespace CommonAppAPI
{
    [Serializable]
    public class AppPref
    {
        /// <summary>
        /// Excluded from both binary and XML serialization and not set by the constructor, so it is
        /// false after loading.
        /// </summary>
        [System.NonSerialized]
        [System.Xml.Serialization.XmlIgnore]
        public bool firstRun;

        public bool m_IsMaximized;

        public bool m_ShowBasicViewName;
        public bool m_ShowVisiblePar;
        public String m_Language;

        public Int32 m_MainX;
        public Int32 m_MainY;
        public Int32 m_MainSizeX;
        public Int32 m_MainSizeY;
        public String m_StartView;

        public Boolean m_ShowDebugTexts;

        public Int32 m_XmlDebugType;
        public Int32 m_XmlDebugTab;

        public Int32 m_MainTabControlPosition;
        public Boolean m_XmlDebugOptimize;
        public Boolean m_showPassword;

        /// <summary>
        /// Static fields are not serialized; the constructor copies these into the size fields,
        /// giving a 648 x 488 default size.
        /// </summary>
        public static int m_InitialSizeX = 648;
        public static int m_InitialSizeY = 488;
        
        public AppPref()
        {
            m_ShowDebugTexts = true;
            m_MainSizeX = AppPref.m_InitialSizeX;
            m_MainSizeY = AppPref.m_InitialSizeY;
            m_XmlDebugTab = 6;
            m_ShowBasicViewName = false;
            m_ShowVisiblePar = false;
            m_StartView = "TREE_SESSIONS_WPF";
            m_Language = "En";
            m_MainTabControlPosition = 0;
            m_IsMaximized = false;
            m_XmlDebugOptimize = false;
        }

        /// <summary>
        /// SetLocation and SetSize store the values as given, with no range checks.
        /// </summary>
        public void SetLocation(int x, int y)
        {
            m_MainX = x;
            m_MainY = y;
        }

        public void SetSize(int x, int y)
        {
            m_MainSizeX = x;
            m_MainSizeY = y;
        }
    }
}

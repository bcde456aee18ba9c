/*
 * Maps each of the wrapper's DbMode values to its own single-bit int flag, so callers can test a
 * mode against a combined mask with bitwise AND.
 */
using System.Collections.Generic;
using Wrapper;

namespace CommonAppAPI
{
    public class AppMode
    {
        public const int Online = 0x1;
        public const int Offline = 0x2;
        public const int OfflineConnected = 0x4;
        public const int Login = 0x8;
        public const int OfflineTrace = 16;
        /// <summary>
        /// Combined masks: Database is 0x1|0x2|0x4 = 7, All adds Login and OfflineTrace for 31, and
        /// Connected is 0x4|0x1 = 5.
        /// </summary>
        public const int Database = OfflineConnected | Offline | Online;
        public const int All = Login | Online | Offline | OfflineConnected | OfflineTrace;
        public const int Connected = OfflineConnected | Online;

        private static Dictionary<DbMode, int> m_AppModeDefs;
        
        static AppMode()
        {
            m_AppModeDefs = new Dictionary<DbMode, int>();
            m_AppModeDefs.Add(DbMode.Online, Online);
            m_AppModeDefs.Add(DbMode.Offline, Offline);
            m_AppModeDefs.Add(DbMode.OfflineConnected, OfflineConnected);
            m_AppModeDefs.Add(DbMode.OfflineTrace, OfflineTrace);
            m_AppModeDefs.Add(DbMode.Login, Login);
        }
        public static int GetMode(Wrapper.DbMode mode)
        {
            int tmpVal = -1;
            m_AppModeDefs.TryGetValue(mode, out tmpVal);
            return tmpVal;
        }
    }
}

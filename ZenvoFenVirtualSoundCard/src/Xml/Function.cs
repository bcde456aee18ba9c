/*
 * Names a remote function and its parameter keys as string constants, so calls are built without
 * literal names; a second function name is kept alongside.
 */
using System.Xml.Serialization;

namespace ZenvoFen.VirtualSoundCard.Xml
{
    public class Function
    {
        public Function() { }

        public class PrepareVSCSession {    // parametry funkce zapis do VSC

            public PrepareVSCSession() { }

            public static readonly string Name = "PrepareVSCSession";

            public const string selectedSessionId = "selectedSessionId";
            public const string selectedHwSourceId = "selectedHwSourceId";
            public const string selectedHwSourceName = "selectedHwSourceName";
        }

        public const string DeactivateSessionsAndKeepDestinations = "DeactivateSessionsAndKeepDestinations";
    }
}

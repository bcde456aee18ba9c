/*
 * Describes the speakers info table as nested classes, one per column. Each class gives the column
 * name used in the database and the .NET type of its values, so other code can address columns
 * without literal strings. Numeric columns map to decimal and text columns to string. The private
 * constructor keeps the outer class from being created, and State, SessionId and SdSyncState also
 * carry named value constants.
 */
using System;
using System.Xml.Serialization;
using System.CodeDom.Compiler;
using Wrapper;

namespace ZenvoFen.VirtualSoundCard.Tables {
    public class ELLELIX_SRVT_SPEAKERS_INFO {
        private ELLELIX_SRVT_SPEAKERS_INFO() { }
        public static readonly string TableName = "ELLELIX_SRVT_SPEAKERS_INFO";
        /// <summary>
        /// The nested enum lists Not_In_Db first, so that member is its default value, followed by
        /// one member for each string constant.
        /// </summary>
        public class State { // varchar(50)
            public const string LOGGED = "LOGGED";
            public const string TRANSMITTING = "TRANSMITTING";
            public const string IDLE = "IDLE";
            public State() { }

            public static readonly string ColumnName = "State";
            /// <summary>
            /// Written as System.Type because inside this class the nested enum named Type would
            /// shadow it.
            /// </summary>
            public static readonly System.Type ColumnType = typeof(string);

            public enum Type {
                Not_In_Db,
                Logged,
                Transmitting,
                Idle,
            };
        }
        public class SpeakerId { // number(c)
            public SpeakerId() { }

            public static readonly string ColumnName = "SpeakerId";
            /// <summary>
            /// Here Type resolves to System.Type, since this class declares no member of that name.
            /// </summary>
            public static readonly Type ColumnType = typeof(decimal);
        }
        public class SessionId { // number(c)
            public SessionId() { }

            public static readonly string ColumnName = "SessionId";
            public static readonly Type ColumnType = typeof(decimal);

            /// <summary>
            /// A decimal -1 to match the column type; it serves as the named value for no session.
            /// </summary>
            public const decimal None = -1;
        }
        public class SdCardState { // varchar(50)
            public SdCardState() { }

            public static readonly string ColumnName = "SdCardState";
            public static readonly Type ColumnType = typeof(string);
        }
        public class SdSyncState { // varchar(50)
            /// <summary>
            /// Sync state strings that this code names; nothing here limits the column to these
            /// values.
            /// </summary>
            public const string PROCESSING = "PROCESSING";
            public const string COLLECTING = "COLLECTING";
            public const string BUSY = "BUSY";

            public SdSyncState() { }

            public static readonly string ColumnName = "SdSyncState";
            public static readonly Type ColumnType = typeof(string);
        }
        public class SdSyncBytesTotal { // number(c)
            public SdSyncBytesTotal() { }

            public static readonly string ColumnName = "SdSyncBytesTotal";
            public static readonly Type ColumnType = typeof(decimal);
        }
        public class SdSyncBytesSent { // number(c)
            public SdSyncBytesSent() { }

            public static readonly string ColumnName = "SdSyncBytesSent";
            public static readonly Type ColumnType = typeof(decimal);
        }
        public class pResSpkState { // varchar(50)
            public pResSpkState() { }

            public static readonly string ColumnName = "pResSpkState";
            public static readonly Type ColumnType = typeof(string);
        }
        public class PowerSupply { // varchar(50)
            public PowerSupply() { }

            public static readonly string ColumnName = "PowerSupply";
            public static readonly Type ColumnType = typeof(string);
        }
        public class ImpedLeft { // number(c)
            public ImpedLeft() { }

            public static readonly string ColumnName = "ImpedLeft";
            public static readonly Type ColumnType = typeof(decimal);
        }
        public class ImpedRight { // number(c)
            public ImpedRight() { }

            public static readonly string ColumnName = "ImpedRight";
            public static readonly Type ColumnType = typeof(decimal);
        }
        public class MaxAvailGain { // number(c)
            public MaxAvailGain() { }

            public static readonly string ColumnName = "MaxAvailGain";
            public static readonly Type ColumnType = typeof(decimal);
        }
        public class pMulticastAddress { // varchar(50)
            public pMulticastAddress() { }

            public static readonly string ColumnName = "pMulticastAddress";
            public static readonly Type ColumnType = typeof(string);
        }
        public class MulticastPort { // number(c)
            public MulticastPort() { }

            public static readonly string ColumnName = "MulticastPort";
            public static readonly Type ColumnType = typeof(decimal);
        }
    }


}

/*
 * Static schema descriptors for database tables: each outer class names a table and each nested
 * class a column, giving the column's name and its .NET type, with a few value constants or enums
 * beside them. Names come from typeof(...).Name, so a class's own identifier is the string used,
 * and renaming a class renames its table or column. BasicTable adds string helpers for local table
 * names, parameter markers, column lists and ascending sort clauses. The two session tables use
 * these helpers to build LocalTableName.
 */
using System;
using System.Linq;
using ZenvoFenUtils.LocalHw;


namespace ZenvoFen.VirtualSoundCard.Tables
{
    /// <summary>
    /// Static helpers only; tables derive from it so they can call these without a class prefix, as
    /// ELLELIX_SEST_SESSIONS does with CreateLocalTableName.
    /// </summary>
    public class BasicTable
    {
        /// <summary>
        /// Adds the "loc_" prefix, e.g. "ELLELIX_SEST_SESSIONS" becomes
        /// "loc_ELLELIX_SEST_SESSIONS".
        /// </summary>
        public static string CreateLocalTableName(string tableName)
        {
            return string.Format("loc_{0}", tableName);
        }

        /// <summary>
        /// Wraps a name as a parameter marker, e.g. "SessionId" gives "Par(SessionId)".
        /// </summary>
        public static string CreatePar(string parameterName)
        {
            return string.Format("Par({0})", parameterName);
        }

        /// <summary>
        /// Joins with commas and no spaces, e.g. Join("Id", "pName") gives "Id,pName".
        /// </summary>
        public static string Join(params string[] columns)
        {
            return string.Join(",", columns);
        }

        public static string PriorityASC
        {
            get { return "Priority ASC"; }
        }

        /// <summary>
        /// Always ascending; e.g. OrderBy("GroupId") gives "GroupId ASC".
        /// </summary>
        public static string OrderBy(string columnName)
        {
            return string.Format("{0} ASC", columnName);
        }

    }


    public class ELLELIX_SEST_SESSIONS : BasicTable
    {
        /// <summary>
        /// This must stay above LocalTableName, because static initializers run in text order. With
        /// TableName still null, the format call would produce just "loc_".
        /// </summary>
        public static readonly string TableName = typeof(ELLELIX_SEST_SESSIONS).Name;
        /// <summary>
        /// Computed once when the class is first used; ELLELIX_SEST_SESSIONS_DESTS builds its own
        /// the same way.
        /// </summary>
        public static readonly string LocalTableName = CreateLocalTableName(TableName);

        public class SessionId
        {
            public static readonly string ColumnName = typeof(SessionId).Name;
            /// <summary>
            /// Plain Type means System.Type here because this table has no nested class called
            /// Type; adding one would change what this name resolves to.
            /// </summary>
            public static readonly Type ColumnType = typeof(Decimal);
        }

        public class pName
        {
            public static readonly string ColumnName = typeof(pName).Name;
            public static readonly Type ColumnType = typeof(String);
        }

        public class FreeRideId
        {
            /// <summary>
            /// The constant -1 named NoFreeRideId is a decimal, to match the column's Decimal type.
            /// </summary>
            public const decimal NoFreeRideId = -1;
            public static readonly string ColumnName = typeof(FreeRideId).Name;
            public static readonly Type ColumnType = typeof(Decimal);
        }

        public class PanelDelay 
        {
            public static readonly string ColumnName = typeof(PanelDelay).Name;
            public static readonly Type ColumnType = typeof(Decimal);
        }
    }

    public class ELLELIX_SEST_SESSIONS_DESTS : BasicTable
    {
        public static readonly string TableName = typeof(ELLELIX_SEST_SESSIONS_DESTS).Name;
        public static readonly string LocalTableName = CreateLocalTableName(TableName);

        /// <summary>
        /// Only this table blocks construction from outside; all of its members are static.
        /// </summary>
        private ELLELIX_SEST_SESSIONS_DESTS()
        {
        }

        public class Id
        {
            public static readonly string ColumnName = typeof(Id).Name;
            /// <summary>
            /// Written as System.Type because the nested class Type below shadows that name
            /// throughout this table.
            /// </summary>
            public static readonly System.Type ColumnType = typeof(Decimal);
        }

        public class Flags_ACTIVE
        {
            public static readonly string ColumnName = typeof(Flags_ACTIVE).Name;
            public static readonly System.Type ColumnType = typeof(Boolean);
        }

        /// <summary>
        /// Values for the Type column, which is stored as a string per ColumnType. Inside this
        /// class typeof(Type) is the class itself, so the column name is "Type".
        /// </summary>
        public class Type
        {
            public const string LOCAL_HW = "LOCAL_HW";
            public const string SPEAKER = "SPEAKER";
            public const string COMMON_DST = "COMMON_DST";
            public const string GROUP = "GROUP";
            public static readonly string ColumnName = typeof(Type).Name;
            public static readonly System.Type ColumnType = typeof(String);
        }
    }

    /// <summary>
    /// Not derived from BasicTable and has no LocalTableName, unlike the two session tables.
    /// </summary>
    public class ELLELIX_SRVT_COMMON_DSTS
    {
        public static readonly string TableName = typeof(ELLELIX_SRVT_COMMON_DSTS).Name;

        public class CommonDstId
        {
            public static readonly string ColumnName = typeof(CommonDstId).Name;
            public static readonly Type ColumnType = typeof(Decimal);
        }

        public class pName
        {
            public static readonly string ColumnName = typeof(pName).Name;
            public static readonly Type ColumnType = typeof(String);
        }

        public class Codec
        {
            public static readonly string ColumnName = typeof(Codec).Name;
            public static readonly Type ColumnType = typeof(String);
        }

        public class pAddress
        {
            public static readonly string ColumnName = typeof(pAddress).Name;
            public static readonly Type ColumnType = typeof(String);
        }

        public class Port
        {
            public static readonly string ColumnName = typeof(Port).Name;
            public static readonly Type ColumnType = typeof(Decimal);
        }

        public class Ttl
        {
            public static readonly string ColumnName = typeof(Ttl).Name;
            public static readonly Type ColumnType = typeof(Decimal);
        }
    }

    public class ELLELIX_SRVT_COMMON_DSTS_INFO
    {
        public static readonly string TableName = typeof(ELLELIX_SRVT_COMMON_DSTS_INFO).Name;
        /// <summary>
        /// Repeats the name and Decimal type of ELLELIX_SRVT_COMMON_DSTS.CommonDstId.
        /// </summary>
        public class CommonDstId
        {
            public static readonly string ColumnName = typeof(CommonDstId).Name;
            public static readonly Type ColumnType = typeof(Decimal);
        }

        public class State
        {
            /// <summary>
            /// The State values are an enum while the column is a String; ToString on a member
            /// gives its name, e.g. Transmitting gives "Transmitting".
            /// </summary>
            public enum Type { Idle, Transmitting };
            public static readonly string ColumnName = typeof(State).Name;
            /// <summary>
            /// System.Type is spelled out because the enum Type above shadows that name inside
            /// State. CommonDstId sits outside that scope and uses plain Type.
            /// </summary>
            public static readonly System.Type ColumnType = typeof(String);
        }
    }

    /// <summary>
    /// Derives from BasicTable but defines no LocalTableName; its nested Type class forces
    /// System.Type in every descriptor of this table.
    /// </summary>
    public class ELLELIX_SRVT_GROUPS : BasicTable
    {
        public static readonly string TableName = typeof(ELLELIX_SRVT_GROUPS).Name;

        public class GroupId
        {
            public static readonly string ColumnName = typeof(GroupId).Name;
            public static readonly System.Type ColumnType = typeof(Decimal);
        }

        public class pName
        {
            public static readonly string ColumnName = typeof(pName).Name;
            public static readonly System.Type ColumnType = typeof(String);
        }

        public class ParentGroupId
        {
            public static readonly string ColumnName = typeof(ParentGroupId).Name;
            public static readonly System.Type ColumnType = typeof(Decimal);
        }

        public class Type
        {
            public static readonly string ColumnName = typeof(Type).Name;
            public static readonly System.Type ColumnType = typeof(String);
        }

        public class Flags_MUTE
        {
            public static readonly string ColumnName = typeof(Flags_MUTE).Name;
            public static readonly System.Type ColumnType = typeof(Boolean);
        }

        public class Volume
        {
            public static readonly string ColumnName = typeof(Volume).Name;
            public static readonly System.Type ColumnType = typeof(Decimal);
        }
    }

    public class ELLELIX_SRVT_GROUPS_RECS
    {
        public static readonly string TableName = typeof(ELLELIX_SRVT_GROUPS_RECS).Name;

        public class RecId
        {
            public static readonly string ColumnName = typeof(RecId).Name;
            public static readonly System.Type ColumnType = typeof(Decimal);
        }

        /// <summary>
        /// Same name and Decimal type as ELLELIX_SRVT_GROUPS.GroupId.
        /// </summary>
        public class GroupId
        {
            public static readonly string ColumnName = typeof(GroupId).Name;
            public static readonly System.Type ColumnType = typeof(Decimal);
        }

        public class Type
        {
            /// <summary>
            /// These are the member names of the ELLELIX_SEST_SESSIONS_DESTS.Type strings plus
            /// MIKE, but as an enum. The column itself is a String, so values need converting, e.g.
            /// ValueType.GROUP.ToString() is "GROUP".
            /// </summary>
            public enum ValueType { COMMON_DST, GROUP, SPEAKER, LOCAL_HW, MIKE };
            public static readonly string ColumnName = typeof(Type).Name;
            public static readonly System.Type ColumnType = typeof(String);
        }

        public class Id
        {
            public static readonly string ColumnName = typeof(Id).Name;
            public static readonly System.Type ColumnType = typeof(Decimal);
        }

        public class HwSourceId
        {
            public static readonly string ColumnName = typeof(HwSourceId).Name;
            public static readonly System.Type ColumnType = typeof(Decimal);
        }
    }

    public class ELLELIX_SRVT_SPEAKERS
    {
        public static readonly string TableName = typeof(ELLELIX_SRVT_SPEAKERS).Name;

        public class SpeakerId
        {
            public static readonly string ColumnName = typeof(SpeakerId).Name;
            /// <summary>
            /// Plain Type works in this table because none of its nested classes is called Type.
            /// </summary>
            public static readonly Type ColumnType = typeof(Decimal);
        }

        public class pName
        {
            public static readonly string ColumnName = typeof(pName).Name;
            public static readonly Type ColumnType = typeof(String);
        }

        public class MsgbChannId
        {
            public static readonly string ColumnName = typeof(MsgbChannId).Name;
            public static readonly Type ColumnType = typeof(Decimal);
        }

        public class Flags_MUTE
        {
            public static readonly string ColumnName = typeof(Flags_MUTE).Name;
            public static readonly Type ColumnType = typeof(Boolean);
        }

        public class Volume
        {
            public static readonly string ColumnName = typeof(Volume).Name;
            public static readonly Type ColumnType = typeof(Decimal);
        }

        public class UniKey_Serial
        {
            public static readonly string ColumnName = typeof(UniKey_Serial).Name;
            public static readonly Type ColumnType = typeof(String);
        }

        public class UniKey_Mac
        {
            public static readonly string ColumnName = typeof(UniKey_Mac).Name;
            public static readonly Type ColumnType = typeof(String);
        }

        public class Delay
        {
            /// <summary>
            /// Bounds for the Delay column, declared as decimal to match ColumnType; this
            /// descriptor only declares them and applies no check.
            /// </summary>
            public const decimal Minimum = 40;
            public const decimal Maximum = 10000;

            public static readonly string ColumnName = typeof(Delay).Name;
            public static readonly Type ColumnType = typeof(Decimal);
        }

        /// <summary>
        /// Like every Flags_ column in these tables, this one is typed Boolean.
        /// </summary>
        public class Flags_RESET_REQ
        {
            public static readonly string ColumnName = typeof(Flags_RESET_REQ).Name;
            public static readonly Type ColumnType = typeof(Boolean);
        }

        public class Flags_BLINK_REQ
        {
            public static readonly string ColumnName = typeof(Flags_BLINK_REQ).Name;
            public static readonly Type ColumnType = typeof(Boolean);
        }

        public class Flags_SYNC_NOW
        {
            public static readonly string ColumnName = typeof(Flags_SYNC_NOW).Name;
            public static readonly Type ColumnType = typeof(Boolean);
        }

        public class Flags_FORMAT_REQ
        {
            public static readonly string ColumnName = typeof(Flags_FORMAT_REQ).Name;
            public static readonly Type ColumnType = typeof(Boolean);
        }

        public class MaxGain
        {
            public static readonly string ColumnName = typeof(MaxGain).Name;
            public static readonly Type ColumnType = typeof(Decimal);
        }

        /// <summary>
        /// The ConParams_ columns are typed String, not Decimal, so values such as a sample rate
        /// arrive as text and must be parsed before any arithmetic.
        /// </summary>
        public class ConParams_Format_SamplesPerSec
        {
            public static readonly string ColumnName = typeof(ConParams_Format_SamplesPerSec).Name;
            public static readonly Type ColumnType = typeof(String);
        }

        public class ConParams_Format_BitsPerSample
        {
            public static readonly string ColumnName = typeof(ConParams_Format_BitsPerSample).Name;
            public static readonly Type ColumnType = typeof(String);
        }

        public class ConParams_Format_Channels
        {
            public static readonly string ColumnName = typeof(ConParams_Format_Channels).Name;
            public static readonly Type ColumnType = typeof(String);
        }

        public class ConParams_BitRate
        {
            public static readonly string ColumnName = typeof(ConParams_BitRate).Name;
            public static readonly Type ColumnType = typeof(String);
        }

        public class Flags_BRIDGED
        {
            public static readonly string ColumnName = typeof(Flags_BRIDGED).Name;
            public static readonly Type ColumnType = typeof(Boolean);
        }

        public class Flags_NO_MULTICAST
        {
            public static readonly string ColumnName = typeof(Flags_NO_MULTICAST).Name;
            public static readonly Type ColumnType = typeof(Boolean);
        }

        public class Flags_ENABLE_TELNET
        {
            public static readonly string ColumnName = typeof(Flags_ENABLE_TELNET).Name;
            public static readonly Type ColumnType = typeof(Boolean);
        }

        public class Flags_RELAY_ON_TRANSMIT
        {
            public static readonly string ColumnName = typeof(Flags_RELAY_ON_TRANSMIT).Name;
            public static readonly Type ColumnType = typeof(Boolean);
        }

        /// <summary>
        /// Channel is Decimal, unlike the String ConParams_Format_Channels above; the two are
        /// separate columns.
        /// </summary>
        public class Channel
        {
            public static readonly string ColumnName = typeof(Channel).Name;
            public static readonly Type ColumnType = typeof(Decimal);
        }
    }
}

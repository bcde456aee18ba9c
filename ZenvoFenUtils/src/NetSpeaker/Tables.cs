/*
 * Names the database tables and their columns through nested classes, so code reads a name as a
 * member, such as ELLELIX_SEST_SESSIONS.SessionId.ColumnName, instead of a string literal. Each
 * name is the class's own name taken with typeof(...).Name, so a class must be spelled exactly
 * like its table or column. Every table class derives from BasicTable. All of them except
 * ELLELIX_SRVT_VIRTUAL_INPUTS also carry a LocalTableName with the "loc_" prefix, and the entity
 * classes look up their columns through these names.
 */
using System;

namespace NetSpeaker.DatabaseModel.Tables
{
    public class BasicTable
    {
        /// <summary>
        /// For example, ELLELIX_SEST_SESSIONS becomes loc_ELLELIX_SEST_SESSIONS.
        /// </summary>
        public static string CreateLocalTableName(string tableName)
        {
            return string.Format("loc_{0}", tableName);
        }
    }

    /// <summary>
    /// Audio endpoints of this PC (local session database)
    /// </summary>
    public class ELLELIX_SEST_HW_SOURCES : BasicTable
    {
        /// <summary>
        /// Type.Name gives the bare class name, without namespace or enclosing class, so renaming
        /// the class changes the table name it yields.
        /// </summary>
        public static readonly string TableName = typeof(ELLELIX_SEST_HW_SOURCES).Name;
        /// <summary>
        /// Static initializers run in text order, so TableName is already set here; if the two
        /// lines were swapped, null would reach string.Format and the result would be just "loc_".
        /// </summary>
        public static readonly string LocalTableName = CreateLocalTableName(TableName);

        public class HwSourceId
        {
            /// <summary>
            /// The nested class exists only to carry its name; same-named column classes in other
            /// tables are distinct types that each produce the same text.
            /// </summary>
            public static readonly string ColumnName = typeof(HwSourceId).Name;
        }

        public class pName
        {
            public static readonly string ColumnName = typeof(pName).Name;
        }

        public class Flags_PLAYBACK
        {
            public static readonly string ColumnName = typeof(Flags_PLAYBACK).Name;
        }

        public class Flags_RECORD
        {
            public static readonly string ColumnName = typeof(Flags_RECORD).Name;
        }
    }

    /// <summary>
    /// Controls (volumes) of the audio endpoints
    /// </summary>
    public class ELLELIX_SEST_HW_SOURCES_CONTROL : BasicTable
    {
        public static readonly string TableName = typeof(ELLELIX_SEST_HW_SOURCES_CONTROL).Name;
        public static readonly string LocalTableName = CreateLocalTableName(TableName);

        public class HwSourceId
        {
            public static readonly string ColumnName = typeof(HwSourceId).Name;
        }

        public class CdriType
        {
            public static readonly string ColumnName = typeof(CdriType).Name;
        }

        public class Type
        {
            /// <summary>
            /// Inside this table class, Type names the nested column class rather than System.Type,
            /// so the value is "Type".
            /// </summary>
            public static readonly string ColumnName = typeof(Type).Name;
        }

        public class Value
        {
            public static readonly string ColumnName = typeof(Value).Name;
        }
    }

    /// <summary>
    /// Default audio endpoints of the PC by type and role
    /// </summary>
    public class ELLELIX_SEST_HW_SOURCES_DEFAULT : BasicTable
    {
        public static readonly string TableName = typeof(ELLELIX_SEST_HW_SOURCES_DEFAULT).Name;
        public static readonly string LocalTableName = CreateLocalTableName(TableName);

        public class HwSourceId
        {
            public static readonly string ColumnName = typeof(HwSourceId).Name;
        }

        public class CdriType
        {
            public static readonly string ColumnName = typeof(CdriType).Name;
        }

        public class CdriRole
        {
            public static readonly string ColumnName = typeof(CdriRole).Name;
        }
    }

    /// <summary>
    /// The only table class here without a LocalTableName.
    /// </summary>
    public class ELLELIX_SRVT_VIRTUAL_INPUTS : BasicTable
    {
        public static readonly string TableName = typeof(ELLELIX_SRVT_VIRTUAL_INPUTS).Name;

        public class VirtualInputId
        {
            public static readonly string ColumnName = typeof(VirtualInputId).Name;
        }

        public class pName
        {
            public static readonly string ColumnName = typeof(pName).Name;
        }
    }

    public class ELLELIX_SEST_SESSIONS : BasicTable
    {
        public static readonly string TableName = typeof(ELLELIX_SEST_SESSIONS).Name;
        public static readonly string LocalTableName = CreateLocalTableName(TableName);

        public class SessionId
        {
            public static readonly string ColumnName = typeof(SessionId).Name;
        }

        public class Flags_ACTIVE
        {
            public static readonly string ColumnName = typeof(Flags_ACTIVE).Name;
        }
    }

    /// <summary>
    /// Sources mixed into a session
    /// </summary>
    public class ELLELIX_SEST_SESSIONS_SOURCES : BasicTable
    {
        public static readonly string TableName = typeof(ELLELIX_SEST_SESSIONS_SOURCES).Name;
        public static readonly string LocalTableName = CreateLocalTableName(TableName);

        public class SessionId
        {
            public static readonly string ColumnName = typeof(SessionId).Name;
        }

        public class SourceId
        {
            public static readonly string ColumnName = typeof(SourceId).Name;
        }

        public class Flags_ACTIVE
        {
            public static readonly string ColumnName = typeof(Flags_ACTIVE).Name;
        }

        public class Type
        {
            public static readonly string ColumnName = typeof(Type).Name;

            /// <summary>
            /// Rows are matched to members by name, not by number, when
            /// ELLELIX_SEST_SESSIONS_SOURCES_Entity parses the Type column, so renaming a member
            /// stops rows holding the old text from parsing.
            /// </summary>
            public enum ValueType
            {
                NONE,
                HW,
                PLAY_LIST,
                EDITOR_PLAYER_CONTROL,
                MIKE
            }
        }
    }

    /// <summary>
    /// Play state of the session sources
    /// </summary>
    public class ELLELIX_SEST_SESSIONS_SOURCES_INFO : BasicTable
    {
        public static readonly string TableName = typeof(ELLELIX_SEST_SESSIONS_SOURCES_INFO).Name;
        public static readonly string LocalTableName = CreateLocalTableName(TableName);

        public class SessionId
        {
            public static readonly string ColumnName = typeof(SessionId).Name;
        }

        public class SourceId
        {
            public static readonly string ColumnName = typeof(SourceId).Name;
        }

        public class ActFileId
        {
            public static readonly string ColumnName = typeof(ActFileId).Name;
        }

        public class PlayState
        {
            public static readonly string ColumnName = typeof(PlayState).Name;
        }
    }
}

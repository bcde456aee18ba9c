using System;

namespace NorlaLia.DatabaseModel.Tables
{
    public class BasicTable
    {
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
        public static readonly string TableName = typeof(ELLELIX_SEST_HW_SOURCES).Name;
        public static readonly string LocalTableName = CreateLocalTableName(TableName);

        public class HwSourceId
        {
            public static readonly string ColumnName = typeof(HwSourceId).Name;
            public static readonly Type ColumnType = typeof(Decimal);
        }

        public class pName
        {
            public static readonly string ColumnName = typeof(pName).Name;
            public static readonly Type ColumnType = typeof(String);
        }

        public class Flags_PLAYBACK
        {
            public static readonly string ColumnName = typeof(Flags_PLAYBACK).Name;
            public static readonly Type ColumnType = typeof(Boolean);
        }

        public class Flags_RECORD
        {
            public static readonly string ColumnName = typeof(Flags_RECORD).Name;
            public static readonly Type ColumnType = typeof(Boolean);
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
            public static readonly System.Type ColumnType = typeof(Decimal);
        }

        public class CdriType
        {
            public static readonly string ColumnName = typeof(CdriType).Name;
            public static readonly System.Type ColumnType = typeof(String);
        }

        public class Type
        {
            public static readonly string ColumnName = typeof(Type).Name;
            public static readonly System.Type ColumnType = typeof(String);
        }

        public class Value
        {
            public static readonly string ColumnName = typeof(Value).Name;
            public static readonly System.Type ColumnType = typeof(Decimal);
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
            public static readonly Type ColumnType = typeof(Decimal);
        }

        public class CdriType
        {
            public static readonly string ColumnName = typeof(CdriType).Name;
            public static readonly Type ColumnType = typeof(String);
        }

        public class CdriRole
        {
            public static readonly string ColumnName = typeof(CdriRole).Name;
            public static readonly Type ColumnType = typeof(String);
        }
    }
}

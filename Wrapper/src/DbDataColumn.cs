using System;
using System.Data;

namespace Wrapper
{
    /// <summary>
    /// Column of a DbDataTable; m_DbType is null for the helper columns (__pp, __page, __state, __tc, __volid).
    /// </summary>
    public class DbDataColumn : DataColumn
    {
        public DbBasicType m_DbType;
        public bool m_Pk;
        public bool m_AutoUpdate;

        public DbDataColumn(DbBasicType type, Type t)
            : this(type, type.m_DbColumn.Name, t)
        {
        }

        public DbDataColumn(DbBasicType type, string name, Type t)
            : base(name, t)
        {
            m_DbType = type;
            // Helper columns pass a null type, so they are never primary key columns.
            m_Pk = type != null && type.m_DbColumn.PrimaryKey;
        }

        public DbEnum GetEnum()
        {
            if (m_DbType is DbTypeEnum)
                return ((DbTypeEnum)m_DbType).m_Enum;
            DbTypeBitField bf = m_DbType as DbTypeBitField;
            if (bf != null && bf.m_Enums != null && Table != null)
                return bf.m_Enums[Ordinal - bf.m_StartIndex];
            return null;
        }
    }
}

/*
 * Base of the entity classes: it keeps one DataRow and gives subclasses typed reads of its columns
 * by name. The decimal and bool reads are plain casts, so a DBNull or differently typed value
 * throws, while GetString turns DBNull into null.
 */
using System;
using System.Data;

namespace NetSpeaker.DatabaseModel.Entities
{
    /// <summary>
    /// Base of the entities: typed access to one data row
    /// </summary>
    public abstract class AEntity
    {
        protected DataRow m_row;

        public AEntity(DataRow row)
        {
            m_row = row;
        }

        protected decimal GetDecimal(string columnName)
        {
            return (decimal)m_row[columnName];
        }

        protected bool GetBool(string columnName)
        {
            return (bool)m_row[columnName];
        }

        protected string GetString(string columnName)
        {
            // Values other than DBNull become text through ToString.
            return m_row[columnName] is DBNull ? null : m_row[columnName].ToString();
        }

        protected T GetEnum<T>(string columnName)
        {
            // The parse ignores case, so a column holding "hw" yields the member HW.
            return (T)Enum.Parse(typeof(T), GetString(columnName), true);
        }

        public DataRow Row
        {
            get { return m_row; }
        }
    }
}

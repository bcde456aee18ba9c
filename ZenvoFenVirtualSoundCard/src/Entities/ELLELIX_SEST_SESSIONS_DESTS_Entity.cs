/*
 * Wraps one row of the ELLELIX_SEST_SESSIONS_DESTS table and exposes its Id, Flags_ACTIVE and Type
 * columns as typed properties. Each property finds its column by the name held in the
 * ELLELIX_SEST_SESSIONS_DESTS table description. Getters read the column version chosen by the
 * inherited RowVersion property. Setters write through the row indexer, which takes no version
 * argument.
 */
using System;
using System.Data;
using System.Text;
using ZenvoFen.VirtualSoundCard.Tables;

namespace ZenvoFen.VirtualSoundCard.Entities
{
    /// <summary>
    ///  Класс ELLELIX_SEST_SESSIONS_DESTS
    /// </summary>
    public class ELLELIX_SEST_SESSIONS_DESTS_Entity : AEntity
    {
        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="row">Данные сущности</param>
        public ELLELIX_SEST_SESSIONS_DESTS_Entity( DataRow row ) : base( row ) { }

        /// <summary>
        /// Возвращает или задает id_rec 
        /// </summary>
        public decimal Id
        {
            get
            {
                return m_row.GetDecimal( ELLELIX_SEST_SESSIONS_DESTS.Id.ColumnName, RowVersion );
            }
            set
            {
                m_row[ ELLELIX_SEST_SESSIONS_DESTS.Id.ColumnName ] = value;
            }
        }

        /// <summary>
        /// Возвращает или задает Flags_ACTIVE
        /// </summary>
        public bool Active
        {
            get
            {
                // Active is backed by the Flags_ACTIVE column, not by a column named Active.
                return m_row.GetBool( ELLELIX_SEST_SESSIONS_DESTS.Flags_ACTIVE.ColumnName, RowVersion );
            }
            set
            {
                m_row[ ELLELIX_SEST_SESSIONS_DESTS.Flags_ACTIVE.ColumnName ] = value;
            }
        }

        /// <summary>
        /// Возвращает или задает Type
        /// </summary>
        public string Type
        {
            get
            {
                return m_row.GetString( ELLELIX_SEST_SESSIONS_DESTS.Type.ColumnName, RowVersion );
            }
            set
            {
                m_row[ ELLELIX_SEST_SESSIONS_DESTS.Type.ColumnName ] = value;
            }
        }
    }
}

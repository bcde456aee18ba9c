/*
 * Exposes the destination identifier and the state of one ELLELIX_SRVT_COMMON_DSTS_INFO row. The
 * state is turned from stored text into the ELLELIX_SRVT_COMMON_DSTS_INFO.State.Type enumeration
 * and back again.
 */
using System;
using System.Data;
using System.Text;
using ZenvoFen.VirtualSoundCard.Tables;

namespace ZenvoFen.VirtualSoundCard.Entities
{
    /// <summary>
    /// Класс ELLELIX_SRVT_COMMON_DSTS_INFO
    /// </summary>
    public class ELLELIX_SRVT_COMMON_DSTS_INFO_Entity : AEntity
    {
        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="row">Данные сущности</param>
        public ELLELIX_SRVT_COMMON_DSTS_INFO_Entity( DataRow row ) : base( row ) { }

        /// <summary>
        /// Возвращает или задает идентификатор назначения
        /// </summary>
        public decimal Id
        {
            get
            {
                // This getter and the State getter pass no RowVersion argument, unlike the getters
                // of the other entities.
                return m_row.GetDecimal( ELLELIX_SRVT_COMMON_DSTS_INFO.CommonDstId.ColumnName );
            }
            set
            {
                m_row[ ELLELIX_SRVT_COMMON_DSTS_INFO.CommonDstId.ColumnName ] = value;
            }
        } 

        /// <summary>
        /// Возвращает или задает состояние.
        /// </summary>
        public ELLELIX_SRVT_COMMON_DSTS_INFO.State.Type State
        {
            get
            {
                // State is parsed case-insensitively with Enum.Parse, which throws when the stored
                // text names no member. The setter stores the member name from ToString, so values
                // written here parse back.
                return (ELLELIX_SRVT_COMMON_DSTS_INFO.State.Type) Enum.Parse(
                    typeof( ELLELIX_SRVT_COMMON_DSTS_INFO.State.Type ),
                    m_row.GetString( ELLELIX_SRVT_COMMON_DSTS_INFO.State.ColumnName ),
                    true );
            }
            set
            {
                m_row[ ELLELIX_SRVT_COMMON_DSTS_INFO.State.ColumnName ] = value.ToString( );
            }
        }
    }
}

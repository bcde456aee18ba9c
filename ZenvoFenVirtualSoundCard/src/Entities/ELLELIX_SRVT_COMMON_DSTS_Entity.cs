/*
 * Presents one row of the ELLELIX_SRVT_COMMON_DSTS table as a destination with identifier, name,
 * codec, address, port and TTL. Reads pass the inherited RowVersion, so a caller can set it to
 * Original to see values as they were before unaccepted edits. Writes go straight to the row
 * through its indexer, which has no version argument. Port and TTL come back as decimal, so
 * narrowing to an integer port or hop count is left to the caller.
 */
using System.Data;
using System.Text;
using ZenvoFen.VirtualSoundCard.Tables;

namespace ZenvoFen.VirtualSoundCard.Entities
{
    /// <summary>
    ///  Класс ELLELIX_SRVT_COMMON_DSTS
    /// </summary>
    public class ELLELIX_SRVT_COMMON_DSTS_Entity : AEntity
    {
        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="row">Данные сущности</param>
        public ELLELIX_SRVT_COMMON_DSTS_Entity( DataRow row ) : base( row ) { }

        /// <summary>
        /// Возвращает или задает идентификатор назначения
        /// </summary>
        public decimal Id
        {
            get
            {
                // Id is backed by the CommonDstId column, a column name that the
                // ELLELIX_SRVT_COMMON_DSTS_INFO entity also uses for its Id.
                return m_row.GetDecimal( ELLELIX_SRVT_COMMON_DSTS.CommonDstId.ColumnName, RowVersion );
            }
            set
            {
                m_row[ ELLELIX_SRVT_COMMON_DSTS.CommonDstId.ColumnName ] = value;
            }
        }

        /// <summary>
        /// Возвращает или задает имя назначения
        /// </summary>
        public string Name
        {
            get
            {
                return m_row.GetString( ELLELIX_SRVT_COMMON_DSTS.pName.ColumnName, RowVersion );
            }
            set
            {
                m_row[ ELLELIX_SRVT_COMMON_DSTS.pName.ColumnName ] = value;
            }
        }

        /// <summary>
        /// Возвращает или задает кодек
        /// </summary>
        public string Codec
        {
            get
            {
                return m_row.GetString( ELLELIX_SRVT_COMMON_DSTS.Codec.ColumnName, RowVersion );
            }
            set
            {
                m_row[ ELLELIX_SRVT_COMMON_DSTS.Codec.ColumnName ] = value;
            }
        }

        /// <summary>
        /// Возвращает или задает IP адрес
        /// </summary>
        public string Address
        {
            get
            {
                // Address is kept as text from the pAddress column; nothing here parses or checks
                // it as an IP address.
                return m_row.GetString( ELLELIX_SRVT_COMMON_DSTS.pAddress.ColumnName, RowVersion );
            }
            set
            {
                m_row[ ELLELIX_SRVT_COMMON_DSTS.pAddress.ColumnName ] = value;
            }
        }
        
        /// <summary>
        /// Возвращает или задает IP порт
        /// </summary>
        public decimal Port
        {
            get
            {
                // Port is a decimal, and no range check is applied when it is assigned here.
                return m_row.GetDecimal( ELLELIX_SRVT_COMMON_DSTS.Port.ColumnName, RowVersion );
            }
            set
            {
                m_row[ ELLELIX_SRVT_COMMON_DSTS.Port.ColumnName ] = value;
            }
        }

        /// <summary>
        /// Возвращает или задает TTL
        /// </summary>
        public decimal TTL
        {
            get
            {
                return m_row.GetDecimal( ELLELIX_SRVT_COMMON_DSTS.Ttl.ColumnName, RowVersion );
            }
            set
            {
                m_row[ ELLELIX_SRVT_COMMON_DSTS.Ttl.ColumnName ] = value;
            }
        }
        
    }
}

using System.Collections.Generic;
using System.Data;
using System.Text;
using ZenvoFen.VirtualSoundCard.Tables;

namespace ZenvoFen.VirtualSoundCard.Entities
{
    /// <summary>
    ///  Класс ELLELIX_SEST_SESSIONS
    /// </summary>
    public class ELLELIX_SEST_SESSIONS_Entity : AEntity
    {
        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="row">Данные сущности</param>
        public ELLELIX_SEST_SESSIONS_Entity( DataRow row ) : base( row ) { }

        /// <summary>
        /// Возвращает список сущностей. Если DataView не валиден, то создает пустой список.
        /// </summary>
        /// <param name="dataView">Выборка данных</param>
        public static List<ELLELIX_SEST_SESSIONS_Entity> GetAll( DataView dataView )
        {
            List<ELLELIX_SEST_SESSIONS_Entity> list = new List<ELLELIX_SEST_SESSIONS_Entity>();
            // A null view and a view over another table both give an empty list, so callers cannot
            // tell the two apart. Rows are wrapped only when the table name matches.
            if ((dataView == null) || (dataView.Table.TableName != ELLELIX_SEST_SESSIONS.TableName))
                return list;

            // Iterating the view, not the table, keeps the view's filter and sort order.
            foreach (DataRowView row in dataView)
                list.Add( new ELLELIX_SEST_SESSIONS_Entity( row.Row ) );

            return list;
        }

        /// <summary>
        /// Возвращает SessionId
        /// </summary>
        public decimal SessionId
        {
            get
            {
                // SessionId has no setter. Only pName and PanelDelay are written back to the row.
                return m_row.GetDecimal( ELLELIX_SEST_SESSIONS.SessionId.ColumnName );
            }
        }

        /// <summary>
        /// Возвращает или задает pName
        /// </summary>
        public string pName
        {
            get
            {
                return m_row.GetString( ELLELIX_SEST_SESSIONS.pName.ColumnName );
            }
            set
            {
                m_row[ ELLELIX_SEST_SESSIONS.pName.ColumnName ] = value;
            }
        }

        /// <summary>
        /// Возвращает FreeRideID
        /// </summary>
        public decimal FreeRideId
        {
            get
            {
                return m_row.GetDecimal( ELLELIX_SEST_SESSIONS.FreeRideId.ColumnName );
            }
        }

        /// <summary>
        /// Возвращает признак того, что сессия свободная
        /// </summary>
        public bool IsFreeRide
        {
            get
            {
                // This is a strict greater-than test, while IsNotFreeRide tests equality. A
                // FreeRideId below NoFreeRideId makes both properties false.
                return FreeRideId > ELLELIX_SEST_SESSIONS.FreeRideId.NoFreeRideId ;
            }
        }

        /// <summary>
        /// Возвращает признак того, что сессия не свободная
        /// </summary>
        public bool IsNotFreeRide
        {
            get
            {
                return FreeRideId == ELLELIX_SEST_SESSIONS.FreeRideId.NoFreeRideId;
            }
        }
         
        /// <summary>
        /// Возвращает или задает PanelDelay
        /// </summary>
        public decimal PanelDelay
        {
            get
            {
                return m_row.GetDecimal( ELLELIX_SEST_SESSIONS.PanelDelay.ColumnName );
            }
            set
            {
                m_row[ ELLELIX_SEST_SESSIONS.PanelDelay.ColumnName ] = value;
            }
        }
    }
}

/*
 * Represents one ELLELIX_SRVT_GROUPS_RECS row, which carries a GroupId, its own RecId, a record
 * type, a hardware source identifier and an element Id. GetAll builds the list from a DataView
 * only when the view's table has the ELLELIX_SRVT_GROUPS_RECS name, and otherwise returns an empty
 * list. The Type property converts between the stored text and the
 * ELLELIX_SRVT_GROUPS_RECS.Type.ValueType enumeration. Every row read through Type must therefore
 * hold a valid member name.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using ZenvoFen.VirtualSoundCard.Tables;

namespace ZenvoFen.VirtualSoundCard.Entities
{
    /// <summary>
    /// Класс ELLELIX_SRVT_GROUPS_RECS
    /// </summary>
    public class ELLELIX_SRVT_GROUPS_RECS_Entity : AEntity
    {
        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="row">Данные сущности</param>
        public ELLELIX_SRVT_GROUPS_RECS_Entity( DataRow row ) : base( row ) { }

        /// <summary>
        /// Возвращает список сущностей. Если DataView не валиден, то создает пустой список.
        /// </summary>
        /// <param name="dataView">Выборка данных</param>
        public static List<ELLELIX_SRVT_GROUPS_RECS_Entity> GetAll( DataView dataView )
        {
            List<ELLELIX_SRVT_GROUPS_RECS_Entity> list = new List<ELLELIX_SRVT_GROUPS_RECS_Entity>( );
            // Table names are compared exactly and case-sensitively. A null view short-circuits
            // before Table is touched.
            if ( (dataView == null) || (dataView.Table.TableName != ELLELIX_SRVT_GROUPS_RECS.TableName) )
                return list;

            foreach (DataRowView row in dataView)
                list.Add( new ELLELIX_SRVT_GROUPS_RECS_Entity( row.Row ) );

            return list;
        }

        /// <summary>
        /// Возвращает или задает идентификатор записи
        /// </summary>
        public decimal RecordId
        {
            get
            {
                // RecordId reads the RecId column, which is separate from the Id column behind the
                // Id property below.
                return m_row.GetDecimal( ELLELIX_SRVT_GROUPS_RECS.RecId.ColumnName, RowVersion );
            }
            set
            {
                m_row[ ELLELIX_SRVT_GROUPS_RECS.RecId.ColumnName ] = value;
            }
        }

        /// <summary>
        /// Возвращает или задает GroupId
        /// </summary>
        public decimal GroupId
        {
            get
            {
                return m_row.GetDecimal( ELLELIX_SRVT_GROUPS_RECS.GroupId.ColumnName, RowVersion );
            }
            set
            {
                m_row[ ELLELIX_SRVT_GROUPS_RECS.GroupId.ColumnName ] = value;
            }
        }

        /// <summary>
        /// Возвращает или задает тип записи
        /// </summary>
        public ELLELIX_SRVT_GROUPS_RECS.Type.ValueType Type
        {
            get
            {
                // Parsing ignores case, so stored text that differs only in letter case from a
                // member name still maps. Unknown text or null makes Enum.Parse throw, so reading
                // Type on such a row fails.
                return (ELLELIX_SRVT_GROUPS_RECS.Type.ValueType) Enum.Parse(
                    typeof( ELLELIX_SRVT_GROUPS_RECS.Type.ValueType ),
                    m_row.GetString( ELLELIX_SRVT_GROUPS_RECS.Type.ColumnName, RowVersion ),
                    true /*ignore case*/ );
            }
            set
            {
                // Writes the member name, so a value set here parses back in the getter.
                m_row[ ELLELIX_SRVT_GROUPS_RECS.Type.ColumnName ] = value.ToString( );
            }
        }

        /// <summary>
        /// Возвращает или задает HardwareSourceID
        /// </summary>
        public decimal HardwareSourceId
        {
            get
            {
                // HardwareSourceId is backed by the HwSourceId column.
                return m_row.GetDecimal( ELLELIX_SRVT_GROUPS_RECS.HwSourceId.ColumnName, RowVersion );
            }
            set
            {
                m_row[ ELLELIX_SRVT_GROUPS_RECS.HwSourceId.ColumnName ] = value;
            }
        }

        /// <summary>
        /// Возвращает или задает идентификатор элемента записи
        /// </summary>
        public decimal Id
        {
            get
            {
                return m_row.GetDecimal( ELLELIX_SRVT_GROUPS_RECS.Id.ColumnName, RowVersion );
            }
            set
            {
                m_row[ ELLELIX_SRVT_GROUPS_RECS.Id.ColumnName ] = value;
            }
        }
    }
}

/*
 * Maps rows of the ELLELIX_SRVT_GROUPS table to entities that carry an identifier, name, parent
 * group, mute flag and volume. GetAll wraps each row of a DataView, but only when the view is
 * built over a table with the expected name. A view of another table therefore yields an empty
 * list rather than entities reading unrelated columns. The Name, Mute and Volume setters first
 * compare with the value read through RowVersion, and they write only when it differs.
 */
using System.Collections.Generic;
using System.Data;
using System.Text;
using ZenvoFen.VirtualSoundCard.Tables;

namespace ZenvoFen.VirtualSoundCard.Entities
{
    /// <summary>
    /// Класс ELLELIX_SRVT_GROUPS
    /// </summary>
    public class ELLELIX_SRVT_GROUPS_Entity : AEntity
    {
        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="row">Данные сущности</param>
        public ELLELIX_SRVT_GROUPS_Entity( DataRow row ) : base( row ) { }

        /// <summary>
        ///  Возвращает список сущностей. Если DataView не валиден, то создает пустой список.
        /// </summary>
        /// <param name="dataView">Выборка данных</param>
        public static List<ELLELIX_SRVT_GROUPS_Entity> GetAll( DataView dataView )
        {
            List<ELLELIX_SRVT_GROUPS_Entity> list = new List<ELLELIX_SRVT_GROUPS_Entity>( );

            // A null view, or one over a table with a different name, gives an empty list rather
            // than an exception. The name test is exact and case-sensitive.
            if ( (dataView == null) || (dataView.Table.TableName != ELLELIX_SRVT_GROUPS.TableName) )
                return list;

            // Rows come in the view's filter and sort order. Each entity wraps the table's own
            // DataRow, so its setters change the table.
            foreach (DataRowView row in dataView)
                list.Add( new ELLELIX_SRVT_GROUPS_Entity( row.Row ) );

            return list;
        }

        /// <summary>
        /// Возвращает или задает GroupId
        /// </summary>
        public decimal GroupId
        {
            get
            {
                return m_row.GetDecimal( ELLELIX_SRVT_GROUPS.GroupId.ColumnName, RowVersion );
            }
            set
            {
                m_row[ ELLELIX_SRVT_GROUPS.GroupId.ColumnName ] = value;
            }
        }
        
        /// <summary>
        /// Возвращает или задает Name
        /// </summary>
        public string Name
        {
            get
            {
                return m_row.GetString( ELLELIX_SRVT_GROUPS.pName.ColumnName, RowVersion );
            }
            set
            {
                // The comparison uses the version selected by RowVersion. With RowVersion set to
                // Original and the current name edited from "A" to "B", assigning "A" is skipped
                // and the row keeps "B".
                if (Name != value)
                {
                    m_row[ELLELIX_SRVT_GROUPS.pName.ColumnName] = value;
                }
            }
        }

        /// <summary>
        /// Возвращает или задает ParentGroupId
        /// </summary>
        public decimal ParentGroupId
        {
            get
            {
                return m_row.GetDecimal( ELLELIX_SRVT_GROUPS.ParentGroupId.ColumnName, RowVersion );
            }
            set
            {
                m_row[ ELLELIX_SRVT_GROUPS.ParentGroupId.ColumnName ] = value;
            }
        }

        /// <summary>
        /// Возвращает или задает MUTE
        /// </summary>
        public bool Mute
        {
            get
            {
                return m_row.GetBool( ELLELIX_SRVT_GROUPS.Flags_MUTE.ColumnName, RowVersion );
            }
            set
            {
                if ( Mute != value)
                {
                    m_row[ELLELIX_SRVT_GROUPS.Flags_MUTE.ColumnName] = value;
                }
            }
        }

        /// <summary>
        /// Возвращает или задает Volume
        /// </summary>
        public decimal Volume
        {
            get
            {
                return m_row.GetDecimal( ELLELIX_SRVT_GROUPS.Volume.ColumnName, RowVersion );
            }
            set
            {
                if ( Volume != value )
                {
                    m_row[ELLELIX_SRVT_GROUPS.Volume.ColumnName] = value;
                }
            }
        }
    }
}

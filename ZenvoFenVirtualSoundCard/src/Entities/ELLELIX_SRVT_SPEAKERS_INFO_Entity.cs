/*
 * Wraps rows of the ELLELIX_SRVT_SPEAKERS_INFO table, which carry speaker information keyed by
 * SpeakerId and SessionId. That information covers state, power supply, impedances, available
 * gain, the multicast endpoint and SD card synchronization counters. GetAll turns a view over that
 * table into entities, and returns an empty list for a null view or any other table.
 * IsSynchronizing and SynchronizationProgress combine the SdSyncState text with the byte counters
 * to give a percentage. State maps stored text to the State.Type enumeration. Identifier and SD
 * card properties are read-only; the rest can be written back to the row.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using ZenvoFen.VirtualSoundCard.Tables;

namespace ZenvoFen.VirtualSoundCard.Entities
{
    /// <summary>
    /// Класс ELLELIX_SRVT_SPEAKERS_INFO
    /// </summary>
    public class ELLELIX_SRVT_SPEAKERS_INFO_Entity : AEntity
    {
        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="row">Данные сущности</param>
        public ELLELIX_SRVT_SPEAKERS_INFO_Entity( DataRow row ) : base( row ) { }

        /// <summary>
        /// Возвращает список сущностей. Если DataView не валиден, то создает пустой список.
        /// </summary>
        /// <param name="speakersInformationDataView">Выборка данных</param>
        public static List<ELLELIX_SRVT_SPEAKERS_INFO_Entity> GetAll( DataView speakersInformationDataView )
        {
            List<ELLELIX_SRVT_SPEAKERS_INFO_Entity> list = new List<ELLELIX_SRVT_SPEAKERS_INFO_Entity>( );
            // A null view returns before its Table is read. Otherwise the table name must match
            // exactly, including case.
            if ( (speakersInformationDataView == null) || (speakersInformationDataView.Table.TableName != ELLELIX_SRVT_SPEAKERS_INFO.TableName) )
                return list;

            // Each entity wraps the view's underlying DataRow in view order, so edits through the
            // setters change the table.
            foreach (DataRowView row in speakersInformationDataView)
                list.Add( new ELLELIX_SRVT_SPEAKERS_INFO_Entity( row.Row ) );

            return list;
        }
         
        /// <summary>
        /// Возвращает SpeakerId
        /// </summary>
        public decimal SpeakerId
        {
            // SpeakerId and SessionId have getters only, so they cannot be changed through this
            // entity.
            get
            {
                return m_row.GetDecimal( ELLELIX_SRVT_SPEAKERS_INFO.SpeakerId.ColumnName, RowVersion );
            }
        }

        /// <summary>
        /// Возвращает SessionId
        /// </summary>
        public decimal SessionId
        {
            get
            {
                return m_row.GetDecimal( ELLELIX_SRVT_SPEAKERS_INFO.SessionId.ColumnName, RowVersion );
            }
        }

        public string SdCardState
        {
            get
            {
                // SdCardState and SdSyncState are returned as raw text; only SdSyncState is
                // interpreted, by IsSynchronizing.
                return m_row.GetString( ELLELIX_SRVT_SPEAKERS_INFO.SdCardState.ColumnName, RowVersion );
            }
        }

        public decimal SdSyncBytesTotal
        {
            get
            {
                return m_row.GetDecimal( ELLELIX_SRVT_SPEAKERS_INFO.SdSyncBytesTotal.ColumnName, RowVersion );
            }
        }

        public decimal SdSyncBytesSent
        {
            get
            {
                return m_row.GetDecimal( ELLELIX_SRVT_SPEAKERS_INFO.SdSyncBytesSent.ColumnName, RowVersion );
            }
        }

        public string SdSyncState
        {
            get
            {
                return m_row.GetString( ELLELIX_SRVT_SPEAKERS_INFO.SdSyncState.ColumnName, RowVersion );
            }
        }

        /// <summary>
        /// Возвращает признак того, что выполняется синхронизация
        /// </summary>
        public bool IsSynchronizing
        {
            get
            {
                // Exact, case-sensitive match against three state strings; any other value,
                // including null, counts as not synchronizing. SdSyncState is read from the row on
                // each comparison.
                return SdSyncState == "PROCESSING" || SdSyncState == "COLLECTING" || SdSyncState == "BUSY";
            }
        }

        /// <summary>
        /// Возвращает прогресс синхронизации в процентах
        /// </summary>
        public int SynchronizationProgress
        {
            get
            {
                // Outside those three states the progress is 0, even if the counters hold values.
                if (!IsSynchronizing) return 0;
                // A zero total would make the decimal division throw DivideByZeroException, so the
                // property reports 0 instead.
                if (SdSyncBytesTotal == 0) return 0;
                // The division is done in decimal before scaling, and the cast truncates toward
                // zero. For example, 512 sent of 2048 gives 0.25 * 100 = 25, and 1 of 3 gives
                // 33.33…, which becomes 33.
                return (int)(SdSyncBytesSent / SdSyncBytesTotal * 100);
            }
        }

        /// <summary>
        /// Возвращает или задает состояние.
        /// </summary>
        public ELLELIX_SRVT_SPEAKERS_INFO.State.Type State
        {
            get
            {
                // Unlike the other getters of this class, this one passes no RowVersion.
                // Enum.Parse throws when the stored text is not a member name of State.Type.
                return (ELLELIX_SRVT_SPEAKERS_INFO.State.Type) Enum.Parse(
                    typeof( ELLELIX_SRVT_SPEAKERS_INFO.State.Type ),
                    m_row.GetString( ELLELIX_SRVT_SPEAKERS_INFO.State.ColumnName ),
                    true );
            }
            set
            {
                // Stores the enumeration member name, which the getter parses back
                // case-insensitively.
                m_row[ ELLELIX_SRVT_SPEAKERS_INFO.State.ColumnName ] = value.ToString( );
            }
        }

        /// <summary>
        /// Возвращает или задает блок питания
        /// </summary>
        public string PowerSupply
        {
            get
            {
                return m_row.GetString( ELLELIX_SRVT_SPEAKERS_INFO.PowerSupply.ColumnName, RowVersion );
            }
            set
            {
                m_row[ ELLELIX_SRVT_SPEAKERS_INFO.PowerSupply.ColumnName ] = value;
            }
        }

        /// <summary>
        /// Возвращает или задает импеданс левого канала
        /// </summary>
        public decimal ImpLeft
        {
            get
            {
                // ImpLeft and ImpRight read the ImpedLeft and ImpedRight columns as decimals.
                return m_row.GetDecimal( ELLELIX_SRVT_SPEAKERS_INFO.ImpedLeft.ColumnName, RowVersion );
            }
            set
            {
                m_row[ ELLELIX_SRVT_SPEAKERS_INFO.ImpedLeft.ColumnName ] = value;
            }
        }

        /// <summary>
        /// Возвращает или задает импеданс правого канала
        /// </summary>
        public decimal ImpRight
        {
            get
            {
                return m_row.GetDecimal( ELLELIX_SRVT_SPEAKERS_INFO.ImpedRight.ColumnName, RowVersion );
            }
            set
            {
                m_row[ ELLELIX_SRVT_SPEAKERS_INFO.ImpedRight.ColumnName ] = value;
            }
        }

        /// <summary>
        /// Возвращает или задает MaxAvailableGain
        /// </summary>
        public decimal MaxAvailGain
        {
            get
            {
                return m_row.GetDecimal( ELLELIX_SRVT_SPEAKERS_INFO.MaxAvailGain.ColumnName, RowVersion );
            }
            set
            {
                m_row[ ELLELIX_SRVT_SPEAKERS_INFO.MaxAvailGain.ColumnName ] = value;
            }
        }

        /// <summary>
        /// Возвращает или задает MulticastAddress
        /// </summary>
        public string MulticastAddress
        {
            get
            {
                // MulticastAddress is text from pMulticastAddress, and MulticastPort is a decimal;
                // neither is validated here.
                return m_row.GetString( ELLELIX_SRVT_SPEAKERS_INFO.pMulticastAddress.ColumnName, RowVersion );
            }
            set
            {
                m_row[ ELLELIX_SRVT_SPEAKERS_INFO.pMulticastAddress.ColumnName ] = value;
            }
        }

        /// <summary>
        /// Возвращает или задает MulticastPort
        /// </summary>
        public decimal MulticastPort
        {
            get
            {
                return m_row.GetDecimal( ELLELIX_SRVT_SPEAKERS_INFO.MulticastPort.ColumnName, RowVersion );
            }
            set
            {
                m_row[ ELLELIX_SRVT_SPEAKERS_INFO.MulticastPort.ColumnName ] = value;
            }
        }
    }
}

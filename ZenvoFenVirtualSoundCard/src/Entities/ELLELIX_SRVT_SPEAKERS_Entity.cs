/*
 * Gives typed access to one ELLELIX_SRVT_SPEAKERS row. The row holds identity (id, name, serial,
 * MAC), audio settings (volume, delay, gain, format strings, channel) and a set of boolean request
 * and mode flags. Every getter reads the version chosen by the inherited RowVersion. Every setter
 * writes through the row indexer, so changes land in the DataTable and are seen by anything else
 * holding the same DataRow. Most properties map one-to-one to a column; only AudioChannel
 * transforms the stored value, shifting it by one in each direction.
 */
using System.Data;
using System.Text;
using ZenvoFen.VirtualSoundCard.Tables;

namespace ZenvoFen.VirtualSoundCard.Entities
{
    /// <summary>
    /// Класс ELLELIX_SRVT_SPEAKERS
    /// </summary>
    public class ELLELIX_SRVT_SPEAKERS_Entity : AEntity
    {
        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="row">Данные сущности</param>
        public ELLELIX_SRVT_SPEAKERS_Entity( DataRow row ) : base( row ) { }

        /// <summary>
        /// Возвращает или задает идентификатор динамика
        /// </summary>
        public decimal SpeakerId
        {
            get
            {
                // SpeakerId reads the SpeakerId column. ELLELIX_SRVT_SPEAKERS_INFO_Entity exposes
                // a column of the same name on its own table.
                return m_row.GetDecimal( ELLELIX_SRVT_SPEAKERS.SpeakerId.ColumnName, RowVersion );
            }
            set
            {
                m_row[ ELLELIX_SRVT_SPEAKERS.SpeakerId.ColumnName ] = value;
            }
        }

        /// <summary>
        /// Возвращает или задает имя динамика
        /// </summary>
        public string Name
        {
            get
            {
                return m_row.GetString( ELLELIX_SRVT_SPEAKERS.pName.ColumnName, RowVersion );
            }
            set
            {
                m_row[ ELLELIX_SRVT_SPEAKERS.pName.ColumnName ] = value;
            }
        }

        /// <summary>
        /// Возвращает или задает MsgbChannId
        /// </summary>
        public decimal MsgbChannId
        {
            get
            {
                return m_row.GetDecimal( ELLELIX_SRVT_SPEAKERS.MsgbChannId.ColumnName, RowVersion );
            }
            set
            {
                m_row[ ELLELIX_SRVT_SPEAKERS.MsgbChannId.ColumnName ] = value;
            }
        }

        /// <summary>
        /// Возвращает или задает громкость
        /// </summary>
        public decimal Volume
        {
            get
            {
                // Volume and Delay are decimals and are written without a range check in this
                // class.
                return m_row.GetDecimal( ELLELIX_SRVT_SPEAKERS.Volume.ColumnName, RowVersion );
            }
            set
            {
                m_row[ ELLELIX_SRVT_SPEAKERS.Volume.ColumnName ] = value;
            }
        }

        /// <summary>
        /// Возвращает или задает признак выключения звука
        /// </summary>
        public bool Muted
        {
            get
            {
                // Muted is backed by Flags_MUTE. Unlike the Mute setter of the group entity, this
                // setter writes even when the value is unchanged.
                return m_row.GetBool( ELLELIX_SRVT_SPEAKERS.Flags_MUTE.ColumnName, RowVersion );
            }
            set
            {
                m_row[ ELLELIX_SRVT_SPEAKERS.Flags_MUTE.ColumnName ] = value;
            }
        }

        /// <summary>
        /// Возвращает или задает серийный номер динамика
        /// </summary>
        public string SerialNumber
        {
            get
            {
                // SerialNumber and MAC read the UniKey_Serial and UniKey_Mac columns as plain
                // text, with no format check.
                return m_row.GetString( ELLELIX_SRVT_SPEAKERS.UniKey_Serial.ColumnName, RowVersion );
            }
            set
            {
                m_row[ ELLELIX_SRVT_SPEAKERS.UniKey_Serial.ColumnName ] = value;
            }
        }

        /// <summary>
        /// Возвращает или задает MAC адрес динамика
        /// </summary>
        public string MAC
        {
            get
            {
                return m_row.GetString( ELLELIX_SRVT_SPEAKERS.UniKey_Mac.ColumnName, RowVersion );
            }
            set
            {
                m_row[ ELLELIX_SRVT_SPEAKERS.UniKey_Mac.ColumnName ] = value;
            }
        }

        /// <summary>
        /// Возвращает или задает Delay
        /// </summary>
        public decimal Delay
        {
            get
            {
                return m_row.GetDecimal( ELLELIX_SRVT_SPEAKERS.Delay.ColumnName, RowVersion );
            }
            set
            {
                m_row[ ELLELIX_SRVT_SPEAKERS.Delay.ColumnName ] = value;
            }
        }

        /// <summary>
        /// ResetFlag, BlinkFlag, SyncSDCardFlag and FormatSDCardFlag map directly to the
        /// Flags_RESET_REQ, Flags_BLINK_REQ, Flags_SYNC_NOW and Flags_FORMAT_REQ columns. Setting
        /// one only changes the row, and nothing in this class clears it again.
        /// </summary>
        public bool ResetFlag
        {
            get
            {
                return m_row.GetBool( ELLELIX_SRVT_SPEAKERS.Flags_RESET_REQ.ColumnName, RowVersion );
            }

            set
            {
                m_row[ ELLELIX_SRVT_SPEAKERS.Flags_RESET_REQ.ColumnName ] = value;
            }
        }

        public bool BlinkFlag
        {
            get
            {
                return m_row.GetBool( ELLELIX_SRVT_SPEAKERS.Flags_BLINK_REQ.ColumnName, RowVersion );
            }

            set
            {
                m_row[ ELLELIX_SRVT_SPEAKERS.Flags_BLINK_REQ.ColumnName ] = value;
            }
        }

        public bool SyncSDCardFlag
        {
            get
            {
                return m_row.GetBool( ELLELIX_SRVT_SPEAKERS.Flags_SYNC_NOW.ColumnName, RowVersion );
            }

            set
            {
                m_row[ ELLELIX_SRVT_SPEAKERS.Flags_SYNC_NOW.ColumnName ] = value;
            }
        }

        public bool FormatSDCardFlag
        {
            get
            {
                return m_row.GetBool( ELLELIX_SRVT_SPEAKERS.Flags_FORMAT_REQ.ColumnName, RowVersion );
            }

            set
            {
                m_row[ ELLELIX_SRVT_SPEAKERS.Flags_FORMAT_REQ.ColumnName ] = value;
            }
        }

        /// <summary>
        /// Возвращает или задает MaxGain
        /// </summary>
        public decimal MaxGain
        {
            get
            {
                // MaxGain is stored as given. It is not compared with MaxAvailGain of
                // ELLELIX_SRVT_SPEAKERS_INFO_Entity or with any other value here.
                return m_row.GetDecimal( ELLELIX_SRVT_SPEAKERS.MaxGain.ColumnName, RowVersion );
            }
            set
            {
                m_row[ ELLELIX_SRVT_SPEAKERS.MaxGain.ColumnName ] = value;
            }
        }

        /// <summary>
        /// Возвращает или задает SamplesPerSec
        /// </summary>
        public string Freq
        {
            get
            {
                // Freq, Bits and Channel are the ConParams_Format_* columns held as strings. A
                // stored sample rate of 48000 is returned as the text "48000", and the caller must
                // parse it.
                return m_row.GetString( ELLELIX_SRVT_SPEAKERS.ConParams_Format_SamplesPerSec.ColumnName, RowVersion );
            }
            set
            {
                m_row[ ELLELIX_SRVT_SPEAKERS.ConParams_Format_SamplesPerSec.ColumnName ] = value;
            }
        }

        /// <summary>
        /// Возвращает или задает BitsPerSample
        /// </summary>
        public string Bits
        {
            get
            {
                return m_row.GetString( ELLELIX_SRVT_SPEAKERS.ConParams_Format_BitsPerSample.ColumnName, RowVersion );
            }
            set
            {
                m_row[ ELLELIX_SRVT_SPEAKERS.ConParams_Format_BitsPerSample.ColumnName ] = value;
            }
        }

        /// <summary>
        /// Возвращает или задает Channels
        /// </summary>
        public string Channel
        {
            get
            {
                // Channel here is the text from ConParams_Format_Channels. The row's Channel
                // column is exposed by AudioChannel instead.
                return m_row.GetString( ELLELIX_SRVT_SPEAKERS.ConParams_Format_Channels.ColumnName, RowVersion );
            }
            set
            {
                m_row[ ELLELIX_SRVT_SPEAKERS.ConParams_Format_Channels.ColumnName ] = value;
            }
        }

        /// <summary>
        /// Возвращает или задает BitRate
        /// </summary>
        public string BitRate
        {
            get
            {
                // BitRate is likewise text, read from ConParams_BitRate.
                return m_row.GetString( ELLELIX_SRVT_SPEAKERS.ConParams_BitRate.ColumnName, RowVersion );
            }
            set
            {
                m_row[ ELLELIX_SRVT_SPEAKERS.ConParams_BitRate.ColumnName ] = value;
            }
        }

        public bool BridgedFlag
        {
            get
            {
                return m_row.GetBool( ELLELIX_SRVT_SPEAKERS.Flags_BRIDGED.ColumnName, RowVersion );
            }

            set
            {
                m_row[ ELLELIX_SRVT_SPEAKERS.Flags_BRIDGED.ColumnName ] = value;
            }
        }

        public bool MulticastFlag
        {
            get
            {
                // MulticastFlag returns the Flags_NO_MULTICAST column unchanged, with no
                // inversion, so true here means that column is set.
                return m_row.GetBool( ELLELIX_SRVT_SPEAKERS.Flags_NO_MULTICAST.ColumnName, RowVersion );
            }

            set
            {
                m_row[ ELLELIX_SRVT_SPEAKERS.Flags_NO_MULTICAST.ColumnName ] = value;
            }
        }

        public bool TelnetFlag
        {
            get
            {
                return m_row.GetBool( ELLELIX_SRVT_SPEAKERS.Flags_ENABLE_TELNET.ColumnName, RowVersion );
            }

            set
            {
                m_row[ ELLELIX_SRVT_SPEAKERS.Flags_ENABLE_TELNET.ColumnName ] = value;
            }
        }

        public bool ReleFlag
        {
            get
            {
                // ReleFlag is backed by the Flags_RELAY_ON_TRANSMIT column, read and written
                // as-is.
                return m_row.GetBool( ELLELIX_SRVT_SPEAKERS.Flags_RELAY_ON_TRANSMIT.ColumnName, RowVersion );
            }

            set
            {
                m_row[ ELLELIX_SRVT_SPEAKERS.Flags_RELAY_ON_TRANSMIT.ColumnName ] = value;
            }
        }

        public decimal AudioChannel
        {
            get
            {
                // The Channel column is stored zero-based and shown one-based, so a stored 0 reads
                // as 1 and a stored 1 reads as 2.
                return m_row.GetDecimal( ELLELIX_SRVT_SPEAKERS.Channel.ColumnName, RowVersion ) + 1;
            }

            set
            {
                // The setter undoes the shift, so assigning 2 stores 1. Assigning 0 would store
                // -1, as no range check happens here.
                m_row[ ELLELIX_SRVT_SPEAKERS.Channel.ColumnName ] = value - 1;
            }
        }
    }
}

/*
 * Typed view of one ELLELIX_SEST_HW_SOURCES_CONTROL row, with column names taken from the matching
 * table class in Tables. CdriType and Type are parsed from the column text into enums on each
 * read. Value is the one property that writes back into the row.
 */
using System.Data;
using NetSpeaker.DatabaseModel.Tables;
using TracePrintGenerated;

namespace NetSpeaker.DatabaseModel.Entities
{
    public class ELLELIX_SEST_HW_SOURCES_CONTROL_Entity : AEntity
    {
        public ELLELIX_SEST_HW_SOURCES_CONTROL_Entity(DataRow row) : base(row) { }

        public decimal HwSourceId
        {
            get { return GetDecimal(ELLELIX_SEST_HW_SOURCES_CONTROL.HwSourceId.ColumnName); }
        }

        public CDRI_E_TYPE CdriType
        {
            get { return GetEnum<CDRI_E_TYPE>(ELLELIX_SEST_HW_SOURCES_CONTROL.CdriType.ColumnName); }
        }

        public MEDIA_E_AUDIO_CONTROL_TYPE Type
        {
            get { return GetEnum<MEDIA_E_AUDIO_CONTROL_TYPE>(ELLELIX_SEST_HW_SOURCES_CONTROL.Type.ColumnName); }
        }

        public decimal Value
        {
            get { return GetDecimal(ELLELIX_SEST_HW_SOURCES_CONTROL.Value.ColumnName); }
            // Writes straight into the shared DataRow, so the change appears in its table and in
            // any other entity built over the same row.
            set { m_row[ELLELIX_SEST_HW_SOURCES_CONTROL.Value.ColumnName] = value; }
        }
    }
}

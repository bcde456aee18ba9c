/*
 * Read-only typed view of one ELLELIX_SEST_HW_SOURCES_DEFAULT row: the HwSourceId plus a type and
 * a role, parsed from column text into CDRI_E_TYPE and CDRI_E_MEDIA_ROLE on every read; column
 * names come from the table class in Tables.
 */
using System.Data;
using NetSpeaker.DatabaseModel.Tables;
using TracePrintGenerated;

namespace NetSpeaker.DatabaseModel.Entities
{
    public class ELLELIX_SEST_HW_SOURCES_DEFAULT_Entity : AEntity
    {
        public ELLELIX_SEST_HW_SOURCES_DEFAULT_Entity(DataRow row) : base(row) { }

        public decimal HwSourceId
        {
            get { return GetDecimal(ELLELIX_SEST_HW_SOURCES_DEFAULT.HwSourceId.ColumnName); }
        }

        public CDRI_E_TYPE CdriType
        {
            get { return GetEnum<CDRI_E_TYPE>(ELLELIX_SEST_HW_SOURCES_DEFAULT.CdriType.ColumnName); }
        }

        public CDRI_E_MEDIA_ROLE CdriRole
        {
            get { return GetEnum<CDRI_E_MEDIA_ROLE>(ELLELIX_SEST_HW_SOURCES_DEFAULT.CdriRole.ColumnName); }
        }
    }
}

/*
 * Read-only typed view of one ELLELIX_SEST_HW_SOURCES row: its id, its name from the pName column,
 * and Flags_PLAYBACK and Flags_RECORD as two separate bools, so one row can report both, either or
 * neither.
 */
using System.Data;
using NetSpeaker.DatabaseModel.Tables;

namespace NetSpeaker.DatabaseModel.Entities
{
    public class ELLELIX_SEST_HW_SOURCES_Entity : AEntity
    {
        public ELLELIX_SEST_HW_SOURCES_Entity(DataRow row) : base(row) { }

        public decimal HwSourceId
        {
            get { return GetDecimal(ELLELIX_SEST_HW_SOURCES.HwSourceId.ColumnName); }
        }

        public string Name
        {
            get { return GetString(ELLELIX_SEST_HW_SOURCES.pName.ColumnName); }
        }

        public bool Playback
        {
            get { return GetBool(ELLELIX_SEST_HW_SOURCES.Flags_PLAYBACK.ColumnName); }
        }

        public bool Record
        {
            get { return GetBool(ELLELIX_SEST_HW_SOURCES.Flags_RECORD.ColumnName); }
        }
    }
}

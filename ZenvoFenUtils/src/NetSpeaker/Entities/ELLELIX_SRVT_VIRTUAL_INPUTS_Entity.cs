/*
 * Read-only typed view of one ELLELIX_SRVT_VIRTUAL_INPUTS row: its VirtualInputId and the pName
 * column as Name, which is null when the column holds DBNull.
 */
using System.Data;
using NetSpeaker.DatabaseModel.Tables;

namespace NetSpeaker.DatabaseModel.Entities
{
    public class ELLELIX_SRVT_VIRTUAL_INPUTS_Entity : AEntity
    {
        public ELLELIX_SRVT_VIRTUAL_INPUTS_Entity(DataRow row) : base(row) { }

        public decimal VirtualInputId
        {
            get { return GetDecimal(ELLELIX_SRVT_VIRTUAL_INPUTS.VirtualInputId.ColumnName); }
        }

        public string Name
        {
            get { return GetString(ELLELIX_SRVT_VIRTUAL_INPUTS.pName.ColumnName); }
        }
    }
}

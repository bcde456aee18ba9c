using System.Data;

namespace Wrapper
{
    /// <summary>
    /// Data set holding the device's tables (DbDataTable) of one database.
    /// </summary>
    public class DbDataSet : DataSet
    {
        public DbDataTable FindTable(string name)
        {
            // Returns null both when the name is absent and when that table is not a DbDataTable.
            int i = Tables.IndexOf(name);
            if (i < 0)
                return null;
            return Tables[i] as DbDataTable;
        }
    }
}

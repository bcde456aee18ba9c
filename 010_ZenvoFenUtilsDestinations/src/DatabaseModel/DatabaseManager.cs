using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using NorlaLia.DatabaseModel.Entities;

namespace NorlaLia.DatabaseModel
{
    /// <summary>
    /// Creates typed entities over the rows of the Wrapper's tables
    /// </summary>
    public class DatabaseManager
    {
        private static DatabaseManager s_instance;

        public static DatabaseManager Instance
        {
            get
            {
                if (s_instance == null)
                {
                    s_instance = new DatabaseManager();
                }
                return s_instance;
            }
        }

        private DatabaseManager()
        {
        }

        public List<T> CreateEntities<T>(DataRowCollection rows) where T : AEntity
        {
            List<T> res = new List<T>();
            if (rows == null)
                return res;

            ConstructorInfo ci = typeof(T).GetConstructor(new[] { typeof(DataRow) });
            foreach (DataRow row in rows)
            {
                if (row.RowState == DataRowState.Deleted || row.RowState == DataRowState.Detached)
                    continue;
                res.Add(ci.Invoke(new object[] { row }) as T);
            }
            return res;
        }
    }
}

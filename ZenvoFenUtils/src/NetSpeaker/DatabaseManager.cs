/*
 * Turns DataRows into typed entity objects. Each public overload gathers rows into a list. The
 * private CreateEntities finds the entity's public constructor that takes one DataRow by
 * reflection and calls it once per row, so every entity type used here needs that constructor. The
 * DataRowCollection path drops Deleted and Detached rows, while the DataView path takes the rows
 * the view yields. A null input gives an empty list, and one lazily created instance serves all
 * callers.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using NetSpeaker.DatabaseModel.Entities;

namespace NetSpeaker.DatabaseModel
{
    /// <summary>
    /// Creates typed entities over the rows of the Wrapper's tables
    /// </summary>
    public class DatabaseManager
    {
        private static DatabaseManager s_instance;

        /// <summary>
        /// Created on the first read and reused afterwards; the private constructor makes this the
        /// only way to obtain an instance.
        /// </summary>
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

        public List<T> CreateEntities<T>(DataView view) where T : AEntity
        {
            List<DataRow> rows = new List<DataRow>();
            if (view != null)
            {
                // The view's own filter and sort decide which rows come through and in what order;
                // Row unwraps each DataRowView to its DataRow.
                foreach (DataRowView row in view)
                    rows.Add(row.Row);
            }
            return CreateEntities<T>(rows);
        }

        public List<T> CreateEntities<T>(DataTable table) where T : AEntity
        {
            return CreateEntities<T>(table != null ? table.Rows : null);
        }

        public List<T> CreateEntities<T>(DataRowCollection tableRows) where T : AEntity
        {
            List<DataRow> rows = new List<DataRow>();
            if (tableRows != null)
            {
                foreach (DataRow row in tableRows)
                {
                    // Reading current values of a deleted row throws, so such rows are skipped
                    // before any entity reads them.
                    if (row.RowState != DataRowState.Deleted && row.RowState != DataRowState.Detached)
                        rows.Add(row);
                }
            }
            return CreateEntities<T>(rows);
        }

        private List<T> CreateEntities<T>(List<DataRow> rows) where T : AEntity
        {
            List<T> res = new List<T>();
            // GetConstructor matches only a public instance constructor with exactly one DataRow
            // parameter.
            ConstructorInfo ci = typeof(T).GetConstructor(new[] { typeof(DataRow) });
            foreach (DataRow row in rows)
                res.Add(ci.Invoke(new object[] { row }) as T);
            return res;
        }

        public List<ELLELIX_SEST_SESSIONS_Entity> GetSessions(DataView view)
        {
            return CreateEntities<ELLELIX_SEST_SESSIONS_Entity>(view);
        }

        public List<ELLELIX_SEST_SESSIONS_SOURCES_Entity> GetSessionsSources(DataTable table)
        {
            return CreateEntities<ELLELIX_SEST_SESSIONS_SOURCES_Entity>(table);
        }

        public List<ELLELIX_SEST_SESSIONS_SOURCES_INFO_Entity> GetSessionsSourcesInfo(DataTable table)
        {
            return CreateEntities<ELLELIX_SEST_SESSIONS_SOURCES_INFO_Entity>(table);
        }
    }
}

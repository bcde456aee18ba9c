/*
 * Copies field values from one existing row into another row of the same table without inserting
 * anything. It works directly on the DataRow objects and calls Done before returning. Primary key
 * columns, read-only columns and columns listed in Skip keep their old values in the destination.
 */
using System;
using System.Data;

namespace Wrapper
{
    public class DbXmlCmdCopyRow : DbXmlCmd 
    {
        public override void Execute()
        {
            DbXmlDataRow srcRow = (DbXmlDataRow)m_Task.GetAttrAsExp(m_Node, "Src", true, typeof(DbXmlDataRow));
            DbXmlDataRow dstRow = (DbXmlDataRow)m_Task.GetAttrAsExp(m_Node, "Dest", true, typeof(DbXmlDataRow));
            string skip = m_Task.GetAttr(m_Node, "Skip", false);
            string[] skip_cols = null;
            // Skip is split on commas only and names are compared exactly, so "A, B" yields the
            // name " B" with its leading space.
            if (skip != null)
                skip_cols = skip.Split(new char[] { ',' });
            DataRow src = srcRow.GetRow(0);
            if (src == null)
                DbXmlExc.Throw(m_Task, "Source row '{0}' is null", srcRow.ToString());
            DataRow dst = dstRow.GetRow(0);
            if (dst == null)
                DbXmlExc.Throw(m_Task, "Destination row '{0}' is null", dstRow.ToString());
            // Compares the DataTable instances, so rows from two different tables with identical
            // columns are still rejected.
            if (dst.Table != src.Table)
                DbXmlExc.Throw(m_Task, "Type of destination row '{0}' differs from type of source row '{1}'", dst.Table, src.Table);

            // copy field values

            DbDataTable table = (DbDataTable)src.Table;
            for (int i = 0; i < src.ItemArray.Length; i++)
            {
                // Key columns form one block starting at m_PkStartIndex; with a start of 1 and a
                // count of 2, columns 1 and 2 are left alone.
                if (i < table.m_PkStartIndex || i >= (table.m_PkStartIndex + table.m_PkCount))
                {
                    if (!table.Columns[i].ReadOnly)
                    {
                        bool skip_it = false;
                        if (skip_cols != null)
                        {
                            foreach (string skip_col in skip_cols)
                            {
                                if (table.Columns[i].ColumnName == skip_col)
                                {
                                    skip_it = true;
                                    break;
                                }
                            }
                        }
                        if (!skip_it)
                            dst[i] = src[i];
                    }
                }
            }

            // Ends the edit opened by the assignments above, after all of them are done.
            dst.EndEdit();

            if (m_Task.m_Debug)
            {
                string s = string.Format("copy_row one row '{0}' copied ", src.Table.ToString());
                m_Task.OutputText(WrapperOutputType.Debug, s);
            }

            Done();
        }
    }
}

/*
 * Writes rows from each child node of the command into one XML file, with a "table" element per
 * child under a single "root" element. Each row becomes a "rec" element whose Rec attribute packs
 * the column values into one comma-separated string. Execute reads the target path and overwrite
 * flag, then reads each child's Rows, Name and Columns attributes. It checks those columns against
 * the first row's table and writes a Fields list and a Default list of per-type placeholders
 * before the records. Every written record is also echoed as debug output.
 */
using System;
using System.IO;
using System.Xml;
using System.Data;
using System.Globalization;

namespace Wrapper
{
    public class DbXmlCmdExportTablesToXml : DbXmlCmd
    {

        public override void Execute()
        {
            String file;
            bool overwrite;

            file = (String)m_Task.GetAttrAsExp(m_Node, "File", true, typeof(String));
            overwrite = (bool)m_Task.GetAttrAsExp(m_Node, "OverWrite", true, typeof(bool));

            // With no child nodes, no file is checked or written and execution goes straight to
            // Done.
            if (m_Node.m_Nodes != null)
            {
                XmlTextWriter xw = null;

            // This check must come before the StreamWriter is opened, because opening it with
            // append set to false empties an existing file.
            if (File.Exists(file) && !overwrite)
            {
                DbXmlExc.Throw("File '{0}' already exists", file);
            }


                try
                {
                    // The finally block closes the writer even when a column check throws midway,
                    // so the file can be left partly written.
                    xw = new XmlTextWriter(new StreamWriter(file,false));
    
                    xw.WriteStartElement("root");
                    xw.WriteWhitespace("\r\n\t");
    
                    foreach (DbXmlNode n in m_Node.m_Nodes)
                    {
                        DbXmlDataRow rows;
                        String name;
                        String columns;
      
                        rows = (DbXmlDataRow)m_Task.GetAttrAsExp(n, "Rows", true, typeof(DbXmlDataRow));
                        // A child with no rows gets no table element; the column checks and
                        // defaults below also rely on row 0 existing.
                        if (rows.Length == 0)
                            continue;
    
                        name = (String)m_Task.GetAttrAsExp(n, "Name", true, typeof(String));
    
                        columns = m_Task.GetAttr(n, "Columns", true);
                        // Names are split on commas without trimming, so "A, B" looks for a column
                        // named " B" and throws.
                        String[] column_names = columns.Split(new char []{','});
                        foreach(String col in column_names)
                        {
                            // Only the first row's table is checked; later rows are read with the
                            // same column names.
                            if (!rows.GetRow(0).Table.Columns.Contains(col))
                            {
                                DbXmlExc.Throw("Column '{0}' does not exist in '{1}'",
                                                col,
                                                rows.GetRow(0).Table.TableName);
                            }
                        }
                        // Now we know that rows are in table and columns exists
    
                        xw.WriteStartElement("table");
                        xw.WriteAttributeString("Name", name);
    
                        DataRow d = rows.GetRow(0);
                        String schema = "";
                        String schema_def = "";
                        foreach(String col in column_names)
                        {
                            // The "__pp" column is left out of the Fields and Default lists.
                            if (col=="__pp")
                                continue;

                            String def="";
                            // Types other than the five listed get an empty default. For example,
                            // a decimal Id and a string Name yield Fields "Id,Name" and Default
                            // "0,''".
                            if (d.Table.Columns[col].DataType == typeof(decimal))
                                def = "0";
                            else if (d.Table.Columns[col].DataType == typeof(String))
                                def = "''";
                            else if (d.Table.Columns[col].DataType == typeof(bool))
                                def = "false";
                            else if (d.Table.Columns[col].DataType == typeof(DateTime))
                                def = "#d1/1/1601 0:00:00#";
                            else if (d.Table.Columns[col].DataType == typeof(byte []))
                                def = "#b#";
    
                            schema = schema + ","+col;
                            schema_def = schema_def + "," + def;
                        }
                        // Each append adds a leading comma, which is removed here and for schema
                        // below.
                        if (schema_def.Length > 0)
                            schema_def = schema_def.Substring(1,schema_def.Length-1);
    
                        if (schema.Length > 0)
                            schema = schema.Substring(1, schema.Length-1);
    
                        xw.WriteAttributeString("Fields", schema);
                        xw.WriteAttributeString("Default", schema_def);

                        xw.WriteWhitespace("\r\n\t");

                        for (int i=0;i<rows.Length;i++)
                        {
                            String rec = "";
                            DataRow r = rows.GetRow(i);
                            // Deleted rows are skipped because reading their current values
                            // throws; detached rows are skipped too.
                            if (r.RowState == DataRowState.Deleted ||
                                r.RowState == DataRowState.Detached)
                                continue;
    
                            foreach (String col in column_names)
                            {
                                // A column whose type matches none of these branches adds nothing
                                // to rec, not even a comma.
                                if (r.Table.Columns[col].DataType == typeof(decimal))
                                    rec = rec + "," + Convert.ToString(r[col]);
                                else if (r.Table.Columns[col].DataType == typeof(String))
                                    rec = rec + ",'" + Convert.ToString(r[col]).Replace("\\", "\\\\").Replace("'", "\\'")+"'";
                                else if (r.Table.Columns[col].DataType == typeof(bool))
                                    rec = rec + "," + Convert.ToString(r[col]).ToLower();

                                else if (r.Table.Columns[col].DataType == typeof(DateTime))
                                {
                                    // Invariant culture, day first, 24-hour time, with no leading
                                    // zeros on day, month or hour.
                                    rec = rec + ",#d" + string.Format(CultureInfo.InvariantCulture, "{0:d/M/yyyy H:mm:ss}", r[col])+"#";
                                }

                                else if (r.Table.Columns[col].DataType == typeof(byte []))
                                {
                                    // Bytes 0x0A and 0xFF give #b0AFF#. A null or DBNull value
                                    // gives #b# through the as-cast fallback.
                                    rec = rec + ",#b" + BitConverter.ToString(r[col] as byte[] ?? new byte[0]).Replace("-", "")+"#";
                                }
                            }
                            if (rec.Length > 0)
                                rec = rec.Substring(1, rec.Length-1);
    
                            xw.WriteStartElement("rec");
                            xw.WriteAttributeString("Rec", rec);
                            xw.WriteEndElement();
    
                            xw.WriteWhitespace("\r\n\t");

                            m_Task.OutputText(WrapperOutputType.Debug,
                                               String.Format("<rec Rec='{0}'/>",rec));
                        }
                        // Closes the table element opened for this child.
                        xw.WriteEndElement();
                        xw.WriteWhitespace("\r\n");
                    }
                }
                finally
                {
                    if (xw!=null)
                        xw.Close();
                }
            }
            Done();
        }
    }
}

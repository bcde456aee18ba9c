using System;
using System.Data;
using System.IO;
using System.Windows.Forms;
using CommonUtils;

namespace Wrapper
{
    /// <summary>
    /// Database browser: lists the tables of the device (and the local ones) and shows the rows
    /// of the chosen table, loaded by primary key (Rows) and columns as typed in.
    /// </summary>
    public class DbViewer : UserControl
    {
        /// <summary>
        /// Settings are replaced as a whole by LoadSettings, so this instance only holds the
        /// defaults until then.
        /// </summary>
        public DbViewerPref m_Pref = new DbViewerPref();
        ListBox m_Tables = new ListBox();
        DataGridView m_Grid = new DataGridView();
        TextBox m_Rows = new TextBox();
        TextBox m_Columns = new TextBox();
        DbAccessor m_Accessor = new DbAccessor();
        /// <summary>
        /// The table last chosen in LoadTable; TableLoaded binds whatever it holds when the reads
        /// finish.
        /// </summary>
        DbDataTable m_Table;

        public DbViewer()
        {
            Button load = new Button();
            load.Text = "Load";
            load.Click += delegate { LoadTable(); };
            FlowLayoutPanel tools = new FlowLayoutPanel();
            tools.Dock = DockStyle.Top;
            tools.AutoSize = true;
            tools.Controls.AddRange(new Control[] { new Label { Text = "Rows", AutoSize = true }, m_Rows,
                new Label { Text = "Columns", AutoSize = true }, m_Columns, load });
            m_Grid.Dock = DockStyle.Fill;
            m_Tables.Dock = DockStyle.Left;
            // With auto-load on, every selection change starts a load; with it off, only the Load
            // button does.
            m_Tables.SelectedIndexChanged += delegate { if (m_Pref.m_AutoLoad) LoadTable(); };
            // The grid is added first on purpose: WinForms lays out docked controls from the last
            // added, so the list and the toolbar take their edges and the grid fills what is left.
            Controls.Add(m_Grid);
            Controls.Add(tools);
            Controls.Add(m_Tables);
        }

        string PrefFile()
        {
            return WrapperMain.m_AppStorage.GetConfigFilePath("DbViewer.xml");
        }

        public void LoadSettings()
        {
            // Without a saved file the DbViewerPref defaults stay in use.
            if (File.Exists(PrefFile()))
                Serializer.Deserialize<DbViewerPref>(PrefFile(), ref m_Pref);
        }

        public void RightsChanged()
        {
            m_Grid.ReadOnly = !DbMain.m_SaveEnabled;
        }

        public void InitListBox()
        {
            m_Tables.Items.Clear();
            // Unbinds the grid, so it never shows a table that is no longer listed.
            m_Grid.DataSource = null;
            foreach (DbDataSet set in new DbDataSet[] { DbMain.m_ActDb, DbMain.m_LocalDb })
            {
                // Either data set may be null and is then skipped.
                if (set == null)
                    continue;
                foreach (DataTable table in set.Tables)
                    if (m_Pref.GetTableVisibility(table.TableName))
                        m_Tables.Items.Add(table.TableName);
            }
        }

        void LoadTable()
        {
            if (m_Tables.SelectedItem == null)
                return;
            m_Table = DbMain.GetTable((string)m_Tables.SelectedItem);
            // While a read is still running, this request is dropped, not queued.
            if (m_Table == null || m_Accessor.IsProcessing())
                return;
            // Begin and End bracket the reads, and TableLoaded is handed over as the callback.
            m_Accessor.Begin(new WrapperVoidDel(TableLoaded));
            m_Accessor.ReadRows(m_Table.TableName, m_Rows.Text);
            // Rows are always requested, even with empty text; columns only when some are typed
            // in.
            if (m_Columns.Text.Length > 0)
                m_Accessor.ReadColumns(m_Table.TableName, m_Columns.Text);
            m_Accessor.End();
        }

        void TableLoaded()
        {
            m_Grid.DataSource = m_Table;
        }
    }
}

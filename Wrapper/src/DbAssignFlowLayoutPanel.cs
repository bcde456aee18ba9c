/*
 * Rebuilds a FlowLayoutPanel's child controls from the rows of a data view registered with the
 * base class under one parameter. SetData disposes the existing controls, then asks the
 * CreateControlFromRow delegate for one control per row, plus an optional trailing control built
 * from a null row. BeforeSetData fires before the rebuild and DataChanged after it.
 * CreateControlFromRow must be set before SetData runs with a non-null view.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Data;

namespace Wrapper
{
    /// <summary>
    /// Universal assign methode for top-existing fields
    /// </summary>
    public class DbAssignFlowLayoutPanel : DbAssignCommon
    {

        public bool InvisibleCreate
        {
            get { return m_invisibleCreate; }
            set { m_invisibleCreate = value; }
        }

        #region DataChanged event
        public event EventHandler DataChanged;
        #endregion

        #region BeforeSetData event
        public event EventHandler BeforeSetData;
        #endregion

        #region Control events
        /// <summary>
        /// Write-only: each assignment adds the handler to the panel's ControlAdded event, and
        /// there is no way to remove it through this property.
        /// </summary>
        public ControlEventHandler ControlAdded
        {
            set
            {
                m_flowLayoutPanel.ControlAdded += value;
            }
        }

        public ControlEventHandler ControlRemoved
        {
            set
            {
                m_flowLayoutPanel.ControlRemoved += value;
            }
        }
        #endregion

        private FlowLayoutPanel m_flowLayoutPanel;
        private int m_par;
        private bool m_createLastNulledDataControl;
        private bool m_invisibleCreate;

        /// <summary>
        /// For creation control for data from data row
        /// </summary>
        public DbAssignFlowLayoutPanelCreateControl CreateControlFromRow;

        public DbAssignFlowLayoutPanel(DbBasicView view, FlowLayoutPanel flowLayoutPanel, int parameter, params DbAssignColumn[] columns) : base(view)
        {
            m_flowLayoutPanel = flowLayoutPanel;
            // The value returned by AddPar is kept as the key GetPar uses in SetData to fetch the
            // bound view.
            m_par = AddPar(parameter, true, columns);
            CreateControlFromRow = null;
            m_createLastNulledDataControl = false;
            AddControl(flowLayoutPanel);
        }

        public override void SetData(SetDataEvent e)
        {
            if (e != null)
            {
                // Rollback and Deleted events leave the current controls untouched, while a null
                // event still triggers a full rebuild.
                if (e.m_Type == SetDataEventType.Rollback) return;
            }
            if ((e != null) && (e.m_Type == SetDataEventType.Deleted)) return;
            DataView dataRow = GetPar(m_par);
            if (dataRow == null) return;
            if (BeforeSetData != null) BeforeSetData(this, null);
            // This check comes after BeforeSetData has fired, so a missing delegate throws with
            // handlers already notified but the panel still unchanged.
            if (CreateControlFromRow == null) throw new NullReferenceException("delegate CreateControlFromRow should NOT be null!");
            m_flowLayoutPanel.SuspendLayout();
            // The controls are copied to an array before the collection is cleared and they are
            // disposed, so disposal does not iterate the live collection.
            Control[] oldControls = m_flowLayoutPanel.Controls.Cast<Control>().ToArray();
            m_flowLayoutPanel.Controls.Clear();
            foreach (Control oldControl in oldControls) oldControl.Dispose();
            m_flowLayoutPanel.Visible = false;
            foreach (DataRowView row in dataRow)
                m_flowLayoutPanel.Controls.Add(CreateControlFromRow(this, row));
            // With CreateLastNulledControl set, a view of three rows yields four controls, the
            // last created from a null row.
            if (m_createLastNulledDataControl)
                m_flowLayoutPanel.Controls.Add(CreateControlFromRow(this, null));
            m_flowLayoutPanel.ResumeLayout();
            m_flowLayoutPanel.Visible = true;
            if (DataChanged != null) DataChanged(this, null);
        }

        public bool CreateLastNulledControl { get { return m_createLastNulledDataControl; } set { m_createLastNulledDataControl = value; } }
    }
}

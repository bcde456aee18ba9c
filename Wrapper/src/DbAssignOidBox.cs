/*
 * Keeps an OidBox in step with a byte-array column in the first row of a bound view. A change in
 * the box writes its image into that row. SetData copies the row value back into the box, turning
 * DBNull into null. Both directions do nothing when the view is missing or empty or the column is
 * absent. A column of any other type marks the binding as not accessible.
 */
using System;
using System.Windows.Forms;
using System.Data;


namespace Wrapper {
    using CommonUtils;

    public class DbAssignOidBox : DbAssignCommon {
        public OidBox m_OidBox;
        private int m_ColumnIndex;
        private string m_ColumnName;
        /// <summary>
        /// Set while SetData is writing into the box, so a nested SetData call returns at once.
        /// </summary>
        private bool m_SetData;

        public DbAssignOidBox(DbBasicView view, OidBox oidBox, Label caption, int par, string columnName) : base(view) {
            m_OidBox = oidBox;
            m_OidBox.OidChanged += new EventHandler(OidChanged);
            AddControl(m_OidBox);
            AddControl(caption);
            m_ColumnName = columnName;
            // Registers the column as a byte[] parameter and keeps the returned index for GetPar.
            m_ColumnIndex = AddPar(par, false, m_ColumnName, typeof(byte[]));
        }


        private void OidChanged(object sender, EventArgs e) {
            DataView view = GetPar(m_ColumnIndex);
            if(view == null || view.Count == 0) {
                return;
            }
            int index = GetIndex(view, m_ColumnName);
            if(index < 0) {
                return; // kann default sein
            }
            // A column that exists but is not byte[] turns the binding off instead of storing the
            // image.
            if(view.Table.Columns[index].DataType != typeof(byte[])) {
                Accessible = false;
                return;
            }
            // Only row 0 of the view is written; other rows are never touched.
            view[0].Row[index] = m_OidBox.OidImage;
        }


        public override void SetData(SetDataEvent e) {
            DataView view = GetPar(m_ColumnIndex);
            if(view == null || view.Count == 0) {
                return;
            }
            int index = GetIndex(view, m_ColumnName);
            if(index < 0) {
                return; // kann default sein
            }
            if(view.Table.Columns[index].DataType != typeof(byte[])) {
                Accessible = false;
                return;
            }
            // The guard is checked only after the view and column checks, so those still run on a
            // nested call.
            if(m_SetData) {
                return;
            }
            m_SetData = true;
            if(view[0].Row[index] is DBNull) {
                m_OidBox.OidImage = null;
            } else {
                m_OidBox.OidImage = (byte[])view[0].Row[index];
            }
            m_SetData = false;
        }
    } // DbAssignOidBox
}

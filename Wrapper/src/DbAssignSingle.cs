/*
 * Binds one column of the first row of a parameter view to one control. SetData copies the column
 * into Value and calls the subclass's FillControl; control events assign Value, which writes back
 * through SetValue. m_Change is held during both directions. This makes the control event raised
 * by FillControl, and the SetData caused by the write, both return early. DbAssignBitEdit shows a
 * decimal column in a BitEdit, and DbAssignCheckBox shows a bool value in a CheckBox.
 */
using System;
using System.Data;
using System.Windows.Forms;
using CommonUtils;

namespace Wrapper
{
    //! Binding of a single column value of the first row of a parameter to a control
    public abstract class DbAssignSingle : DbAssignCommon
    {
        protected int m_Par;
        protected string m_Column;
        protected bool m_Change;
        object m_Value;

        protected abstract void FillControl();
        protected abstract void ClearControl();

        public object Value
        {
            get { return m_Value; }
            // Ignored while m_Change is set, which is how FillControl and ClearControl avoid
            // writing back the value they display.
            set
            {
                if (m_Change)
                    return;
                m_Value = value;
                m_Change = true;
                SetValue(m_Value);
                m_Change = false;
            }
        }

        public DbAssignSingle(IDbCommonView view, System.Windows.Forms.Control caption, int par, string column, Type type)
            : base(view)
        {
            AddControl(caption);
            AddPar(par, false, column, type);
            m_Par = par;
            m_Column = column;
        }

        /// <summary>
        /// A missing or empty view makes the binding inaccessible. The column is assigned only when
        /// object.Equals finds the value differs; EndEdit runs either way.
        /// </summary>
        public void SetValue(object value)
        {
            DataView dview = GetPar(0);
            if (dview == null || dview.Count == 0)
            {
                Accessible = false;
                return;
            }

            if (!object.Equals(dview[0][m_Column], value))
                dview[0][m_Column] = value;
            dview[0].EndEdit();
        }

        public override sealed void SetData(SetDataEvent e)
        {
            if (m_Change)
                return;

            // m_Change is set before reading and cleared on both exit paths, so no event raised by
            // FillControl writes back.
            m_Change = true;
            DataView dview = GetPar(0);
            if (dview == null || dview.Count == 0)
            {
                Accessible = false;
                m_Change = false;
                return;
            }

            m_Value = dview[0][m_Column];
            FillControl();
            m_Change = false;
        }

        public override sealed void ClearData()
        {
            // Resetting the control under m_Change keeps the cleared state from being written into
            // the row.
            m_Change = true;
            ClearControl();
            m_Change = false;
        }
    }

    public class DbAssignBitEdit : DbAssignSingle
    {
        BitEdit m_BitEdit;

        public DbAssignBitEdit(DbBasicView view, BitEdit bit_edit, System.Windows.Forms.Control caption, int par, string column)
            : base(view, caption, par, column, typeof(decimal))
        {
            m_BitEdit = bit_edit;
            AddControl(bit_edit);
            m_BitEdit.ValueChanged += new EventHandler(m_BitEdit_ValueChanged);
        }

        void m_BitEdit_ValueChanged(object sender, EventArgs e)
        {
            // The control value is cast to decimal to match the decimal column type registered in
            // the constructor.
            Value = (decimal)m_BitEdit.Value;
        }

        protected override void ClearControl()
        {
            m_BitEdit.Value = 0;
        }

        protected override void FillControl()
        {
            // A non-decimal value such as DBNull is shown as 0. The cast to long drops any
            // fraction, so 5.7 displays as 5.
            if (Value is decimal)
                m_BitEdit.Value = (long)(decimal)Value;
            else
                m_BitEdit.Value = 0;
        }
    }

    public class DbAssignCheckBox : DbAssignSingle
    {
        CheckBox m_CheckBox;

        public event WrapperObjectDel UserCheckedChanged;

        public DbAssignCheckBox(DbBasicView view, CheckBox check_box, System.Windows.Forms.Control caption, int par, string column)
            : base(view, caption, par, column, typeof(object))
        {
            m_CheckBox = check_box;
            AddControl(check_box);
            m_CheckBox.CheckedChanged += new EventHandler(m_CheckBox_CheckedChanged);
        }

        void m_CheckBox_CheckedChanged(object sender, EventArgs e)
        {
            // Value is assigned first; UserCheckedChanged fires only outside m_Change, so only for
            // changes made in the control, not during FillControl or ClearControl.
            Value = m_CheckBox.Checked;
            if (UserCheckedChanged != null && !m_Change)
                UserCheckedChanged(Value);
        }

        protected override void ClearControl()
        {
            m_CheckBox.Checked = false;
        }

        protected override void FillControl()
        {
            // A non-bool value leaves the check box in its current state.
            if (Value is bool)
                m_CheckBox.Checked = (bool)Value;
        }
    }
}

/*
 * Binds WinForms controls to single columns or enum selections of a DbBasicView. DbAssignControl
 * copies a control's text into Value, either on every keystroke or only on Enter or on leaving
 * with changed text, and writes Value back in FillControl. DbAssignEnumControl shows the selected
 * enum item's text. DbAssignDefault pairs a CheckBox with a main editor: one check state stores a
 * fixed default value and disables the editor, the other stores a non-default value and enables
 * it. DbAssignPasswordControl stores its text as a DbSecuredColumn.
 */
using System;
using System.Collections;
using System.Data;
using System.ComponentModel;
using System.Windows.Forms;
using CommonUtils;

namespace Wrapper
{
	public class SetDataEvent : EventArgs
	{
		public SetDataEventType m_Type;
		public DataRow m_Row;
	}
	
	/// <summary>
	/// Column name and expected type, as passed to AddPar by the fillers. The type is string for
	/// checked text columns and object otherwise.
	/// </summary>
	public class DbAssignColumn
	{
		public string m_Column;
		public Type m_Type;
		
		public DbAssignColumn(string column, Type type)
		{
			m_Column = column;
			m_Type = type;
		}
	}
	
	public class DbAssignControl : DbAssignSingle
	{
		protected Control m_Control;
		private string m_EnterString;

		public Control Control
		{
			get{return m_Control;}
		}

		
		public event WrapperStringDel	Filled;
		public event WrapperVoidDel		Cleared;

		/// <summary>
		/// Always writes on each text change, with the type fixed to string.
		/// </summary>
		public DbAssignControl(DbBasicView view, Control control, 
			Control caption, int par, string column) : base(view, caption, par, column, typeof(string))
		{
			m_Control = control;
			AddControl(control);
			m_Control.TextChanged += m_Control_TextChanged;
		}

		public DbAssignControl(DbBasicView view, Control control, 
			Control caption, int par, string column, Type type, 
			bool ReadOnly, bool instantValueChange) : base(view, caption, par, column, type)
		{
			m_Control = control;
			AddControl(control);
			// A read-only binding attaches no handlers, so edits in the control never reach Value.
			if(!ReadOnly)
			{
				if(instantValueChange)
				{
					m_Control.TextChanged += m_Control_TextChanged;
				}
				else
				{
					m_Control.KeyDown += m_Control_KeyDown;
					m_Control.Leave += m_Control_Leave;
					// In deferred mode the text is recorded on Enter. Leave then commits only if
					// it differs and the view is visible, and the Return key commits at once.
					m_Control.Enter += m_Control_Enter;
				}
			}
		}

		private void m_Control_Enter(object sender, EventArgs e)
		{
			m_EnterString = m_Control.Text;
		}

		private void m_Control_Leave(object sender, EventArgs e)
		{
			if(m_View.Visible)
				if(m_EnterString != m_Control.Text)
				{
					Value = m_Control.Text;
				}
		}

		private void m_Control_KeyDown(object sender, KeyEventArgs e)
		{
			if(e.KeyCode == Keys.Return)
			{
				Value = m_Control.Text;
			}
		}
		
		private void m_Control_TextChanged(object sender, EventArgs e)
		{
			Value = m_Control.Text;
		}

		protected override void ClearControl()
		{
			m_Control.Text = "";
			if(Cleared != null)
			{
				// Cleared fires after the control is emptied. Filled, below, receives the text
				// just shown.
				Cleared();
			}
		}

		protected override void FillControl()
		{
			m_Control.Text = Value.ToString();
			if(Filled != null)
			{
				Filled(m_Control.Text);
			}
		}
	}

	public class DbAssignEnumControl : DbAssignEnum
	{
		private Control m_Control;

		private void Initialize(Control control)
		{
			m_Control = control;
			AddControl(m_Control);
			// The item list is a private ArrayList not shown in the control. The control only
			// displays the selected item's text.
			SetCollection(new ArrayList());
		}

		public DbAssignEnumControl(DbBasicView view, Control control, Control caption) : base(view, caption)
		{
			Initialize(control);
		}

		public DbAssignEnumControl(DbBasicView view, Control control, Control caption, int par, string column) : 
				base(view, caption, par, column)
		{
			Initialize(control);
		}

		public override void ClearData()
		{
			m_Control.Text = "";
		}
		
		protected override void SelectItem()
		{
			m_Control.Text = GetSelectedText(true);
		}
	}

	public abstract class DbAssignDefault : DbAssignSingle
	{
		private CheckBox m_CheckBox;
		private bool m_DefaultChecked;
		protected object m_DefaultValue;
		protected object m_NonDefaultValue;
		
		protected abstract void EnableMain(bool value);
		protected abstract void FillMain();

		public DbAssignDefault(DbBasicView view, CheckBox check_box, 
			Control caption, int par, string column, bool defaultChecked, object default_value, object nondefault_value,
			Type type) : base(view, caption, par, column, type)
		{
			m_DefaultChecked = defaultChecked;
			// A null default or non-default value is stored as DBNull.Value so FillControl can
			// compare both through Equals.
			if(default_value == null)
			{
				m_DefaultValue = DBNull.Value;
			}
			else
			{
				m_DefaultValue = default_value;
			}
			if(nondefault_value == null)
			{
				m_NonDefaultValue = DBNull.Value;
			}
			else
			{
				m_NonDefaultValue = nondefault_value;
			}
			m_CheckBox = check_box;
			AddControl(m_CheckBox);
			m_CheckBox.CheckedChanged += CheckedChanged;
		}

		private void CheckedChanged(object sender, EventArgs e)
		{
			// m_Change is set during this method's own updates, and changes arriving while it is
			// set are ignored.
			if(m_Change)
				return;
			
			// The XOR is true when the check state differs from defaultChecked. For example, with
			// defaultChecked true, unchecking gives false^true = true, so the non-default value is
			// stored and the editor is filled and enabled.
			if(m_CheckBox.Checked ^ m_DefaultChecked)
			{
				Value = m_NonDefaultValue;
				m_Change = true;
				FillMain();
				EnableMain(true);
				m_Change = false;

			}
			else
			{
				Value = m_DefaultValue;
				m_Change = true;
				EnableMain(false);
				m_Change = false;
			}
		}

		protected override void ClearControl()
		{
			m_CheckBox.Checked = m_DefaultChecked;
			EnableMain(false);
		}
		
		protected sealed override void FillControl()
		{
			// Value counts as default when both are DBNull, or when a non-DBNull default Equals
			// it. The check box then takes defaultChecked and the editor is disabled. Otherwise
			// the opposite state is shown and the editor is enabled and filled.
			if(DBNull.Value.Equals(m_DefaultValue) && DBNull.Value.Equals(Value) ||
				!DBNull.Value.Equals(m_DefaultValue) && m_DefaultValue.Equals(Value))
			{
				m_CheckBox.Checked = m_DefaultChecked;
				EnableMain(false);
			}
			else
			{
				m_CheckBox.Checked = ! m_DefaultChecked;
				EnableMain(true);
				FillMain();
			}
		}
	}

	public class DbAssignDefaultControl : DbAssignDefault
	{
		private Control m_Control;

		public DbAssignDefaultControl(DbBasicView view, CheckBox check_box, 
				Control control, Control caption, int par, string column, bool default_checked, 
				string default_value, string nondefault_value) : 
				base(view, check_box, caption, par, column, default_checked, default_value, nondefault_value, typeof(string))
		{
			m_Control = control;
			AddControl(m_Control);
			m_Control.TextChanged += m_Control_TextChanged;
		}
		
		private void m_Control_TextChanged(object sender, EventArgs e)
		{
			Value = m_Control.Text;
		}

		protected override void EnableMain(bool value) 
		{ 
			m_Control.Enabled = value;
			// Disabling the editor also empties its text.
			if(!value)
				m_Control.Text = "";
		}

		protected override void FillMain()
		{
			m_Control.Text = Value.ToString();
		}
	}

	public class DbAssignPasswordControl : DbAssignSingle
	{
		protected Control m_Control;

		public DbAssignPasswordControl(DbBasicView view, Control control, 
			Control caption, int par, string column) : base(view, caption, par, column, typeof(DbSecuredColumn))
		{
			m_Control = control;
			AddControl(control);
			m_Control.TextChanged += m_Control_TextChanged;
		}
		
		private void m_Control_TextChanged(object sender, EventArgs e)
		{
			// The text goes through DbSecuredColumn's conversion from string before it is
			// assigned, matching the type given to the base.
			Value = (DbSecuredColumn)m_Control.Text;
		}

		protected override void ClearControl()
		{
			m_Control.Text = "";
		}

		protected override void FillControl()
		{
			m_Control.Text = Value.ToString();
		}
	}
}

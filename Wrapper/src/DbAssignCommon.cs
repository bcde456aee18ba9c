/*
 * Base for items that bind data views supplied by a view object to controls. Subclasses register
 * parameters with AddPar, each naming columns and their expected types. Fill fetches each view,
 * checks those columns, subscribes to the table events, sets Accessible and pushes the first data
 * through SetData. From then on, the event handlers turn row adds, changes, rollbacks and deletes
 * into SetDataEvent calls; a table clear, or a rollback or add while inaccessible, leads to a full
 * DisposeEvents-then-Fill rebind. Parent and Child links chain SetData across a family of items.
 */
using System;
using System.Collections.Generic;
using System.Data;
using CommonUtils.Proxies;
using System.Windows.Forms;

namespace Wrapper
{
	public abstract class DbAssignCommon : DbAssignItem
	{
		/// <summary>
		/// There is one entry per distinct par number. Column names match case-insensitively, and
		/// m_DataView holds the view fetched by the last Fill.
		/// </summary>
		class AssignParams
		{
			public int m_Par;
			public bool m_AcceptEmpty;
			public Dictionary<string, Type> m_Columns;
			public DataView m_DataView;

			public AssignParams(int par)
			{
				m_Par = par;
				m_Columns = new Dictionary<string, Type>(StringComparer.CurrentCultureIgnoreCase);
			}
		}

		private List<AssignParams> m_AssignPars;
		private List<DataRow> m_ChangedRows;
		private List<CommonControl> m_Controls;
		private SetDataEvent m_SetDataEvent;
		private bool m_ColumnsOk;
		private bool m_Disposed;

		/// <summary>
		/// This flag is static, so it is shared by every instance; while it is true, all table
		/// handlers return at once. Each constructor resets it to false, so creating any instance
		/// turns handling back on for all of them.
		/// </summary>
		public static bool m_SuspendChangeAutomat = false;

		public DbAssignCommon(IDbCommonView view)
			: base(view)
		{
			m_parent = null;
			m_child = null;
			m_updated = false;
			m_CheckRows = true;
			m_AssignPars = new List<AssignParams>();
			m_SetDataEvent = new SetDataEvent();
			m_ChangedRows = new List<DataRow>();
			m_Controls = new List<CommonControl>();

			m_SuspendChangeAutomat = false;
		}

		protected void AddControl(CommonControl control)
		{
			if (control != null)
				m_Controls.Add(control);
		}

		public void AddControl(Control control)
		{
			if (control != null)
				m_Controls.Add(new CommonControl(control));
		}

		private DbAssignCommon m_parent;
		public DbAssignCommon Parent
		{
			get { return m_parent; }
			set { m_parent = value; }
		}

		private DbAssignCommon m_child;
		public DbAssignCommon Child
		{
			get { return m_child; }
			set { m_child = value; }
		}

		public abstract void SetData(SetDataEvent e);
		private bool m_updated;

		private bool m_CheckRows;
		public bool CheckRows
		{
			get { return m_CheckRows; }
			set { m_CheckRows = value; }
		}

		public virtual void ClearData()
		{
		}

		/// <summary>
		/// Columns for a par number that is already registered are merged into its existing entry,
		/// and accept_empty is kept from the first registration. Adding the same column again with
		/// a different type throws. The return value is the list index, not the par number:
		/// AddPar(3), then AddPar(7), then AddPar(3) return 0, 1 and 0. GetPar and GetFirstRow
		/// expect this index.
		/// </summary>
		private int AddParInt(int par, bool accept_empty, params DbAssignColumn[] columns)
		{
			AssignParams ap = null;

			foreach (AssignParams app in m_AssignPars)
				if (app.m_Par == par)
				{
					ap = app;
					break;
				}

			if (ap == null)
			{
				ap = new AssignParams(par);
				ap.m_AcceptEmpty = accept_empty;
				m_AssignPars.Add(ap);
			}

			Type t;
			foreach (DbAssignColumn col in columns)
				if (ap.m_Columns.TryGetValue(col.m_Column, out t))
				{
					if (t != col.m_Type)
						throw new SystemException(string.Format("Column already added with different type '{0}'", col.m_Column));
				}
				else
					ap.m_Columns.Add(col.m_Column, col.m_Type);
			return m_AssignPars.IndexOf(ap);
		}

		public int AddPar(int par, bool accept_empty, string column, Type type)
		{
			return AddParInt(par, accept_empty, new DbAssignColumn(column, type));
		}
		public int AddPar(int par, bool accept_empty, params DbAssignColumn[] columns)
		{
			return AddParInt(par, accept_empty, columns);
		}

		/// <summary>
		/// Asks the view again rather than using the view cached by Fill.
		/// </summary>
		public DataView GetPar(int par)
		{
			if (par < 0 || par >= m_AssignPars.Count)
				throw new SystemException("Parameter out of range");

			AssignParams ap = m_AssignPars[par];
			return m_View.GetNeededPar(this, ap.m_Par);
		}

		public DataRow GetFirstRow(int par)
		{
			if (par < 0 || par >= m_AssignPars.Count)
				throw new SystemException("Parameter out of range");

			AssignParams ap = m_AssignPars[par];
			DataView dv = m_View.GetNeededPar(this, ap.m_Par);

			return ((dv != null) && (dv.Count > 0)) ? dv[0].Row : null;
		}

		/// <summary>
		/// Uses the views cached by Fill, so it returns -1 before the first Fill and for rows of
		/// tables that no parameter shows.
		/// </summary>
		public int GetParFromRow(DataRow row)
		{
			if (row == null)
				return -1;

			for (int p = 0; p < m_AssignPars.Count; p++)
			{
				DataView dw = m_AssignPars[p].m_DataView;
				if (dw != null && dw.Table == row.Table)
					return p;
			}

			return -1;
		}

		public int GetParFromEvent(SetDataEvent e)
		{
			return (e == null || e.m_Row == null) ? -1 : GetParFromRow(e.m_Row);
		}

		public override void SetEnabled(bool value)
		{
			foreach (CommonControl ctrl in m_Controls)
				ctrl.Enabled = value;
		}

		/// <summary>
		/// A missing column, or a column type that is neither equal to nor derived from the
		/// registered type, stops the loop. Parameters after that one keep their old view and get
		/// no subscriptions. A null view, or an empty view whose parameter does not accept empty,
		/// marks the item inaccessible, but subscribing continues. Fill adds handlers without
		/// removing old ones, which is why the handlers here call DisposeEvents first.
		/// SetFamilyData(null) pushes a full load.
		/// </summary>
		public sealed override void Fill()
		{
			bool accessible = true;
			ClearData();
			m_ColumnsOk = true;
			m_Disposed = false;

			foreach (AssignParams ap in m_AssignPars)
			{
				ap.m_DataView = m_View.GetNeededPar(this, ap.m_Par);
				if (ap.m_DataView != null)
				{
					foreach (KeyValuePair<string, Type> col in ap.m_Columns)
					{
						int ind = ap.m_DataView.Table.Columns.IndexOf(col.Key);
						if (ind < 0)
						{
							m_ColumnsOk = false;
							accessible = false;
							break;
						}
						DataColumn dc = ap.m_DataView.Table.Columns[ind];
						if (dc.DataType != col.Value && !(dc.DataType.IsSubclassOf(col.Value)))
						{
							m_ColumnsOk = false;
							accessible = false;
							break;
						}
					}
					if (!m_ColumnsOk)
						break;

					ap.m_DataView.Table.ColumnChanged += new DataColumnChangeEventHandler(Table_ColumnChanged);
					ap.m_DataView.Table.RowChanged += new DataRowChangeEventHandler(Table_RowChanged);
					ap.m_DataView.Table.RowDeleted += new DataRowChangeEventHandler(Table_RowChanged);
					ap.m_DataView.Table.TableCleared += new DataTableClearEventHandler(Table_TableCleared);
					if (!ap.m_AcceptEmpty && ap.m_DataView.Count == 0)
						accessible = false;
				}
				else
					accessible = false;
			}
			Accessible = accessible;
			if (accessible)
				SetFamilyData(null);
		}

		/// <summary>
		/// Recurses to the parent before calling SetData, and to the child afterwards. m_updated is
		/// set while the child chain runs, so a call that loops back to a member already in
		/// progress returns without calling SetData on it again.
		/// </summary>
		private void SetFamilyData(SetDataEvent e)
		{
			if (m_updated)
				return;
			if (m_parent != null)
				m_parent.SetFamilyData(e);
			if (m_updated)
				return;
			SetData(e);
			m_updated = true;
			if (m_child != null)
				m_child.SetFamilyData(e);
			m_updated = false;
		}

		/// <summary>
		/// m_Disposed makes late events be ignored. Removing handlers with new delegate instances
		/// works because delegates compare equal by target and method. Rows waiting for a change
		/// event are forgotten.
		/// </summary>
		public override void DisposeEvents()
		{
			m_Disposed = true;
			foreach (AssignParams ap in m_AssignPars)
			{
				DataView dv = ap.m_DataView;
				if (dv != null)
				{
					dv.Table.ColumnChanged -= new DataColumnChangeEventHandler(Table_ColumnChanged);
					dv.Table.RowChanged -= new DataRowChangeEventHandler(Table_RowChanged);
					dv.Table.RowDeleted -= new DataRowChangeEventHandler(Table_RowChanged);
					dv.Table.TableCleared -= new DataTableClearEventHandler(Table_TableCleared);
				}
			}
			m_ChangedRows.Clear();
		}

		private AssignParams GetPar(DataTable table)
		{
			foreach (AssignParams ap in m_AssignPars)
				if (ap.m_DataView != null && ap.m_DataView.Table == table)
					return ap;
			return null;
		}

		/// <summary>
		/// Reports whether the row belongs to the parameter's filtered view, and always returns
		/// true when CheckRows is off. When the view count equals the table row count, the view
		/// shows every row, so no scan is needed. For deletes and rollbacks, an unfiltered view or
		/// a detached row counts as contained. Otherwise Deleted is added to the row state filter
		/// during the scan so that the removed row stays visible; the old filter is restored before
		/// each return.
		/// </summary>
		private bool ContainsRow(AssignParams par, DataRow row, bool check_del)
		{
			DataViewRowState rs = DataViewRowState.Deleted;

			if (!m_CheckRows)
				return true;

			if (check_del)
			{
				if (par.m_DataView.RowFilter.Equals(string.Empty) ||
					row.RowState == DataRowState.Detached)
					return true;
				rs = par.m_DataView.RowStateFilter;
				par.m_DataView.RowStateFilter = par.m_DataView.RowStateFilter | DataViewRowState.Deleted;
			}

			if (par.m_DataView.Count != par.m_DataView.Table.Rows.Count)
			{
				foreach (DataRowView drv in par.m_DataView)
					if (drv.Row == row)
					{
						if (check_del)
							par.m_DataView.RowStateFilter = rs;
						return true;
					}
				if (check_del)
					par.m_DataView.RowStateFilter = rs;
				return false;
			}

			if (check_del)
				par.m_DataView.RowStateFilter = rs;
			return true;
		}

		private void Table_RowChanged(object sender, DataRowChangeEventArgs e)
		{
			if (m_SuspendChangeAutomat)
				return;

			if (m_Disposed || e.Row == null || !m_ColumnsOk)
				return;

			if (DbMain.m_ChangesLocked)
				return;
			// Detached rows are processed only for Delete and Rollback, where a detached state is
			// expected.
			if (e.Row.RowState == DataRowState.Detached && e.Action != DataRowAction.Delete &&
				e.Action != DataRowAction.Rollback)
				return;

			switch (e.Action)
			{
				// Acts only on rows that Table_ColumnChanged recorded, that is, changes that
				// touched a registered column. The row is taken off the list before it is tested
				// for membership in the view.
				case DataRowAction.Change:
				case DataRowAction.ChangeCurrentAndOriginal:
				case DataRowAction.ChangeOriginal:
					if (Accessible && m_ChangedRows.Contains(e.Row))
					{
						m_ChangedRows.Remove(e.Row);
						AssignParams ap = GetPar((DataTable)sender);
						if (!ContainsRow(ap, e.Row, false))
							break;
						m_SetDataEvent.m_Row = e.Row;
						m_SetDataEvent.m_Type = SetDataEventType.Changed;
						SetFamilyData(m_SetDataEvent);
					}
					break;

				// If the view is gone, or is empty when empty is not accepted, the item just
				// becomes inaccessible. If it was already inaccessible, the rollback may have
				// restored usable data, so it rebinds.
				case DataRowAction.Rollback:
					m_ChangedRows.Remove(e.Row);
					AssignParams apr = GetPar((DataTable)sender);
					if (apr == null)
						break;
					if (!ContainsRow(apr, e.Row, true))
						break;
					if (apr.m_DataView == null || (apr.m_DataView.Count == 0 && !apr.m_AcceptEmpty))
					{
						Accessible = false;
						break;
					}
					if (Accessible)
					{
						m_SetDataEvent.m_Row = e.Row;
						m_SetDataEvent.m_Type = SetDataEventType.Rollback;
						SetFamilyData(m_SetDataEvent);
					}
					else
					{
						DisposeEvents();
						Fill();
					}
					break;

				// A new row may make an unusable empty view usable, so an inaccessible item
				// rebinds instead of ignoring the add.
				case DataRowAction.Add:
					m_ChangedRows.Remove(e.Row);
					if (!(sender is DataTable))
						break;
					AssignParams apa = GetPar((DataTable)sender);
					if (apa == null)
						break;
					if (!ContainsRow(apa, e.Row, false))
						break;
					if (Accessible)
					{
						m_SetDataEvent.m_Row = e.Row;
						m_SetDataEvent.m_Type = SetDataEventType.Inserted;
						SetFamilyData(m_SetDataEvent);
					}
					else
					{
						DisposeEvents();
						Fill();
					}
					break;

				// Deletes are ignored while inaccessible. The parameter is found from the row's
				// own table rather than from the sender.
				case DataRowAction.Delete:
					m_ChangedRows.Remove(e.Row);
					if (!Accessible)
						break;
					AssignParams apd = GetPar(e.Row.Table);
					if (apd == null)
						break;
					if (!ContainsRow(apd, e.Row, true))
						break;
					if (apd.m_DataView == null || (apd.m_DataView.Count == 0 && !apd.m_AcceptEmpty))
					{
						Accessible = false;
						break;
					}
					m_SetDataEvent.m_Row = e.Row;
					m_SetDataEvent.m_Type = SetDataEventType.Deleted;
					SetFamilyData(m_SetDataEvent);
					break;
			}
		}

		/// <summary>
		/// Records a row at most once. The later RowChanged with a Change action consumes the
		/// record, so edits that touch only unregistered columns never produce a Changed event.
		/// </summary>
		private void Table_ColumnChanged(object sender, DataColumnChangeEventArgs e)
		{
			if (m_SuspendChangeAutomat)
				return;

			if (m_Disposed || e.Row == null || !Accessible)
				return;
			if (e.Row.RowState == DataRowState.Detached)
				return;
			if (m_ChangedRows.Contains(e.Row))
				return;
			if (!(sender is DataTable))
				return;
			AssignParams ap = GetPar((DataTable)sender);
			if (ap == null)
				return;
			if (!ap.m_Columns.ContainsKey(e.Column.ColumnName))
				return;

			m_ChangedRows.Add(e.Row);
		}

		/// <summary>
		/// A clear forces a full rebind unless DbMain.m_OnlineClearing is set.
		/// </summary>
		private void Table_TableCleared(object sender, DataTableClearEventArgs e)
		{
			if (m_SuspendChangeAutomat)
				return;

			if (DbMain.m_OnlineClearing)
				return;
			if (m_Disposed)
				return;
			DisposeEvents();
			Fill();
		}
	}
}

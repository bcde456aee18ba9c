/*
 * Models needed parameters: a DbNeededPar requests table data through its DbAccessor base, moves
 * through the states None, Loading and Loaded (or Inaccessible), and exposes the result as a
 * DataView that the subclass's SetDataView builds. LoadData starts the cache request. If requests
 * stay pending, CacheDataDone later finishes the load and notifies the owning view through
 * NeededParLoaded. AddTab registers watched columns, and SetEvents hooks table events so that
 * edits to those columns, followed by row events, surface as TablesChanged calls. DbNeededParConst
 * filters one table by primary key and/or filter and can poll volatile tables on a timer.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;

namespace Wrapper {
	/// <summary>
	/// A named value that a view publishes; m_IsSelf marks parameters whose change must also reload
	/// the owning view, not only its children.
	/// </summary>
	public class DbProvidedPar {
		public object m_Value;
		public bool m_IsSelf;
		public DbProvidedPar(object value) {
			m_Value = value;
			m_IsSelf = false;
		}
	}

	public abstract class DbNeededPar: DbAccessor {
		public enum ChangedEventType {
			Change,
			Add,
			Delete,
			RollBack
		}

		public struct ChangedEvent {
			public ChangedEventType Type;
			public DataRow Row;

			public ChangedEvent(ChangedEventType type, DataRow row) {
				Type = type;
				Row = row;
			}
		}

		/// <summary>
		/// One watched table plus one flag per column ordinal, marking the columns requested
		/// through AddTab.
		/// </summary>
		private class Tab {
			public DbDataTable m_Table;
			public bool[] m_Columns;
			public Tab(DbDataTable table) {
				m_Table = table;
				m_Columns = new bool[m_Table.Columns.Count];
			}
		}

		private DbNeededParState m_State;
		protected DataView m_DataView;
		internal DbNeededParState State {
			get {
				return m_State;
			}
		}
		internal DataView DataView {
			get {
				return m_DataView;
			} 
		}
		/// <summary>
		/// True while LoadData runs, so a CacheDataDone fired synchronously inside CacheData
		/// neither finishes the load nor notifies the view; LoadData handles that case itself.
		/// </summary>
		protected bool m_InLoadData;

		private List<Tab> m_Tabs;
		/// <summary>
		/// Rows whose watched column was edited, waiting for the matching RowChanged event to
		/// report a Change.
		/// </summary>
		private List<DataRow> m_ChangedRows;
		/// <summary>
		/// Cleared when AddTab meets an unknown table or column; while it is false, both table
		/// event handlers ignore every event.
		/// </summary>
		private bool m_AllOK;

		public DbNeededPar(IDbCommonView view) : base(view) {
			m_State = DbNeededParState.None;
			m_AllOK = true;
			m_Tabs = new List<Tab>();
			m_ChangedRows = new List<DataRow>();
		}

		protected abstract void SetDataView();

		protected void Inaccessible() {
			m_State = DbNeededParState.Inaccessible;
		}

		/// <summary>
		/// Returns the DataView when the data is ready now, or null while requests are still
		/// pending. When WrapperMain.IsConnected is false it skips caching and builds the view
		/// straight away.
		/// </summary>
		internal DataView LoadData() {
			m_InLoadData = true;
			if (WrapperMain.IsConnected) {
				m_State = DbNeededParState.Loading;
				CacheData();
				// A request count of zero means every read completed synchronously, so the view
				// can be built here.
				if (m_ReqCount==0) {
					m_State = DbNeededParState.Loaded;
					SetDataView();
					m_InLoadData=false;
					return m_DataView;
				} else {
					m_InLoadData=false;
					return null;
				}
			} else {
				m_State = DbNeededParState.Loaded;
				SetDataView();
				m_InLoadData=false;
				return m_DataView;
			}
		}

		/// <summary>
		/// Overload for callbacks that pass a row; the row is ignored.
		/// </summary>
		public void CacheDataDone(DataRow row) {
			CacheDataDone();
		}

		public void CacheDataDone() {
			// During LoadData the view is built and returned by LoadData itself, so the owning
			// view is not told twice.
			if (!m_InLoadData) {
				m_State = DbNeededParState.Loaded;
				SetDataView();
				((IDbCommonViewInternal)m_View).NeededParLoaded();
			}
		}

		public virtual void DisposeEvents() {
			foreach (Tab tab in m_Tabs) {
				tab.m_Table.ColumnChanged -= new DataColumnChangeEventHandler(Table_ColumnChanged);
				tab.m_Table.RowChanged -= new DataRowChangeEventHandler(Table_RowChanged);
				tab.m_Table.RowDeleted -= new DataRowChangeEventHandler(Table_RowChanged);
			}
			m_ChangedRows.Clear();
		}

		/// <summary>
		/// Each handler is removed before it is added, so repeated SetEvents calls leave one
		/// subscription per table event.
		/// </summary>
		public virtual void SetEvents() {
			foreach (Tab tab in m_Tabs) {
				tab.m_Table.ColumnChanged -= new DataColumnChangeEventHandler(Table_ColumnChanged);
				tab.m_Table.ColumnChanged += new DataColumnChangeEventHandler(Table_ColumnChanged);
				tab.m_Table.RowChanged -= new DataRowChangeEventHandler(Table_RowChanged);
				tab.m_Table.RowChanged += new DataRowChangeEventHandler(Table_RowChanged);
				tab.m_Table.RowDeleted -= new DataRowChangeEventHandler(Table_RowChanged);
				tab.m_Table.RowDeleted += new DataRowChangeEventHandler(Table_RowChanged);
			}
		}

		/// <summary>
		/// Repeated calls for the same table merge into one Tab, e.g. AddTab("T","A") then
		/// AddTab("T","B") flag both A and B. An unknown table or column clears m_AllOK.
		/// </summary>
		public void AddTab(string tab_name, params string[] columns) {
			Tab tab=null;
			DbDataTable dbtab=GetTable(tab_name);
			if (dbtab==null) {
				m_AllOK = false;
				return;
			}
			foreach (Tab tab1 in m_Tabs) {
				if (tab1.m_Table==dbtab) {
					tab=tab1;
					break;
				}
			}
			if (tab==null) {
				tab=new Tab(dbtab);
				m_Tabs.Add(tab);
			}
			foreach (string col in columns) {
				int i=tab.m_Table.Columns.IndexOf(col);
				if (i>=0) {
					tab.m_Columns[i]=true;
				}
				else {
					m_AllOK = false;
				}
			}
		}

		/// <summary>
		/// Issues one ReadColumns per watched table with its flagged columns joined by commas, e.g.
		/// flagged columns A and C give "A,C". Begin and End bracket the batch, and CacheDataDone
		/// is the completion callback.
		/// </summary>
		protected virtual void CacheData() {
			Begin(this.CacheDataDone);
			foreach (Tab tab in m_Tabs) {
				StringBuilder cols=new StringBuilder();
				for (int i=0; i<tab.m_Columns.Length; i++) {
					if (tab.m_Columns[i]) {
						if (cols.Length>0) {
							cols.Append(',');
						}
						cols.Append(tab.m_Table.Columns[i]);
					}
				}
				ReadColumns(tab.m_Table.TableName, cols.ToString());
			}
			End();
		}

		public virtual void TablesChanged(ChangedEvent ch_event) {
		}

		void Table_RowChanged(object sender, DataRowChangeEventArgs e) {
			if (e.Row==null || !m_AllOK) {
				return;
			}
			// Detached rows are skipped except for Delete and Rollback, where a row such as a
			// newly added one can end up detached.
			if (e.Row.RowState == DataRowState.Detached 
				&& e.Action != DataRowAction.Delete 
				&& e.Action != DataRowAction.Rollback)
				return;
			switch (e.Action) {
				case DataRowAction.Change:
				case DataRowAction.ChangeOriginal:
				case DataRowAction.ChangeCurrentAndOriginal:
					// A Change is reported only for rows queued by Table_ColumnChanged, meaning a
					// watched column was edited; other edits are ignored.
					if (m_ChangedRows.Contains(e.Row)) {
						m_ChangedRows.Remove(e.Row);
						TablesChanged(new ChangedEvent( ChangedEventType.Change, e.Row));
					}
					break;
				case DataRowAction.Add:
					// Add, Delete and Rollback are reported whatever columns changed, and they
					// drop any queued entry for the row.
					m_ChangedRows.Remove(e.Row);
					TablesChanged(new ChangedEvent(ChangedEventType.Add, e.Row));
					break;
				case DataRowAction.Delete:
					m_ChangedRows.Remove(e.Row);
					TablesChanged(new ChangedEvent(ChangedEventType.Delete, e.Row));
					break;
				case DataRowAction.Rollback:
					m_ChangedRows.Remove(e.Row);
					TablesChanged(new ChangedEvent(ChangedEventType.RollBack, e.Row));
					break;
			}
		}
		
		private Tab GetTab(DbDataTable table) {
			foreach (Tab tab in m_Tabs) {
				if (tab.m_Table==table) {
					return tab;
				}
			}
			return null;
		}

		/// <summary>
		/// Queues the row when a watched column of a watched table changes. Reporting waits for the
		/// row's RowChanged event, and a row already queued is not added again.
		/// </summary>
		void Table_ColumnChanged(object sender, DataColumnChangeEventArgs e) {
			if (e.Row==null || !m_AllOK) return;
			if (e.Row.RowState == DataRowState.Detached) return;
			if (m_ChangedRows.Contains(e.Row)) return;
			if (!(sender is DbDataTable)) return;
			Tab tab=GetTab((DbDataTable)sender);
			if (tab==null) return;
			if (!tab.m_Columns[e.Column.Ordinal]) return;
			m_ChangedRows.Add(e.Row);
		}
	}

	/// <summary>
	/// A needed parameter over one named table, narrowed by an optional primary-key expression and
	/// filter and sorted by m_Order. It raises DataViewSet after a rebuild that gets past parameter
	/// formatting.
	/// </summary>
	public class DbNeededParConst: DbNeededPar {
		private string m_TableName;
		private string m_Pk, m_Columns, m_Filter, m_Order;
		private int m_RefreshTime;
		private System.Windows.Forms.Timer m_Timer;
		private DbRequest m_Request;

		public event EventHandler<SetDataViewEventArgs> DataViewSet;

		protected override void SetDataView() {
			DbDataTable table;
			table = GetTable(m_TableName);
			if (table==null) {
				return;
			}
			// With a key, the FormatParam result becomes a selection through DbPrimaryKey and the
			// filter is ANDed on, e.g. a key selection X and a filter Y give "X AND Y". A null
			// from FormatParam clears the view and returns without raising DataViewSet.
			if (m_Pk!=null && m_Pk.Length>0) {
				string e=FormatParam(m_Pk);
				if (e==null) {
					m_DataView=null;
					return;
				}
				DbPrimaryKey key=new DbPrimaryKey(table, e, false, true);
				string filter=key.m_Select;
				if (m_Filter!=null && m_Filter.Length>0) {
					e=FormatParam(m_Filter);
					if (e==null) {
						m_DataView=null;
						return;
					}
					if (filter.Length>0) {
						filter+=" AND "+e;
					}
					else {
						filter=e;
					}
				}
				// An invalid filter or sort expression makes the DataView constructor throw, and
				// the view is then set to null.
				try {
					m_DataView=new DataView(table, filter, m_Order, System.Data.DataViewRowState.CurrentRows);
				}
				catch {
					m_DataView=null;
				}
			}
			else {
				try {
					string filter;
					if (m_Filter!=null && m_Filter.Length>0) {
						filter=FormatParam(m_Filter);
						if (filter==null) {
							m_DataView=null;
							return;
						}
					}
					else {
						filter=null;
					}
					m_DataView=new DataView(table, filter, m_Order, System.Data.DataViewRowState.CurrentRows);
				}
				catch {
					m_DataView=null;
				}				
			}
			EventHandler<SetDataViewEventArgs> handler = DataViewSet;
			if (handler!=null) {
				handler(this, new SetDataViewEventArgs(m_DataView));
			}
		}

		public void SetFilter(string filter, string order) {
		}

		/// <summary>
		/// Key rows take priority, then the column list; otherwise ReadRows is called with an empty
		/// key. The refresh timer is created once, on the first load with a positive refresh time.
		/// </summary>
		protected override void CacheData() {
			Begin(this.CacheDataDone);
			if (m_Pk!=null && m_Pk.Length>0) {
				ReadRows(m_TableName, m_Pk);
			}
			else if (m_Columns!=null && m_Columns.Length>0) {
				ReadColumns(m_TableName, m_Columns);
			}
			else {
				ReadRows(m_TableName, "");
			}
			End();

			if (m_RefreshTime>0 && m_Timer==null) {
				m_Timer=new System.Windows.Forms.Timer();
				m_Timer.Tick+=new EventHandler(m_Timer_Tick);
				m_Timer.Interval=m_RefreshTime;
				m_Timer.Enabled = true;
			}
		}

		public override void DisposeEvents() {
			base.DisposeEvents();
			if (m_Timer!=null) {
				m_Timer.Enabled=false;
				m_Timer = null;
			}
		}

		/// <summary>
		/// Skips the tick while the previous poll request is unfinished, so at most one poll is
		/// outstanding. Each poll re-reads using the same choice as CacheData.
		/// </summary>
		void m_Timer_Tick(object sender, EventArgs e) {
			if (m_Request!=null && !m_Request.Finished) {
				return;
			}
			m_Request=new DbRequest();
			if (m_Pk!=null && m_Pk.Length>0) {
				m_Request.ReadRows(m_TableName, m_Pk);
			}
			else if (m_Columns!=null && m_Columns.Length>0) {
				m_Request.ReadColumns(m_TableName, m_Columns);
			}
			else {
				m_Request.ReadRows(m_TableName, "");
			}
		}

		public DbNeededParConst(IDbCommonView view, string table_name, 
			string pk, string columns, 
			string filter, string order, 
			int refresh_time,
			EventHandler<SetDataViewEventArgs> setDataViewHandler) : this(view, table_name, pk, columns, filter, order, refresh_time) {
			DataViewSet += setDataViewHandler;
		}

		public DbNeededParConst(IDbCommonView view, string table_name, 
			string pk, string columns, string filter, string order, int refresh_time): base(view) {
			m_TableName = table_name;
			m_Pk = pk;
			m_Columns = columns;
			m_Filter = filter;
			m_Order = order;
			m_Timer = null;
			// An empty filter is stored as null, so it counts as no filter.
			if (filter!=null && filter.Length==0) {
				m_Filter=null;
			}

			DbDataTable tab=GetTable(m_TableName);
			if (tab==null) {
				Inaccessible();
			}
			else {
				// The refresh time is kept only for volatile tables that are local, or when the
				// mode is Online or OfflineConnected; otherwise it stays 0 and no timer starts.
				if (tab.m_DbTable.Volatile && refresh_time>0 &&
					(tab.m_LocalDb || WrapperMain.Mode==DbMode.Online || WrapperMain.Mode==DbMode.OfflineConnected)) {
					m_RefreshTime = refresh_time;
				}
			}
		}

		public class SetDataViewEventArgs: EventArgs {
			public DataView dataView;
			public SetDataViewEventArgs(DataView dataView) {
				this.dataView = dataView;
			}
		}
	}

	/// <summary>
	/// Plain holder for a needed parameter's table, parameters, columns, filter and sort; the
	/// three-argument form leaves filter and sort null.
	/// </summary>
	public class DbNeededParDef {
		public string m_TableName;
		public string m_Pars;
		public string m_NeededColumns;
		public string m_Filter;
		public string m_Sort;
		public DbNeededParDef(string tableName, string pars, string neededColumns, string filter, string sort) {
			m_Sort = sort;
			m_Pars = pars;
			m_TableName = tableName;
			m_NeededColumns = neededColumns;
			m_Filter = filter;
		}
		public DbNeededParDef(string tableName, string pars, string neededColumns)
			: this(tableName, pars, neededColumns, null, null) { }
	}
}

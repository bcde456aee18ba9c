/*
 * Implements the shared behaviour behind IDbCommonView: each instance owns its view's needed
 * parameters, assign items, named provided parameters and child views, and a static list of all
 * views serves global BeginUpdate, EndUpdate and ReloadAll. Reload reloads loaded parameters and
 * refills items at once. When requests are pending, it counts them in m_ReqCount and lets
 * NeededParLoaded finish the refill as each completes. Setting provided parameters records
 * changes, and ProvidedUpdateEnd then reloads the affected views. Nested reloads are queued
 * through a static list so the cascade runs level by level instead of recursing.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;

namespace Wrapper {
	internal class DbCommonView {
		/// <summary>
		/// Every constructed view is added here, and the new count is passed to
		/// WrapperMain.ViewsCountChanged.
		/// </summary>
		public static List<IDbCommonView> m_AllViews=new List<IDbCommonView>();
		
		public IDbCommonView m_View;
		public IDbCommonView m_Parent;
		public List<DbNeededPar> m_NeededPars;
		public Dictionary<string, DbProvidedPar> m_ProvidedPars;
		public DbAccessor m_Accessor;
		public List<DbAssignItem> m_Items;
		/// <summary>
		/// Number of needed-parameter loads still pending for this view; Reload and GetNeededPar
		/// raise it, and NeededParLoaded lowers it.
		/// </summary>
		public int m_ReqCount;
		public DbViewState m_State;
		public List<object> m_Childs;

		/// <summary>
		/// Nesting depth of ProvidedUpdateBegin and ProvidedUpdateEnd; recorded changes are acted
		/// on only when it returns to zero.
		/// </summary>
		private int m_ProvidedUpdateCount;
		private bool m_ProvidedChange;
		private bool m_ProvidedSelf;
		private DbAssignProvidedFromParent m_ProvidedFromParent;

		public DbCommonView(IDbCommonView view) {
			m_NeededPars=new List<DbNeededPar>();
			m_ProvidedPars = new Dictionary<string, DbProvidedPar>();
			m_Items=new List<DbAssignItem>();
			m_ReqCount=0;
			m_Childs=new List<object>();
			m_View = view;
			m_AllViews.Add(view);
			m_Accessor = new DbAccessor(view);
			WrapperMain.ViewsCountChanged(m_AllViews.Count);
		}

		/// <summary>
		/// Static because a cascade spans views: while one view runs its cascade, other views
		/// append their reload targets to m_ProvViews instead of starting their own.
		/// </summary>
		private static bool m_ProvUpdating = false;
		private static List<IDbCommonView> m_ProvViews=null;

		public static void BeginUpdate() {
			foreach (IDbCommonView view in m_AllViews) {
				((IDbCommonViewInternal)view).BeginUpdate();
			}
		}

		public static void EndUpdate() {
			// A copy is iterated so views added to or removed from m_AllViews during the loop do
			// not break the enumeration.
			List<IDbCommonView> vs=new List<IDbCommonView>();
			foreach (IDbCommonView view in m_AllViews) {
				vs.Add(view);
			}
			foreach (IDbCommonView view in vs) {
				((IDbCommonViewInternal)view).EndUpdate();
			}
		}

		public static void ReloadAll() {
			List<IDbCommonView> vs=new List<IDbCommonView>();
			foreach (IDbCommonView view in m_AllViews) {
				vs.Add(view);
			}
			foreach (IDbCommonView view in vs) {
				view.Reload(true);
			}
		}

		/// <summary>
		/// Each AddNeededPar overload appends and returns the new index, which is the par number
		/// later passed to GetNeededPar and ChangeNeededPar.
		/// </summary>
		public int AddNeededPar(DbNeededPar par) {
			m_NeededPars.Add(par);
			return m_NeededPars.Count-1;
		}

		public int AddNeededPar(string table_name, string pk, string columns) {
			m_NeededPars.Add(new DbNeededParConst(m_View, table_name, pk, columns, null, null, 0));
			return m_NeededPars.Count-1;
		}

		public int AddNeededPar(string table_name, string pk, string columns, string filter, string order) {
			m_NeededPars.Add(new DbNeededParConst(m_View, table_name, pk, columns, filter, order, 0));
			return m_NeededPars.Count-1;
		}

		public int AddNeededPar(string table_name, string pk, string columns, EventHandler<DbNeededParConst.SetDataViewEventArgs> setDataViewHandler) {
			m_NeededPars.Add(new DbNeededParConst(m_View, table_name, pk, columns, null, null, 0, setDataViewHandler));
			return m_NeededPars.Count - 1;
		}

		public int AddNeededPar(string table_name, string pk, string columns, string filter, string order, EventHandler<DbNeededParConst.SetDataViewEventArgs> setDataViewHandler) {
			m_NeededPars.Add(new DbNeededParConst(m_View, table_name, pk, columns, filter, order, 0, setDataViewHandler));
			return m_NeededPars.Count - 1;
		}

		public int AddVolatilePar(string table_name, string pk, string columns, int refresh_time) {
			m_NeededPars.Add(new DbNeededParConst(m_View, table_name, pk, columns, null, null, refresh_time));
			return m_NeededPars.Count-1;
		}

		public int AddVolatilePar(string table_name, string pk, string columns, string filter, string order, int refresh_time) {
			m_NeededPars.Add(new DbNeededParConst(m_View, table_name, pk, columns, filter, order, refresh_time));
			return m_NeededPars.Count-1;
		}

		public int AddXmlTablePar(string name) {
			m_NeededPars.Add(new DbXmlTablePar(m_View, name, null, null));
			return m_NeededPars.Count-1;
		}

		public int AddXmlTablePar(string name, string filter, string order) {
			m_NeededPars.Add(new DbXmlTablePar(m_View, name, filter, order));
			return m_NeededPars.Count-1;
		}

		/// <summary>
		/// Replaces a parameter in place so existing indexes stay valid; an index at or beyond
		/// Count is ignored.
		/// </summary>
		public void ChangeNeededPar(int par_id, string table_name, string pk, string columns, string filter, string order) {
			if (m_NeededPars.Count>par_id) {
				m_NeededPars[par_id]=new DbNeededParConst(m_View, table_name, pk, columns, filter, order, 0);
			}
		}
		public void ChangeNeededPar(int par_id, string table_name, string pk, string columns) {
			if (m_NeededPars.Count>par_id) {
				m_NeededPars[par_id]=new DbNeededParConst(m_View, table_name, pk, columns, null, null, 0);
			}
		}
		public void ChangeVolatilePar(int par_id, string table_name, string pk, string columns, string filter, string order, int refresh_time) {
			if (m_NeededPars.Count>par_id) {
				m_NeededPars[par_id]=new DbNeededParConst(m_View, table_name, pk, columns, filter, order, refresh_time);
			}
		}
		public void ChangeVolatilePar(int par_id, string table_name, string pk, string columns, int refresh_time) {
			if (m_NeededPars.Count>par_id) {
				m_NeededPars[par_id]=new DbNeededParConst(m_View, table_name, pk, columns, null, null, refresh_time);
			}
		}
		public void ChangeNeededPar(int par_id, DbNeededPar par) {
			if (m_NeededPars.Count>par_id) {
				m_NeededPars[par_id]=par;
			}
		}

		internal void Refill() {
			foreach (var it in m_Items) {
				it.m_NeedRefill = false;
				it.DisposeEvents();
				it.Fill();
			}
		}

		/// <summary>
		/// Hidden views are only flagged NeedReload unless forceReload is set. If loads are still
		/// pending, the state becomes NeedReload and NeededParLoaded reruns Reload once they
		/// finish.
		/// </summary>
		public void Reload(bool forceReload = false) {
			if (m_View.Visible || forceReload) {
				foreach (var it in m_Items) {
					it.DisposeEvents();
				}
				if (m_ReqCount>0) {
					m_State = DbViewState.NeedReload;
					return;
				}
				// Only parameters already Loaded are reloaded; parameters in None load on their
				// next GetNeededPar. Each parameter that goes back to Loading adds one pending
				// request.
				foreach (var par in m_NeededPars) {
					if (par.State == DbNeededParState.Loaded) {
						par.LoadData();
						if (par.State == DbNeededParState.Loading) {
							++m_ReqCount;
						}
					}
				}
				// With nothing pending, items refill immediately; otherwise the Reload state tells
				// NeededParLoaded to refill every item when the count reaches zero.
				if (m_ReqCount <= 0) {
					Refill();
				} else {
					m_State = DbViewState.Reload;
				}
			} else {
				((IDbCommonViewInternal)m_View).NeedReload = true;
			}
		}

		/// <summary>
		/// Returns the DataView only when the parameter is ready; null means inaccessible or still
		/// loading. A loading parameter flags the calling item for refill, and a load first started
		/// here adds one to m_ReqCount. An index at or beyond Count throws.
		/// </summary>
		public DataView GetNeededPar(DbAssignItem item, int par) {
			if (par>=m_NeededPars.Count) {
				throw new Exception("Parametr not defined");
			}
			switch (m_NeededPars[par].State) {
				case DbNeededParState.Inaccessible:
					return null;
				case DbNeededParState.Loading:
					if (item!=null) {
						item.m_NeedRefill=true;
					}
					return null;
				case DbNeededParState.Loaded:
					return m_NeededPars[par].DataView;
				case DbNeededParState.None: {
					DataView v=m_NeededPars[par].LoadData();
					if (v!=null) {
						return v;
					} else {
						if (m_NeededPars[par].State==DbNeededParState.Loading) {
							if (item!=null) {
								item.m_NeedRefill=true;
							}
							++m_ReqCount;
						}
					}
					return null;
				}
				default:
					return null;
			}
		}

		/// <summary>
		/// Called when a parameter's deferred load completes. It acts only when the last pending
		/// load finishes: it reruns a deferred Reload, refills every item after a Reload, or
		/// otherwise refills just the items that asked for data while loading.
		/// </summary>
		internal void NeededParLoaded() {
			--m_ReqCount;
			if (m_ReqCount<=0) {
				if (m_State==DbViewState.NeedReload) {
					this.Reload(false);
				} else if (m_State==DbViewState.Reload) {
					Refill();
					m_State=DbViewState.Ready;
				} else {
					foreach (DbAssignItem item in m_Items) {
						if (item.m_NeedRefill) {
							item.m_NeedRefill=false;
							item.DisposeEvents();
							item.Fill();
						}
					}
				}
			}
		}

		/// <summary>
		/// One DbAssignProvidedFromParent item is created on first use and reused; later calls add
		/// names to it between AddingStart and AddingEnd.
		/// </summary>
		public virtual void AddProvidedParFromParent(params string[] parent_par_names) {
			if (m_ProvidedFromParent == null) {
				m_ProvidedFromParent = new DbAssignProvidedFromParent(m_View);
				AddAssign(m_ProvidedFromParent);
			}
			m_ProvidedFromParent.AddingStart();
			foreach (string nm in parent_par_names) {
				m_ProvidedFromParent.AddParam(nm);
			}
			m_ProvidedFromParent.AddingEnd();
		}

		public void AddProvidedParFromColumn(string name, int par, string column) {
			DbAssignProvidedFromPar ag = new DbAssignProvidedFromPar(m_View, name, par, column);
			AddAssign(ag);
		}

		/// <summary>
		/// Only the outermost Begin resets the change flags, so changes made inside nested updates
		/// accumulate until the outermost End.
		/// </summary>
		public void ProvidedUpdateBegin() {
			if (m_ProvidedUpdateCount == 0) {
				m_ProvidedChange = false;
				m_ProvidedSelf = false;
			}
			++m_ProvidedUpdateCount;
		}

		public void ProvidedUpdateEnd() {
			--(m_ProvidedUpdateCount);
			if (m_ProvidedUpdateCount>0) {
				return;
			}
			if (!m_ProvidedChange) {
				return;
			}
			// The first cascade reloads this view if a self parameter changed, then every child,
			// then drains views queued meanwhile by nested calls. Example: view A changes, its
			// child B reloads and sets its own parameter, and that queues B's child C, which the
			// while loop then reloads.
			if (!m_ProvUpdating) {
				m_ProvUpdating = true;
				m_ProvViews = new List<IDbCommonView>();
				if (m_ProvidedSelf) {
					this.Reload(false);
				}
				foreach (IDbCommonView view in m_Childs) {
					view.Reload(false);
				}
				while (m_ProvViews.Count != 0) {
					var tmp=m_ProvViews;
					m_ProvViews = new List<IDbCommonView>();
					foreach (IDbCommonView view in tmp) {
						view.Reload(false);
					}
				}
				m_ProvUpdating = false;
			} else {
				if (m_ProvidedSelf) {
					m_ProvViews.Add(m_View);
				}
				foreach (IDbCommonView view in m_Childs) {
					m_ProvViews.Add(view);
				}
			}
		}

		/// <summary>
		/// Outside a Begin/End pair this call is its own batch: the flags are reset first, and
		/// afterwards the count is set to 1 so ProvidedUpdateEnd applies the change.
		/// </summary>
		public void SetProvidedPar(string name, object obj) {
			if (m_ProvidedUpdateCount == 0) {
				m_ProvidedChange = false;
				m_ProvidedSelf = false;
			}
			DbProvidedPar par;
			if (!m_ProvidedPars.TryGetValue(name, out par)) {
				par = new DbProvidedPar(obj);
				m_ProvidedPars.Add(name, par);
				m_ProvidedChange = true;
			} else {
				// A value counts as changed when it does not Equals the old one; null replacing
				// null is no change, and a new name is always a change. Only parameters marked
				// m_IsSelf also reload this view.
				if (par.m_Value != null) {
					if (!par.m_Value.Equals(obj)) {
						par.m_Value = obj;
						m_ProvidedChange = true;
						if (par.m_IsSelf) {
							m_ProvidedSelf = true;
						}
					}
				} else {
					if (obj!=null) {
						par.m_Value = obj;
						m_ProvidedChange = true;
						if (par.m_IsSelf) {
							m_ProvidedSelf = true;
						}
					}
				}
			}
			if (m_ProvidedUpdateCount == 0) {
				this.m_ProvidedUpdateCount = 1;
				ProvidedUpdateEnd();
			}
		}

		/// <summary>
		/// Returns a copy of the names and values, or null rather than an empty dictionary when
		/// there are none.
		/// </summary>
		public Dictionary<string, object> GetProvidedPars() {
			Dictionary<string, object> d=new Dictionary<string, object>();
			foreach (string s in m_ProvidedPars.Keys) {
				d.Add(s, m_ProvidedPars[s].m_Value);
			}
			if (d.Count != 0) {
				return d;
			} else {
				return null;
			}
		}

		public Dictionary<string, object> GetProvidedParsFromParent() {
			if (m_Parent == null) {
				return null;
			}
			return m_Parent.GetProvidedPars();
		}

		public object GetProvidedPar(string name) {
			DbProvidedPar par;
			if (m_ProvidedPars.TryGetValue(name, out par)) {
				return par.m_Value;
			}
			return null;
		}

		public object GetProvidedParFromParent(string name) {
			if (m_Parent==null) {
				return null;
			}
			return m_Parent.GetProvidedPar(name);
		}

		/// <summary>
		/// Marks a parameter so a change to it reloads this view too; an unknown name is created
		/// with a null value.
		/// </summary>
		public void SetProvidedParAsSelf(string name) {
			DbProvidedPar par;
			if (m_ProvidedPars.TryGetValue(name, out par)) {
				par.m_IsSelf = true;
				return;
			}
			par = new DbProvidedPar(null);
			par.m_IsSelf = true;
			m_ProvidedPars.Add(name, par);
		}

		/// <summary>
		/// The child joins m_Childs so provided-parameter changes reload it, and its ParentView is
		/// set to this view.
		/// </summary>
		public void AddChildView(IDbCommonView view) {
			m_Childs.Add(view);
			((IDbCommonViewInternal)view).ParentView = m_View;
		}

		public void AddChildView(IDbCommonView view, object par) {
			m_Childs.Add(view);
			((IDbCommonViewInternal)view).ParentView = m_View;
			view.SetParameter(par);
		}

		public void RemoveChildView(IDbCommonView view) {
			m_Childs.Remove(view);
			((IDbCommonViewInternal)view).ParentView = null;
		}

		public IDbCommonView GetParentView() {
			return m_Parent;
		}

		/// <summary>
		/// Each added item first drops its event hooks, then fills now if the view is visible or
		/// initializing; otherwise the view is only flagged NeedReload.
		/// </summary>
		public void AddAssign(DbAssignItem item) {
			if (item==null) {
				throw new SystemException("Assign item cannot be null");
			}
			m_Items.Add(item);
			item.DisposeEvents();
			if (m_View.Visible || m_View.Initializing) {
				item.Fill();
			} else {
				((IDbCommonViewInternal)m_View).NeedReload = true;
			}
		}
	}
}

/*
 * A WPF user control that serves as a database-bound view: parameter bookkeeping and reloading are
 * handed to the DbCommonView in m_Common, while the view keeps its own list of DbWpfCommonSource
 * objects. InitView stores the parameter and runs BeforeInit, Init and AfterInit with Initializing
 * set. ExitView clears sources, assign items and needed parameters so that InitView can run again,
 * and DisposeView also drops the view from the shared view list. A reload requested through
 * NeedReload runs when the view becomes visible, or when the outermost EndUpdate closes while the
 * view is visible.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows;
using System.Windows.Controls;

namespace Wrapper
{
    /// <summary>
    /// WPF view (page) bound to the database: needed/provided parameters (DbCommonView)
    /// and the DbWpf* sources that feed its elements. Initialized on each show, cleared on exit.
    /// </summary>
    public class DbWpfView : UserControl, IDbCommonView, IDbCommonViewInternal
    {
        /// <summary>
        /// Holds the parameter state; most public methods below only forward to it.
        /// </summary>
        internal DbCommonView m_Common;
        List<DbWpfCommonSource> m_Sources = new List<DbWpfCommonSource>();
        /// <summary>
        /// Nesting depth of BeginUpdate/EndUpdate pairs.
        /// </summary>
        int m_UpdateCount;

        public event WrapperVoidDel AfterInit;
        public event WrapperVoidDel BeforeInit;
        public event WrapperVoidDel BeforeDispose;

        public DbWpfView()
        {
            m_Common = new DbCommonView(this);
            // A reload requested while the view is hidden waits here until it becomes visible; the
            // flag is cleared before Reload, so a new request made during the reload stays
            // pending.
            IsVisibleChanged += delegate
            {
                if (IsVisible && NeedReload)
                {
                    NeedReload = false;
                    Reload(false);
                }
            };
        }

        /// <summary>
        /// The type must derive from DbWpfView and have a public parameterless constructor;
        /// otherwise creation or the cast throws.
        /// </summary>
        public static DbWpfView CreateView(Type type)
        {
            return (DbWpfView)Activator.CreateInstance(type);
        }

        public static void InitView(DbWpfView view, object par)
        {
            // The parameter is stored first, so both events and Init can read m_Parameter.
            view.SetParameter(par);
            // Initializing is true for both events and Init, and false once AfterInit has
            // returned.
            view.Initializing = true;
            if (view.BeforeInit != null)
                view.BeforeInit();
            view.Init();
            if (view.AfterInit != null)
                view.AfterInit();
            view.Initializing = false;
        }

        public DbAccessor Accessor { get { return m_Common.m_Accessor; } }
        /// <summary>
        /// Enabled maps to IsEnabled; Visible is read-only and follows WPF's IsVisible, which is
        /// also false while an ancestor is hidden.
        /// </summary>
        public bool Enabled { get { return IsEnabled; } set { IsEnabled = value; } }
        public bool Visible { get { return IsVisible; } }
        public bool Initializing { get; set; }
        public object m_Parameter { get; set; }
        public object m_GotoParameter { get; set; }
        public bool NeedReload { get; set; }
        public IDbCommonView ParentView
        {
            get { return m_Common.m_Parent; }
            set { m_Common.m_Parent = value; }
        }

        /// <summary>
        /// Subclass hook called by InitView between BeforeInit and AfterInit; the base version does
        /// nothing.
        /// </summary>
        public virtual void Init()
        {
        }

        /// <summary>
        /// Registered sources get OnClear when ExitView runs.
        /// </summary>
        public void AddSource(DbWpfCommonSource source)
        {
            m_Sources.Add(source);
            source.AddAssign();
        }

        public void ExitView()
        {
            foreach (DbWpfCommonSource source in m_Sources)
                source.OnClear();
            m_Sources.Clear();
            foreach (DbAssignItem item in m_Common.m_Items)
                item.DisposeEvents();
            m_Common.m_Items.Clear();
            m_Common.m_NeededPars.Clear();
            m_Common.m_ReqCount = 0;
        }

        /// <summary>
        /// BeforeDispose runs while sources and parameters still exist, before ExitView clears
        /// them; the remaining view count is then reported to WrapperMain.
        /// </summary>
        public void DisposeView()
        {
            if (BeforeDispose != null)
                BeforeDispose();
            ExitView();
            DbCommonView.m_AllViews.Remove(this);
            WrapperMain.ViewsCountChanged(DbCommonView.m_AllViews.Count);
        }

        /// <summary>
        /// Calls nest, and only the outermost EndUpdate can start a deferred reload.
        /// </summary>
        public void BeginUpdate()
        {
            m_UpdateCount++;
        }

        public void EndUpdate()
        {
            // An extra, unbalanced EndUpdate pushes the count below zero and is reset to 0. For
            // example, Begin, Begin, End leaves 1 and no reload; the next End reaches 0 and
            // reloads if NeedReload is set and the view is visible.
            if (--m_UpdateCount <= 0)
            {
                m_UpdateCount = 0;
                if (NeedReload && IsVisible)
                {
                    NeedReload = false;
                    Reload(false);
                }
            }
        }

        public void NeededParLoaded() { m_Common.NeededParLoaded(); }
        public void AddAssign(DbAssignItem item) { m_Common.AddAssign(item); }
        public void SetParameter(object par) { m_Parameter = par; }
        public void SetGotoParameter(object par) { m_GotoParameter = par; }
        public void AddChildView(IDbCommonView view) { m_Common.AddChildView(view); }
        public void AddChildView(IDbCommonView view, object par) { m_Common.AddChildView(view, par); }
        public void RemoveChildView(IDbCommonView view) { m_Common.RemoveChildView(view); }
        public IDbCommonView GetParentView() { return m_Common.GetParentView(); }
        public void AddProvidedParFromParent(params string[] parent_par_names) { m_Common.AddProvidedParFromParent(parent_par_names); }
        public void AddProvidedParFromColumn(String name, int par, String column) { m_Common.AddProvidedParFromColumn(name, par, column); }
        public Dictionary<string, object> GetProvidedParsFromParent() { return m_Common.GetProvidedParsFromParent(); }
        public Dictionary<string, object> GetProvidedPars() { return m_Common.GetProvidedPars(); }
        public object GetProvidedPar(string name) { return m_Common.GetProvidedPar(name); }
        public object GetProvidedParFromParent(String name) { return m_Common.GetProvidedParFromParent(name); }
        public void ProvidedUpdateBegin() { m_Common.ProvidedUpdateBegin(); }
        public void ProvidedUpdateEnd() { m_Common.ProvidedUpdateEnd(); }
        public void SetProvidedPar(string name, object obj) { m_Common.SetProvidedPar(name, obj); }
        public void SetProvidedParAsSelf(string name) { m_Common.SetProvidedParAsSelf(name); }
        public DataView GetNeededPar(DbAssignItem item, int par) { return m_Common.GetNeededPar(item, par); }
        public int AddNeededPar(DbNeededPar par) { return m_Common.AddNeededPar(par); }
        public int AddNeededPar(String table_name, String pk, String columns) { return m_Common.AddNeededPar(table_name, pk, columns); }
        /// <summary>
        /// This four-string overload passes a null order to DbCommonView.
        /// </summary>
        public int AddNeededPar(String table_name, String pk, String columns, String filter) { return m_Common.AddNeededPar(table_name, pk, columns, filter, null); }
        public int AddNeededPar(String table_name, String pk, String columns, String filter, String order) { return m_Common.AddNeededPar(table_name, pk, columns, filter, order); }
        public int AddNeededPar(String table_name, String pk, String columns, EventHandler<DbNeededParConst.SetDataViewEventArgs> setDataViewHandler) { return m_Common.AddNeededPar(table_name, pk, columns, setDataViewHandler); }
        public int AddNeededPar(String table_name, String pk, String columns, String filter, String order, EventHandler<DbNeededParConst.SetDataViewEventArgs> setDataViewHandler) { return m_Common.AddNeededPar(table_name, pk, columns, filter, order, setDataViewHandler); }
        public int AddVolatilePar(String table_name, String pk, String columns, int refresh_time) { return m_Common.AddVolatilePar(table_name, pk, columns, refresh_time); }
        public int AddVolatilePar(String table_name, String pk, String columns, String filter, String order, int refresh_time) { return m_Common.AddVolatilePar(table_name, pk, columns, filter, order, refresh_time); }
        public int AddXmlTablePar(String name) { return m_Common.AddXmlTablePar(name); }
        public int AddXmlTablePar(String name, String filter, String order) { return m_Common.AddXmlTablePar(name, filter, order); }
        public void ChangeNeededPar(int par_id, String table_name, String pk, String columns, String filter, String order) { m_Common.ChangeNeededPar(par_id, table_name, pk, columns, filter, order); }
        public void ChangeNeededPar(int par_id, String table_name, String pk, String columns) { m_Common.ChangeNeededPar(par_id, table_name, pk, columns); }
        public void ChangeVolatilePar(int par_id, String table_name, String pk, String columns, String filter, String order, int refresh_time) { m_Common.ChangeVolatilePar(par_id, table_name, pk, columns, filter, order, refresh_time); }
        public void ChangeVolatilePar(int par_id, String table_name, String pk, String columns, int refresh_time) { m_Common.ChangeVolatilePar(par_id, table_name, pk, columns, refresh_time); }
        public void ChangeNeededPar(int par_id, DbNeededPar par) { m_Common.ChangeNeededPar(par_id, par); }
        /// <summary>
        /// reloadAll is passed through unchanged; the deferred reloads in this class always pass
        /// false.
        /// </summary>
        public void Reload(bool reloadAll = false) { m_Common.Reload(reloadAll); }
    }
}

using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

namespace Wrapper
{
    /// <summary>
    /// WinForms view bound to the database: holds the needed/provided parameters (DbCommonView)
    /// and the DbAssign* items that fill its controls.
    /// </summary>
    public class DbBasicView : UserControl, IDbCommonView, IDbCommonViewInternal
    {
        static EventHandler m_HelpHandler;
        static bool m_ShowName;
        static bool m_ShowVisiblePar;

        internal DbCommonView m_Common;
        int m_UpdateCount;
        ToolTip m_ToolTip;

        public event WrapperVoidDel AfterInit;
        public event WrapperVoidDel BeforeInit;
        public event WrapperVoidDel BeforeDispose;

        public DbBasicView()
        {
            m_Common = new DbCommonView(this);
        }

        public static void InitHelpHandler(EventHandler handler)
        {
            m_HelpHandler = handler;
        }

        public static void ShowBasicViewName(bool show)
        {
            m_ShowName = show;
        }

        public static void ShowVisiblePar(bool show)
        {
            m_ShowVisiblePar = show;
        }

        public static void InitView(DbBasicView view, object par)
        {
            view.SetParameter(par);
            view.Initializing = true;
            if (view.BeforeInit != null)
                view.BeforeInit();
            view.Init();
            if (view.AfterInit != null)
                view.AfterInit();
            view.Initializing = false;
            if (m_HelpHandler != null)
            {
                view.HelpRequested -= view.OnHelp;
                view.HelpRequested += view.OnHelp;
            }
            if (m_ShowName || m_ShowVisiblePar)
            {
                if (view.m_ToolTip == null)
                    view.m_ToolTip = new ToolTip();
                string text = m_ShowName ? view.Name : "";
                if (m_ShowVisiblePar && par != null)
                    text += " (" + par.ToString() + ")";
                view.m_ToolTip.SetToolTip(view, text);
            }
        }

        void OnHelp(object sender, HelpEventArgs e)
        {
            m_HelpHandler(this, e);
        }

        public DbAccessor Accessor { get { return m_Common.m_Accessor; } }
        public bool Initializing { get; set; }
        public object m_Parameter { get; set; }
        public object m_GotoParameter { get; set; }
        public bool NeedReload { get; set; }
        public IDbCommonView ParentView
        {
            get { return m_Common.m_Parent; }
            set { m_Common.m_Parent = value; }
        }

        public virtual void Init()
        {
        }

        public void ExitView()
        {
            DisposeView();
        }

        public void DisposeView()
        {
            if (BeforeDispose != null)
                BeforeDispose();
            foreach (DbAssignItem item in m_Common.m_Items)
            {
                item.DisposeEvents();
                item.BeforeDispose();
            }
            DbCommonView.m_AllViews.Remove(this);
            WrapperMain.ViewsCountChanged(DbCommonView.m_AllViews.Count);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && DbCommonView.m_AllViews.Contains(this))
                DisposeView();
            base.Dispose(disposing);
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            if (Visible && NeedReload)
            {
                NeedReload = false;
                Reload(false);
            }
        }

        public void BeginUpdate()
        {
            m_UpdateCount++;
        }

        public void EndUpdate()
        {
            if (--m_UpdateCount <= 0)
            {
                m_UpdateCount = 0;
                if (NeedReload && Visible)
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
        public void Reload(bool reloadAll = false) { m_Common.Reload(reloadAll); }
    }
}

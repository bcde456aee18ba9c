/*
 * Switches the child view of a variable view according to a single value. AssignView reads that
 * value either from a provided parameter of the parent or from a column of the first row of a
 * bound data parameter, then passes it to CreateView. CreateView looks the value up in the
 * registered Items and falls back to the default view and parameter. It rebuilds the child only
 * when the chosen view type or parameter changes. It copies the listed parent parameters into the
 * view each time it is called with update_tran set. DbAssignItem combines a user Enabled flag with
 * an Accessible flag before calling SetEnabled.
 */
using System;
using System.Data;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media.Effects;
using CommonUtils;

namespace Wrapper
{
    /// <summary>
    /// Holds the value-to-view table for an IDbCommonVariableView and replaces its child view when
    /// a new value maps to a different view type or parameter.
    /// </summary>
    internal class DbCommonVariableView
    {
        /// <summary>
        /// Supplies the switching value to the owning view, either from a parent-provided parameter
        /// (par is -1) or from column m_Column of bound parameter 0.
        /// </summary>
        internal class AssignView : DbAssignCommon
        {
            private int m_Par;
            private object m_LastObj;
            private string m_Column;

            public AssignView(IDbCommonView view, int par, string column) : base(view)
            {
                m_Column = column;
                m_Par = par;
                // With par -1 no data parameter is registered, so SetData reads the value by name
                // from the parent instead.
                if (par != -1)
                {
                    AddPar(m_Par, true, m_Column, typeof(object));
                }
            }

            public override void SetEnabled(bool enabled)
            {
                m_View.Enabled = enabled;
            }

            public override void SetData(SetDataEvent e)
            {
                if (m_Par == -1)
                {
                    this.Accessible = true;
                    if (!(m_View is IDbCommonVariableView))
                    {
                        return;
                    }
                    object s1 = m_View.GetProvidedParFromParent(m_Column);
                    ((IDbCommonVariableView) m_View).CreateView(s1, true);
                    return;
                }
                DataView view = GetPar(0);
                // A missing or empty parameter still rebuilds with null as the value, so an Item
                // added with a null value, or otherwise the default, is chosen.
                if ((view == null) || (view.Count <= 0))
                {
                    this.Accessible = true;
                    ((IDbCommonVariableView) m_View).CreateView(null, true);
                    m_LastObj = null;
                    return;
                }
                int num = GetIndex(view, m_Column);
                // If the column is absent from the table, the item becomes inaccessible, which
                // disables it through RefreshEnabled, and the current child view is kept.
                if (num == -1)
                {
                    this.Accessible = false;
                    return;
                }
                this.Accessible = true;
                // Only the first row decides: if the rows hold 3 and 5 in the column, value 3
                // selects the view.
                if (m_View is IDbCommonVariableView)
                {
                    ((IDbCommonVariableView) m_View).CreateView(view[0][m_Column], true);
                    m_LastObj = view[0][m_Column];
                }
            }
        }

        /// <summary>
        /// One lookup entry holding the value to match, the view type to create, and a parameter
        /// that is compared to detect changes.
        /// </summary>
        internal class Item
        {
            public object m_Param;
            public Type m_View;
            public object m_Value;

            public Item(object val, Type view, object param)
            {
                m_Value = val;
                m_View = view;
                m_Param = param;
            }
        }

        public Type m_ActType;
        public object m_ActParam;
        private IDbCommonVariableView m_View;
        public IDbCommonView m_ActView;
        public Type m_DefaultView = null;
        public object m_DefaultParam;
        public List<Item> m_Views;
        /// <summary>
        /// Names of provided parameters that are copied from the parent whenever CreateView runs
        /// with update_tran set.
        /// </summary>
        private List<string> m_TransferingPars;

        public DbCommonVariableView(IDbCommonVariableView view)
        {
            m_View = view;
            m_Views = new List<Item>();
            m_TransferingPars = new List<string>();
        }

        internal void DisposeView()
        {
            if (m_ActView != null)
            {
                m_View.RemoveChildView(m_ActView);
                ((IDbCommonViewInternal) m_ActView).DisposeView();
                ((IDbCommonViewInternal) m_ActView).ParentView = null;
                ((IDbCommonViewInternal) m_ActView).DisposeView();
                m_ActView = null;
            }
        }

        /// <summary>
        /// Copies each listed parameter from the parent between ProvidedUpdateBegin and
        /// ProvidedUpdateEnd, and does nothing when there is no parent.
        /// </summary>
        internal void UpdateTrasnfering()
        {
            IDbCommonView parent = m_View.GetParentView();
            if (parent != null)
            {
                m_View.ProvidedUpdateBegin();
                foreach (string s in m_TransferingPars)
                {
                    m_View.SetProvidedPar(s, parent.GetProvidedPar(s));
                }
                m_View.ProvidedUpdateEnd();
            }
        }

        public void CreateView(object val, bool update_tran)
        {
            Type view = m_DefaultView;
            object param = m_DefaultParam;
            // The first matching entry wins. A null value matches only entries added with null,
            // and other values match by Equals. With entries for 1 and 2, value 7 keeps the
            // default view and parameter.
            foreach (Item item in m_Views)
            {
                if (item.m_Value == null)
                {
                    if (val == null)
                    {
                        view = item.m_View;
                        param = item.m_Param;
                        break;
                    }
                }
                else if (item.m_Value.Equals(val))
                {
                    view = item.m_View;
                    param = item.m_Param;
                    break;
                }
            }
            // Rebuilds when the type differs or when the parameters are unequal checked from
            // either side, so null against non-null also counts as a change. Parameters are
            // transferred before m_View.CreateView so the new child can read them.
            if ((view != m_ActType) || ((m_ActParam != null) && (!m_ActParam.Equals(param)) || (param != null) && (!param.Equals(m_ActParam))))
            {
                m_ActType = view;
                m_ActParam = param;
                DisposeView();
                if (update_tran)
                {
                    UpdateTrasnfering();
                }
                // A null type, meaning no match and no default, leaves the view without a child.
                if (view != null)
                {
                    m_View.CreateView();
                }
            }
            else
            {
                if (update_tran)
                {
                    UpdateTrasnfering();
                }
            }
        }

        public void SetVariablePar(int par, string column)
        {
            m_View.AddAssign(new AssignView(m_View, par, column));
        }

        public void SetVariablePar(string provided_par)
        {
            m_View.AddAssign(new AssignView(m_View, -1, provided_par));
        }

        public void AddView(object value, Type view)
        {
            m_Views.Add(new Item(value, view, null));
        }

        public void AddView(object value, Type view, object param)
        {
            m_Views.Add(new Item(value, view, param));
        }

        public void SetDefaultView(Type view)
        {
            SetDefaultView(view, null);
        }

        public void SetDefaultView(Type view, object param)
        {
            m_DefaultView = view;
            m_DefaultParam = param;
        }

        public void AddProvidedParFromParent(params string[] parent_par_names)
        {
            foreach (string s in parent_par_names)
                m_TransferingPars.Add(s);
        }
    }

    /// <summary>
    /// Base for assignment items; the effective enabled state is true only when both Enabled and
    /// Accessible are true.
    /// </summary>
    public abstract class DbAssignItem
    {
        public void RefreshEnabled()
        {
            SetEnabled(m_Enabled && m_Accessible);
        }

        public abstract void Fill();

        public IDbCommonView GetView()
        {
            return m_View;
        }

        public DataView GetNeededPar(int par)
        {
            return m_View.GetNeededPar(this,par);
        }

        public int GetIndex(DataView view, string column)
        {
            return view.Table.Columns.IndexOf(column);
        }

        internal bool m_NeedRefill;

        protected IDbCommonView m_View;
        public int m_Id;
        /// <summary>
        /// Because the counter is static, ids count up from 0 across all item instances in
        /// construction order.
        /// </summary>
        static int m_ActId = 0;

        bool m_Enabled = true;

        /// <summary>
        /// Setting Enabled or Accessible immediately passes the combined state to SetEnabled.
        /// </summary>
        public bool Enabled
        {
            set
            {
                m_Enabled = value;
                RefreshEnabled();
            }
            get { return m_Enabled; }
        }

        bool m_Accessible = true;

        protected bool Accessible
        {
            set
            {
                m_Accessible = value;
                RefreshEnabled();
            }
            get { return m_Accessible; }
        }

        public DbAssignItem(IDbCommonView view)
        {
            m_View = view;
            m_Id = m_ActId++;
        }

        /// <summary>
        /// Empty hook for subclasses; AssignView uses it to enable or disable its view.
        /// </summary>
        public virtual void SetEnabled(bool value)
        {
        }

        public virtual void DisposeEvents()
        {
        }

        public virtual void BeforeDispose()
        {
        }

        public virtual void SetEvents()
        {
        }
    }
}

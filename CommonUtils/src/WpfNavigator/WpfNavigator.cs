using System;
using System.Collections.Generic;

namespace CommonUtils.WpfNavigator
{
    /// <summary>
    /// Definition of one view the navigator can show: its key, its type and, once created, its instance.
    /// </summary>
    public class WpfViewDef
    {
        public string m_UniqueKey;
        public Type m_Type;
        public object m_Instance;

        public WpfViewDef(string uniqueKey, Type type)
        {
            m_UniqueKey = uniqueKey;
            m_Type = type;
        }
    }

    public delegate object WpfCreateViewInstanceDel(WpfViewDef viewDef);
    public delegate void WpfViewDel(WpfViewDef viewDef);

    /// <summary>
    /// Shows one view at a time from the registered definitions; the host creates, shows and hides them.
    /// </summary>
    public class WpfNavigator
    {
        public WpfCreateViewInstanceDel CreateViewInstance;
        public WpfViewDel ShowView;
        public WpfViewDel HideView;

        private Dictionary<string, WpfViewDef> m_Defs = new Dictionary<string, WpfViewDef>();
        private WpfViewDef m_ActDef;

        /// <summary>
        /// Replaces all definitions; when keys repeat, the last one wins. The view being shown is
        /// not hidden.
        /// </summary>
        public void Init(WpfViewDef[] defs)
        {
            m_Defs.Clear();
            foreach (WpfViewDef def in defs)
                m_Defs[def.m_UniqueKey] = def;
        }

        /// <summary>
        /// An unknown key returns null and leaves the current view shown. Otherwise the current
        /// view is hidden first, even when it is the one requested.
        /// </summary>
        public WpfViewDef Show(string uniqueKey)
        {
            WpfViewDef def;
            if (!m_Defs.TryGetValue(uniqueKey, out def))
                return null;
            Hide();
            // The instance is created once and kept in the definition. Without CreateViewInstance
            // it stays null, and ShowView still runs.
            if (def.m_Instance == null && CreateViewInstance != null)
                def.m_Instance = CreateViewInstance(def);
            m_ActDef = def;
            if (ShowView != null)
                ShowView(def);
            return def;
        }

        public void Hide()
        {
            if (m_ActDef == null)
                return;
            WpfViewDef def = m_ActDef;
            // Cleared before HideView, so a Hide called from inside the handler returns at once.
            m_ActDef = null;
            if (HideView != null)
                HideView(def);
        }
    }
}

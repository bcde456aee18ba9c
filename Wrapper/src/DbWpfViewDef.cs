using System;
using CommonUtils.WpfNavigator;

namespace Wrapper
{
    /// <summary>
    /// Page definition of a DbWpfView with the parameter the page is initialized with.
    /// </summary>
    public class DbWpfViewDef : WpfViewDef
    {
        /// <summary>
        /// Holds the parameter the page is initialized with; null unless assigned.
        /// </summary>
        public object m_Parameter;

        public DbWpfViewDef(string uniqueKey, Type type)
            : base(uniqueKey, type)
        {
        }
    }
}

using System;
using System.Windows.Forms;
using Wrapper;
using Wrapper.TracePrint;

namespace CommonAppAPI.WinForms
{
    /// <summary>
    /// Control definition that adds the application mode in which the control is visible.
    /// </summary>
    public class AppControlDef : DbBasicViewDef
    {
        public int m_Mode;
        public AppControlDef(int level, string text, Type type):
            base(level, text, type, null, null)
        {
            // Overloads without a mode argument default m_Mode to 31.
            m_Mode = 31;
        }
        /// <param name="param">Control parameter.</param>
        public AppControlDef(int level, string text, Type type, object param) :
            base(level, text, type, param, null)
        {
            m_Mode = 31;
        }

        /// <param name="param">Control parameter.</param>
        /// <param name="mode">Application mode when the control is visible.</param>
        public AppControlDef(int level, string text, Type type, 
                             object param, int mode) :
            base(level, text, type, param, null)
        {
            m_Mode = mode;
        }

        /// <param name="param">Control parameter.</param>
        /// <param name="mode">Application mode when the control is visible.</param>
        public AppControlDef(int level, string text, Type type,
                             object param, int mode, bool multiSeparable) :
            base(level, text, type, param, null, multiSeparable)
        {
            // Only this overload forwards multiSeparable to the base constructor.
            m_Mode = mode;
        }

    }
}

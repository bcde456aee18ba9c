using System.Collections.Generic;
using System.Windows.Forms;

namespace Wrapper
{
    /// <summary>
    /// Base of the analyzers' settings and display controls; the manager creates the
    /// subclasses by their (TraceAnalyzerManager) constructor and puts each on a tab page.
    /// </summary>
    public class TraceAnalyzerControl : UserControl, ITraceAnalyzerSettings
    {
        /// <summary>Tab page holding the control (its text is the control's Tag, translated).</summary>
        public Control m_Parent;
        internal TraceAnalyzer m_TraceAnalyzer;
        public bool m_LoadingSettings;
        internal List<TraceAnalyzer.DbTableDef> m_DbTables;
        protected TraceAnalyzerManager m_Tm;

        /// <summary>
        /// Leaves m_Tm null. Members that rely on the manager need the other constructor.
        /// </summary>
        public TraceAnalyzerControl()
        {
        }

        public TraceAnalyzerControl(TraceAnalyzerManager Tm)
        {
            m_Tm = Tm;
        }

        /// <summary>
        /// Hooks do nothing by default, so a subclass overrides only the ones it uses.
        /// </summary>
        public virtual void Init()
        {
        }

        public virtual void SetAnalyzer()
        {
        }

        public virtual void Display()
        {
        }

        public virtual void SetTraceAnalyzerMode()
        {
        }

        public virtual void LoadSettings()
        {
        }

        public virtual void OnDbDataReaded(DbAccessor Accessor)
        {
        }
    }
}

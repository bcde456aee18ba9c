/*
 * Routing analyzer display: a details-view list that fills the control, with full-row selection
 * and nine fixed 100-pixel columns from Time to Cpn; the manager is passed to the
 * TraceAnalyzerControl base.
 */
using System.Windows.Forms;

namespace Wrapper
{
    /// <summary>
    /// Display of the routing analyzer: one list row per call setup (StpListViewItem).
    /// </summary>
    public class RoutingDisplay : TraceAnalyzerControl
    {
        public ListView m_List;

        public RoutingDisplay(TraceAnalyzerManager Tm) : base(Tm)
        {
            Tag = "WRAPPER_TRACE_ANALYZER_ROUTING";
            m_List = new ListView();
            m_List.View = View.Details;
            m_List.FullRowSelect = true;
            m_List.Dock = DockStyle.Fill;
            foreach (string Col in new string[] { "Time", "CR", "Virt", "Port", "Port type", "User", "Station", "Clip", "Cpn" })
            {
                m_List.Columns.Add(Col, 100);
            }
            Controls.Add(m_List);
        }
    }
}

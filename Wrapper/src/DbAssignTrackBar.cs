/*
 * Binds a TrackBar to a decimal column. Moving the bar writes its integer position to Value, and
 * FillControl moves the bar to Value, clamped to the bar's range.
 */
using System;
using System.Windows.Forms;

namespace Wrapper {
    public class DbAssignTrackBar : DbAssignSingle {
        private TrackBar m_TrackBar;

        public DbAssignTrackBar(DbBasicView view, TrackBar track_bar, Control caption, int par, string column)
            : base(view, caption, par, column, typeof(decimal)) {
            m_TrackBar = track_bar;
            AddControl(m_TrackBar);
            m_TrackBar.ValueChanged += new EventHandler(m_TrackBar_ValueChanged);
        }

        void m_TrackBar_ValueChanged(object sender, EventArgs e) {
            Value = (decimal)m_TrackBar.Value;
        }

        protected override void ClearControl() {
            // Clearing parks the bar at Minimum. This fires ValueChanged, so Value becomes Minimum
            // as well.
            m_TrackBar.Value = m_TrackBar.Minimum;
        }

        protected override void FillControl() {
            // Null or DBNull shows as Minimum. For example, with range 0 to 10, a Value of 15
            // shows as 10, and 3.7 shows as 3 because the int cast truncates.
            decimal d = (Value == null || Convert.IsDBNull(Value)) ? m_TrackBar.Minimum : (decimal)Value;
            if(d < m_TrackBar.Minimum) {
                d = m_TrackBar.Minimum;
            }
            if(d > m_TrackBar.Maximum) {
                d = m_TrackBar.Maximum;
            }
            m_TrackBar.Value = (int)d;
            m_TrackBar.Update();
        }
    }
}

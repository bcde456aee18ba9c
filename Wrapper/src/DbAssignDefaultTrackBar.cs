/*
 * Binds a TrackBar to a decimal column through the DbAssignDefault base: moving the slider writes
 * its integer position into Value, and FillMain pushes Value back into the slider, clamped to the
 * slider's range.
 */
using System;
using System.Windows.Forms;

namespace Wrapper {
	public class DbAssignDefaultTrackBar: DbAssignDefault {
		TrackBar m_TrackBar;

		public DbAssignDefaultTrackBar(DbBasicView view, CheckBox check_box, TrackBar track_bar, Control caption,
			int par, string column,
			bool default_checked, decimal default_value, decimal nondefault_value)
			: base(view, check_box, caption, par, column, default_checked, default_value, nondefault_value, typeof(decimal)) {
			m_TrackBar = track_bar;
			AddControl(m_TrackBar);
			m_TrackBar.ValueChanged += new EventHandler(m_TrackBar_ValueChanged);
		}

		void m_TrackBar_ValueChanged(object sender, EventArgs e) {
			this.Value = (decimal)m_TrackBar.Value;
		}

		protected override void EnableMain(bool value) {
			m_TrackBar.Enabled = value;
			if (!value) {
				// Setting Value here raises ValueChanged when the position moves, which writes
				// Minimum back into Value.
				m_TrackBar.Value = m_TrackBar.Minimum;
			}
			m_TrackBar.Update();
		}

		protected override void FillMain() {
			// Null or DBNull shows as Minimum. Out-of-range values are clamped, e.g. 150 with a
			// range of 0..100 becomes 100, because TrackBar.Value throws outside Minimum..Maximum.
			// The (int) cast drops any fraction, so 2.7 shows as 2.
			decimal val = (Value == null || Convert.IsDBNull(Value)) ? m_TrackBar.Minimum : (decimal)Value;
			if (val < m_TrackBar.Minimum) {
				val = m_TrackBar.Minimum;
			}
			if (val > m_TrackBar.Maximum) {
				val = m_TrackBar.Maximum;
			}
			m_TrackBar.Value = (int)val;
			m_TrackBar.Update();
		}
	}
}

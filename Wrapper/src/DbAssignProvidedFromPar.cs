/*
 * Publishes one column of the first row of a needed parameter's DataView as a named provided
 * parameter on the view, and publishes it again whenever that DataView's list changes. Fill drops
 * the previous ListChanged subscription before fetching the DataView again, so repeated fills keep
 * a single handler. An empty DataView or a missing column marks the item inaccessible.
 */
using System;
using System.ComponentModel;
using System.Data;

namespace Wrapper {
	public class DbAssignProvidedFromPar: DbAssignItem {
		string m_Column, m_Name;
		int m_Par;
		DataView m_DataView;

		public DbAssignProvidedFromPar(IDbCommonView view, string name, int par, string column): base(view) {
			m_View = view;
			m_Column = column;
			m_Par = par;
			m_Name = name;
		}

		public override void SetEnabled(bool enabled) {
		}

		public override void DisposeEvents() {
			if (m_DataView != null) {
				m_DataView.ListChanged -= new ListChangedEventHandler(ListChanged);
			}
		}

		public override void Fill() {
			if (m_DataView != null) {
				m_DataView.ListChanged -= new ListChangedEventHandler(ListChanged);
				m_DataView = null;
			}
			m_DataView = GetNeededPar(m_Par);
			if (m_DataView == null || m_DataView.Count <= 0) {
				Accessible = false;
				return;
			}
			int index = GetIndex(m_DataView, m_Column);
			if (index == -1) {
				Accessible = false;
				return;
			}
			Accessible = true;
			m_DataView.ListChanged += new ListChangedEventHandler(ListChanged);
			m_View.SetProvidedPar(m_Name, m_DataView[0].Row[index]);
		}

		void ListChanged(object sender, ListChangedEventArgs e) {
			if (this.m_View == null) return;
			int index = GetIndex(m_DataView, m_Column);
			if (index == -1) return;
			if (m_DataView.Count <= 0) return;
			// When the first row has been deleted or detached, the parameter is cleared to null
			// instead of being read from the row.
			if (m_DataView[0].Row.RowState == DataRowState.Deleted || m_DataView[0].Row.RowState == DataRowState.Detached) {
				m_View.SetProvidedPar(m_Name, null);
				return;
			}
			m_View.SetProvidedPar(m_Name, m_DataView[0].Row[index]);
		}
	}
}

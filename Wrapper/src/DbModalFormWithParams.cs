/*
 * Gives a modal form a hidden 1x1 DbBasicView that stores the form's named provided parameters and
 * can act as parent for its other views. Derived forms copy parameters from a parent view with
 * SetProvidedParamsFromParent, attach unparented views with SetParentForUnassigned, and fill in
 * values by overriding SetParams, which runs when the form is shown.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using CommonUtils;

namespace Wrapper
{
	public class DbModalFormWithParams : DbModalForm
	{
		public DbBasicView m_BasicViewParent;
		private IContainer components;
		private DbBasicView m_BasicView;

		public DbModalFormWithParams()
		{
			InitializeComponent();
			SetBasicViewParent(null);
		}
		public DbModalFormWithParams(DbBasicView parent)
		{
			InitializeComponent();
			SetBasicViewParent(parent);
		}
		public DbModalFormWithParams(DbBasicView parent, object par):base(par)
		{
			InitializeComponent();
			SetBasicViewParent(parent);
		}
		private void SetBasicViewParent(DbBasicView parent)
		{
			m_BasicViewParent = parent;
		}
		/// <summary>
		/// Each name is read through the given view's GetProvidedParFromParent and stored under the
		/// same name on the hidden view; a null view copies nothing.
		/// </summary>
		private void SetProvidedParamsFromView(DbBasicView view, params string[] pars)
		{
			if (view == null)
			return;
			object info;
			foreach (string par in pars)
			{
				info = view.GetProvidedParFromParent(par);
				m_BasicView.SetProvidedPar(par, info);
			}
		}
		protected void SetProvidedParamsFromParent(params string[] pars)
		{
			if (m_BasicViewParent == null)
			return;
			SetProvidedParamsFromView(m_BasicViewParent, pars);
		}
		public void SetProvidedPar(string Name, object Par)
		{
			m_BasicView.SetProvidedPar(Name, Par);
		}
		public object GetProvidedPar(string Name)
		{
			return m_BasicView.GetProvidedPar(Name);
		}
		protected virtual void SetParams()
		{
		}
		private void SetParentForAllControls(Control Parent)
		{
			DbBasicView dbv;
			
			// Recursion runs before the check, so views nested at any depth are reached; the
			// hidden view and views that already have a parent are skipped.
			foreach (Control c in Parent.Controls)
			{
				SetParentForAllControls(c);
				dbv = c as DbBasicView;
				if (dbv != null && dbv != this.m_BasicView && dbv.GetParentView() == null)
				{
					m_BasicView.AddChildView(dbv);
				}
			}
		}
		private void InitAllBasicViews(Control Parent)
		{
			DbBasicView dbv;

			foreach (Control c in Parent.Controls)
			{
				dbv = c as DbBasicView;
				// The search does not go inside a found view, so views nested in it are not
				// initialized by this loop; the hidden view is initialized here too.
				if (dbv != null)
				{
					DbBasicView.InitView((DbBasicView)c, m_Par);
				}
				else
				{
					InitAllBasicViews(c);
				}
			}
		}
		protected override void InitBasicViews()
		{
			InitAllBasicViews(this);
		}

		protected void SetParentForUnassigned()
		{
			SetParentForAllControls(this);
		}

		/// <summary>
		/// Handler attached in InitializeComponent to Shown.
		/// </summary>
		private void DbModalFormBasicView_Shown(object sender, EventArgs e)
		{
			SetParams();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.m_BasicView = new DbBasicView();
			this.SuspendLayout();
			// 
			// m_BasicView
			// 
			this.m_BasicView.AutoScroll = true;
			this.m_BasicView.Location = new System.Drawing.Point(0, 0);
			this.m_BasicView.Name = "m_BasicView";
			this.m_BasicView.Size = new System.Drawing.Size(1, 1);
			this.m_BasicView.TabIndex = 0;
			this.m_BasicView.Visible = false;
			// 
			// DbModalFormBasicView
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.ClientSize = new System.Drawing.Size(292, 273);
			this.Controls.Add(this.m_BasicView);
			this.Name = "DbModalFormBasicView";
			this.Shown += new System.EventHandler(this.DbModalFormBasicView_Shown);
			this.ResumeLayout(false);

		}

	}
}

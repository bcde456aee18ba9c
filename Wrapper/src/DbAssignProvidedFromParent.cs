/*
 * Copies a chosen set of provided parameters from the parent view into this view. AddParam records
 * each name once, and Fill reads every recorded name from the parent and writes it to this view
 * inside a ProvidedUpdateBegin/End bracket. AddingStart and AddingEnd group several AddParam calls
 * into one Fill at the end.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

namespace Wrapper
{
	public class DbAssignProvidedFromParent : DbAssignItem 
	{
		List<string> m_Parametrs;
		bool m_Adding;
		
		public DbAssignProvidedFromParent(IDbCommonView view)
			: base(view)
		{
			m_Parametrs = new List<string>();
		}

		public override void SetEnabled(bool enabled)
		{	
		}
		public void AddingStart()
		{
			m_Adding = true;
		}
		public void AddingEnd()
		{
			m_Adding = false;
			Fill();
		}
		public void AddParam(string name)
		{
			if (!m_Parametrs.Contains(name))
			{    
				m_Parametrs.Add(name);
				if (!m_Adding)
				{
					Fill();
				}
			}
		}
		public override void Fill()
		{			
			IDbCommonView parentView = m_View.GetParentView();
			// Without a parent view nothing is copied and the update bracket is never opened.
			if (parentView == null)
			{
				return;
			}
			m_View.ProvidedUpdateBegin();
			foreach (string name in m_Parametrs)
			{
				m_View.SetProvidedPar(name, parentView.GetProvidedPar(name));
			}
			m_View.ProvidedUpdateEnd();
		}
	}
}

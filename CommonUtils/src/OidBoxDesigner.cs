using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.ComponentModel.Design;

namespace CommonUtils
{
	//
	// Designer class for OidBox control look at .Net documentation for details
	//
	class OidBoxDesigner : ControlDesigner
	{
		/// <summary>
		/// AllSizeable lets the designer resize height as well as width.
		/// </summary>
		public override SelectionRules SelectionRules
		{
			get
			{
				return SelectionRules.AllSizeable;
			}
		}
	}
}

/*
 * Holds the Windows message id for a left-button double-click.
 */
using System.Windows.Forms;

namespace CommonUtils
{
	public class WndProcCodes
	{
		public const int WM_LBUTTONDBLCLK = 0x0203;
	}
}

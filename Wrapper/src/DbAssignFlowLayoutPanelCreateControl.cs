/*
 * Delegate that builds a Windows Forms control for one DataRowView.
 */
using System.Data;
using CommonUtils;

namespace Wrapper
{
    public delegate System.Windows.Forms.Control DbAssignFlowLayoutPanelCreateControl(DbAssignFlowLayoutPanel sender, DataRowView drv);
}

/*
 * A WPF user control that exposes the tree view named treeView1, which it does not declare itself,
 * through a read-only property for host code.
 */
using System.Windows;
using System.Windows.Controls;

namespace CommonUtils.Components
{
    /// <summary>
    /// Interaction logic for MultiSelectTreeViewWPF.xaml
    /// </summary>
    public partial class MultiSelectTreeViewWPF : UserControl
    {
        public MultiSelectTreeViewWPF()
        {
            InitializeComponent();
        }

        public TreeView TreeView
        {
            get { return this.treeView1; }
        }
    }
}

/*
 * Base for tree view configuration items, keeping a previously selected node id that starts at
 * ulong.MaxValue.
 */
using System.Windows.Controls;

using TStorage;

namespace Wrapper
{
    public abstract class DbAssignTreeViewCfg : DbCustomItem
    {
        // Previously selected node
        public ulong selectedNode;

        public DbAssignTreeViewCfg()
        {
            selectedNode = ulong.MaxValue;
        }        
    }
}

namespace Wrapper
{
    /// <summary>
    /// List row that carries the Stp id it was built from.
    /// </summary>
    class StpListViewItem : System.Windows.Forms.ListViewItem
    {
        // we use Stp so we can find back the first link if we need to 
        // setup the trace link

        public int m_Stp; 

        public StpListViewItem() {}        
    }
}

using System.Windows.Forms;

namespace Wrapper
{
    /// <summary>
    /// Lists the statistics events of the device layer.
    /// </summary>
    public class StatViewer : ListBox
    {
        public void LoadSettings()
        {
            Items.Clear();
        }

        public void StatEvent()
        {
            // Appends one line per call; only LoadSettings empties the list.
            Items.Add(StatExternal.m_Event.ToString());
        }
    }
}

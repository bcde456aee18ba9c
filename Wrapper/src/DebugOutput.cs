using System.Windows.Forms;

namespace Wrapper
{
    /// <summary>
    /// Lines of the Wrapper's debug output ("Type: text"); a line can be rewritten by its position.
    /// </summary>
    public class DebugOutput : ListBox
    {
        public int ProcessOutput(WrapperOutputType type, string text)
        {
            // Items.Add returns the new line's index; callers keep it to rewrite that line later.
            int pos = Items.Add(type + ": " + text);
            TopIndex = pos;
            return pos;
        }

        public int ProcessOutput(int pos, WrapperOutputType type, string text)
        {
            // An unknown position such as -1 appends a new line and returns its index instead.
            if (pos < 0 || pos >= Items.Count) return ProcessOutput(type, text);
            Items[pos] = type + ": " + text;
            return pos;
        }
    }
}

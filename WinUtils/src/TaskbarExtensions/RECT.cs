using System.Runtime.InteropServices;

namespace WinUtils.TaskbarExtensions
{
    // The RECT structure defines a rectangle by the coordinates of 
    // its upper-left and lower-right corners.
    [StructLayout(LayoutKind.Sequential)]
    public struct RECT
    {
        /// <summary>
        /// Field order must match the native RECT layout that Sequential keeps.
        /// </summary>
        private int left;
        private int top;
        private int right;
        private int bottom;
    }
}

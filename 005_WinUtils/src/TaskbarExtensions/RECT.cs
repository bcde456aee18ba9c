/*
 * Four 32-bit edges, kept in declared order by sequential layout so the struct can be passed to
 * native Windows calls.
 */
using System.Runtime.InteropServices;

namespace WinUtils.TaskbarExtensions
{
    [StructLayout(LayoutKind.Sequential)]
    public struct RECT
    {
        private int left;
        private int top;
        private int right;
        private int bottom;
    }
}

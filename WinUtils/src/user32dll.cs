/*
 * Win32 user32 calls that minimize or restore a window, bring it to the foreground and redraw it,
 * each given a window handle; the enum holds the two show commands used.
 */
using System;
using System.Runtime.InteropServices;

namespace WinUtils
{
    public enum ShowWindowCommands
    {
        Minimize = 6,
        Restore = 9
    }

    public static class user32dll
    {
        [DllImport("user32.dll")]
        public static extern bool ShowWindow(IntPtr hWnd, ShowWindowCommands nCmdShow);

        [DllImport("user32.dll")]
        public static extern bool SetForegroundWindow(IntPtr hWnd);

        [DllImport("user32.dll")]
        public static extern bool RedrawWindow(IntPtr hWnd, IntPtr lprcUpdate, IntPtr hrgnUpdate, uint flags);
    }
}

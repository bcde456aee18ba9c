/*
 * Win32 window style bits for building a window's style value by OR, e.g. WS_SYSMENU |
 * WS_MINIMIZEBOX gives 0x000A0000.
 */
namespace WinUtils
{
    public class WindowStyles
    {
        public const int WS_CLIPCHILDREN = 0x02000000;
        public const int WS_MINIMIZEBOX = 0x00020000;
        public const int WS_MAXIMIZEBOX = 0x00010000;
        public const int WS_SYSMENU = 0x00080000;
    }
}

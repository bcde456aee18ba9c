/*
 * Holds the Win32 class style that lets windows receive double-click messages.
 */
namespace WinUtils
{
    public class WindowClassStyles
    {
        public const int CS_DBLCLKS = 0x8;
    }
}

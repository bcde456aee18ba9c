/*
 * Declares the categories of state information and the console modes, plus the callback signature
 * used to announce a mode change.
 */
using System.Windows;

namespace ZenvoFenConsoleWpfAPI
{
    public enum StateInformationType
    {
        General,
        GeneralSpecific,
        Error
    }
}
namespace ZenvoFenConsoleWpfAPI.Main
{
    public enum ConsoleMode
    {
        Roles,
        FREE_RIDE,
        USER,
        VIRTUAL_INPUT
    }
    public delegate void ConsoleModeChanged(ConsoleMode mode);
}

/*
 * Bits marking which thumbnail-button parts are set; they combine with OR, e.g. THB_BITMAP |
 * THB_TOOLTIP = 0x1 | 0x4 = 0x5.
 */
using System;

namespace WinUtils.TaskbarExtensions
{
    [Flags]
    public enum THUMBBUTTONMASK
        : int
    {
        THB_BITMAP = 0x00000001,
        THB_ICON = 0x00000002,
        THB_TOOLTIP = 0x00000004,
        THB_FLAGS = 0x00000008
    }
}

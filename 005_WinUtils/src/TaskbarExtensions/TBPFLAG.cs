/*
 * Taskbar progress states; each nonzero value is its own bit, and zero means no progress is shown.
 */
using System;

namespace WinUtils.TaskbarExtensions
{
    [Flags]
    public enum TBPFLAG
        : int
    {
        TBPF_NOPROGRESS = 0,
        TBPF_INDETERMINATE = 1,
        TBPF_NORMAL = 2,
        TBPF_ERROR = 4,
        TBPF_PAUSED = 8
    }
}

/*
 * Declares the SpEvent kinds and two Unicode, sequentially laid out interop structs. SpEventData
 * carries port, LED, pattern, a display count with a display pointer, and a label. SpDisplay holds
 * one line number, its text and a pNext pointer.
 */
using System;
using System.Runtime.InteropServices;

namespace Wrapper
{
    public enum SpEvent
    {
        None,
        Display,
        Led,
        RingStart,
        RingStop,
        RingOneShot,
        KeyLabel,
        KeyLabelClearAll,
        Audio,
        Peer,
        Chann,
        Logout
    }

    [StructLayout(LayoutKind.Sequential, Pack = 4, CharSet = CharSet.Unicode)]
    public struct SpDisplay
    {
        public IntPtr pNext;
        public Int32 Line;
        /// <summary>
        /// ByValTStr with SizeConst 100 and CharSet.Unicode embeds 100 UTF-16 chars, or 200 bytes,
        /// inline. A null terminator takes one slot, so at most 99 characters survive marshaling.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 100)]
        public string Text;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 4, CharSet = CharSet.Unicode)]
    internal struct SpEventData
    {
        public Int32 Event;
        public Int32 Port;
        public Int32 LedId;
        public Int32 Pattern;
        public Int32 DispCount;
        public IntPtr pDisplay;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 100)]
        public string Label;
    }
}

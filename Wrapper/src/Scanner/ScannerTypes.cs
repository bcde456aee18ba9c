/*
 * Native-layout scanner event records; each shown record starts with the shared event-kind header
 * so marshaled data can be typed.
 */
using System;
using System.Runtime.InteropServices;
using Wrapper.Scanner;
using TracePrintGenerated;

namespace Wrapper.Scanner
{
    /// <summary>
    /// All events are derived with that Event element
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct ScannerEvent
    {
        public WRAPER_E_SCANNER_EVENT Event;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct ScannerEventServerInfo
    {
        /// <summary>
        /// Must stay first: at offset zero it lets this record be read as a plain ScannerEvent.
        /// </summary>
        public ScannerEvent Head;
        /// <summary>
        /// ByValTStr counts the terminator, so 16 holds at most 15 characters.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
        public string IpAddr;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string Version;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string Description;
    }

}

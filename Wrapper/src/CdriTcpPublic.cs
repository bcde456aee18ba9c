/*
 * Declares file transfer open and close events, each led by CdriEventDataHead, and transfer states
 * ranging from Closed through Complete.
 */
using System;
using System.Net.Sockets;
using System.Windows;
using TracePrintGenerated;

namespace Wrapper
{
    public struct CdriFileEventOpen
    {
        public CdriEventDataHead Head;
        public UInt64 Size;
        public Int32 Id;
    }

    [Flags]
    public enum CdriFileFlag
    {
        /// <summary>
        /// OneShot is a single bit, so any further flags can be OR-combined with it.
        /// </summary>
        OneShot = 0x01
    }

    public enum CdriFileState
    {
        Closed,
        SourceError,
        DestinationError,
        Connecting,
        Downloading,
        Uploading,
        Complete
    }

    public struct CdriFileEventClose
    {
        public CdriEventDataHead Head;
        public Int32 Result;
    }
}

/*
 * Declares storage open and close states and the events for closing and for completed operations,
 * each led by the shared CdriEventDataHead. A completed operation reports its result, a name
 * buffer with its length, a size, the item type and attributes, and three time stamps.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows;
using TracePrintGenerated;

namespace Wrapper
{
    public enum CdriStorageState
    {
        Close = 0,
        Open = 1,
        Error = 2,
        Result = 3,
        Notify = 4
    }

    public struct CdriStorageEventClose
    {
        public CdriEventDataHead Head;
        public Int32 Result;
    }

    /// <summary>
    /// Pack = 4 caps field alignment at 4 bytes, so the UInt64 Size and the time stamps after it
    /// sit on 4-byte rather than 8-byte boundaries.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    public struct CdriStorageEventOpComplete
    {
        public CdriEventDataHead Head;
        public FS_E_STORAGE_OP Operation;
        public Int32 Result;
        public IntPtr Name;
        public Int32 NameSize;
        public UInt64 Size;
        public FS_E_STORAGE_ITEM_TYPE Type;
        public FS_B_STORAGE_ITEM_ATTRIBUTES Attributes;
        public CdriStorageTime CreateTime;
        public CdriStorageTime WriteTime;
        public CdriStorageTime AccessTime;
    }
}

/*
 * Declares the states, results and event data types for the Cdri component. CdriEventDataHead,
 * which holds an event kind and a key, is the first field of both the receive and the transmit
 * event structs, so every variant starts with the same head. A receive event describes its data as
 * an IntPtr plus an Int32 size, next to a CdriPointer of method, size and 64-bit pointer. A
 * transmit event adds a 64-bit Ack value.
 */
using System;
using System.Windows;
using TracePrintGenerated;

namespace Wrapper
{
    public enum CdriState
    {
        Unready,
        WaitReady,
        Error,
        WaitUnready,
        WaitUnreadyRestart,
        Ready,
        Active
    }

    public enum CdriResult
    {
        Ok,
        Cancel,
        AllocError,
        RunError,
        RxDataWhileUnreadyError,
        RxEmptyWhileUnreadyError,
        TxEmptyWhileUnreadyError,
        TxDataAcknowledgeWhileUnreadyError,
        TxDataAcknowledgeMismatchError
    }

    public struct CdriStorageTime
    {
        public UInt16 Year;
        public UInt16 Month;
        public UInt16 Day;
        public UInt16 DayOfWeek;
        public UInt16 Hour;
        public UInt16 Minute;
        public UInt16 Second;
        /// <summary>
        /// Microsecond is UInt32 because values up to 999999 do not fit the UInt16 range of 0 to
        /// 65535 that the other fields use.
        /// </summary>
        public UInt32 Microsecond;
    }

    public struct CdriEventDataHead
    {
        public WRAP_CDRI_E_EVENT Event;
        public int Key;
    }

    public struct CdriPointer
    {
        public CDRI_E_POINTER_METHOD Method;
        public Int32 Size;
        public UInt64 Pointer;
    }

    public struct CdriEventDataRx
    {
        public CdriEventDataHead Head;
        public IntPtr Data;
        public Int32 Size;
        public CdriPointer Pointer;
    }

    public struct CdriEventDataTx
    {
        public CdriEventDataHead Head;
        public UInt64 Ack;
    }

    public enum AudioState
    {
        Stop = 0,
        Play = 1
    }

    internal enum AudioEvent
    {
        /// <summary>
        /// AudioEvent numbering starts at 1, so zero is not a named event; AudioEventData stores
        /// the event as a raw Int32 rather than as this enum.
        /// </summary>
        SoundFinished = 1,
        SoundFill = 2
    }

    internal struct AudioEventData
    {
        public Int32 m_Handle;
        public Int32 Event;
        public Int32 Size;
    }
}

/*
 * Declares statistics event kinds and a sequentially laid out result struct. The result carries an
 * event, a Ref, pointer and count pairs for addresses and memory stamps, and a single core-info
 * pointer. The enum field marshals as its underlying int.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using CommonUtils;
using TracePrintGenerated;

namespace Wrapper
{
    public enum EStatExternalEvent
    {
        None,
        Cores,
        CoreInfo,
        MemStamps
    }

    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    public struct StatExternalResult
    {
        public EStatExternalEvent Event;
        public Int32 Ref;

        public IntPtr pAddress;
        public Int32 AddressCount;

        public IntPtr pCoreInfo;

        public IntPtr pMemStamps;
        public Int32 MemStampsCount;
    }
}

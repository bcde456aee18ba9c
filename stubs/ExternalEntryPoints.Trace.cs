// Stand-in for the trace part of the native library (WTraceInit / WTraceGetResult, not in the repository):
// the stand-in device's trace records, in the binary layout TraceMain reads (u16 length, u16 core,
// u32 ms tick, i16 trace id, u16 0, body), kept by the device and handed to TraceExternal through the event
// queue (event bit 0x02) once the connection is up.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;
using TracePrintGenerated;

namespace Wrapper
{
    public static partial class ExternalEntryPoints
    {
        private static readonly List<byte> m_TraceQueue = new List<byte>();
        private static IntPtr m_TraceResult;
        private static IntPtr m_TraceData;
        private static int m_TraceStart;

        public static void WTraceInit()
        {
            m_TraceQueue.Clear();
            m_TraceStart = Environment.TickCount;
            if (m_TraceResult == IntPtr.Zero)
                m_TraceResult = Marshal.AllocHGlobal(IntPtr.Size + 4);
            Marshal.WriteIntPtr(m_TraceResult, 0, IntPtr.Zero);
        }

        /// <summary>
        /// {IntPtr pTrace; int size}: the records queued since the last call, pTrace zero if none.
        /// </summary>
        public static IntPtr WTraceGetResult()
        {
            if (m_TraceData != IntPtr.Zero)
                Marshal.FreeHGlobal(m_TraceData);
            m_TraceData = IntPtr.Zero;
            if (m_TraceQueue.Count > 0)
            {
                m_TraceData = Marshal.AllocHGlobal(m_TraceQueue.Count);
                Marshal.Copy(m_TraceQueue.ToArray(), 0, m_TraceData, m_TraceQueue.Count);
            }
            Marshal.WriteIntPtr(m_TraceResult, 0, m_TraceData);
            Marshal.WriteInt32(m_TraceResult, IntPtr.Size, m_TraceQueue.Count);
            m_TraceQueue.Clear();
            return m_TraceResult;
        }

        /// <summary>
        /// The device traces a text line (trace id STRING) on its open connection; it is sent once the connection is up.
        /// </summary>
        internal static void WTraceText(string text)
        {
            byte[] body = Encoding.Default.GetBytes(text + "\0");
            byte[] head = new byte[12];
            BitConverter.GetBytes((ushort)body.Length).CopyTo(head, 0);
            BitConverter.GetBytes((uint)(Environment.TickCount - m_TraceStart)).CopyTo(head, 4);
            BitConverter.GetBytes((short)KerDefinesTraceIds.STRING).CopyTo(head, 8);
            m_TraceQueue.AddRange(head);
            m_TraceQueue.AddRange(body);
        }
    }
}

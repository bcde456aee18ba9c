/*
 * Copies a trace buffer from native code into a reusable managed byte array. GetResult acts only
 * when the event flags include the value 2. It then reads a result block at the offsets in
 * TraceExternalResult, takes the byte count stored there and copies that many bytes into m_Bytes.
 */
using System;
using System.Runtime.InteropServices;
using CommonUtils;

namespace Wrapper.Trace
{
	public class TraceExternalResult
	{
		public static int pTrace = 0;
        public static int TraceSize = IntPtr.Size;
        /// <summary>
        /// Offsets follow the pointer size: on 64-bit they are 8, 12, 16 and 8016.
        /// </summary>
        public static int LinesCount = TraceSize + 4; 
        public static int pOffsetsMem = LinesCount + 4;
		public static int AddressCounts = pOffsetsMem + 1000 * IntPtr.Size;
	}
	
	public static class TraceExternal
	{
        public static void Init()
        {
            ExternalEntryPoints.WTraceInit();
        }

		public static void GetResult(int ev)
		{
			m_HasTrace = false;
			if ((ev & 2) != 0)
			{
				IntPtr mgdPtr = ExternalEntryPoints.WTraceGetResult();
                IntPtr pTrace = Marshal.ReadIntPtr(mgdPtr, TraceExternalResult.pTrace);
                if (pTrace != IntPtr.Zero)
				{
                    m_Count = Marshal.ReadInt32(mgdPtr, TraceExternalResult.TraceSize);
                    // The buffer only grows, so only its first m_Count bytes hold the current
                    // trace.
                    if (m_Bytes.Length < m_Count)
                    {
                        m_Bytes = new byte[m_Count];
                    }

                    Marshal.Copy(pTrace, m_Bytes, 0, m_Count);
					m_HasTrace = true;
				}
			}
		}

        public static bool m_HasTrace;
        public static byte[] m_Bytes = new byte[5000];
        public static int m_Count;
	}
}

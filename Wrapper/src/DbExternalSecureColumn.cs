/*
 * Describes one secure column value for interop. It holds a value buffer and a hash buffer, each
 * as a pointer plus an Int32 size, with sequential layout packed to 4 bytes.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using TracePrintGenerated;

namespace Wrapper
{
    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    public struct DbExternalSecureColumn
    {
        public uint R;
        /// <summary>
        /// With default marshaling a bool field becomes a 4-byte Win32 BOOL.
        /// </summary>
        public bool UseSharedKey;

        public IntPtr pValue;
        public Int32 ValueSize;

        public IntPtr pHash;
        public Int32 HashSize;
    }
}

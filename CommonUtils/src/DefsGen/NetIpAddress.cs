using System;
using System.Net;

namespace CommonUtils.DefsGen
{
    /// <summary>
    /// Text form of the IP address bodies the device traces.
    /// </summary>
    public static class NetIpAddress
    {
        /// <summary>Address held as a number, most significant byte first in the dotted form.</summary>
        public static string Version4BodyToString(uint Body)
        {
            // Each cast keeps only the low byte of its shift; for example 0xC0A80001 gives
            // 192.168.0.1.
            return new IPAddress(new byte[] { (byte)(Body >> 24), (byte)(Body >> 16), (byte)(Body >> 8), (byte)Body }).ToString();
        }

        /// <summary>Address held as 16 bytes in network order from Offset.</summary>
        public static string Version6BodyToString(byte[] Body, int Offset)
        {
            // Exactly 16 bytes make IPAddress build an IPv6 address; Array.Copy throws if fewer
            // than 16 bytes follow Offset.
            byte[] Addr = new byte[16];
            Array.Copy(Body, Offset, Addr, 0, 16);
            return new IPAddress(Addr).ToString();
        }
    }
}

namespace Wrapper.PbxTree
{
    /// <summary>
    /// Texts of the device tree.
    /// </summary>
    public static class Filler
    {
        /// <summary>
        /// The link of a connection: address and port for TCP/IP, device and number for a modem, else the device.
        /// </summary>
        public static string GetDeviceText(DeviceConnection con)
        {
            Device dev;
            WrapperMain.GetDevice(con.m_Device, out dev);
            // Example: a Tcp connection with address A and port 4000 gives "A:4000".
            if (dev.Type == EDeviceType.Tcp) return con.m_Address + ":" + con.m_Port;
            if (dev.Type == EDeviceType.Modem) return con.m_Device + ", " + con.m_Address;
            return con.m_Device;
        }
    }
}

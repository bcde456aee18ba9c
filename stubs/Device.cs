// Stand-in for the native device layer's link device (a TCP/IP stack, serial port, modem or USB port of
// this PC), as listed in WrapperExternal.m_Devices.
namespace Wrapper
{
    public class Device
    {
        public int Id;
        public string Name;
        public EDeviceType Type;

        public Device(int id, string name, EDeviceType type)
        {
            Id = id;
            Name = name;
            Type = type;
        }
    }
}

// Stand-in for the native network scanner (finds devices on the LAN while in Login mode). The stand-in
// device is not announced on the network: enabling the scanner finds nothing.
namespace Wrapper.Scanner
{
    public static class ScannerExternal
    {
        public static bool m_Enabled;

        public static void Init()
        {
        }

        public static void Enable(bool enable)
        {
            m_Enabled = enable;
        }
    }
}

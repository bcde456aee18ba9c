// Stand-in for the native statistics layer (processor cores of the device). The stand-in device has no
// cores to report, so reading them raises no event.
namespace Wrapper
{
    public class StatExternalCoreInfo
    {
    }

    public static class StatExternal
    {
        public static EStatExternalEvent m_Event;

        public static void Init()
        {
        }

        public static void ReadCores()
        {
        }

        public static void ReadCore(byte[] addr, int index)
        {
        }
    }
}

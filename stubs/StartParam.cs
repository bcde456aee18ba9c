// Stand-in for the native device layer's start parameters of a connection (managed side of ExternalStartParam).
namespace Wrapper
{
    public class StartParam
    {
        public Device Device;
        public string Address;
        public int Port;
        public bool WantTrace;
        public bool TraceFromEnd;
        public bool TryAgain;
    }
}

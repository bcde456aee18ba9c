/*
 * Virtual address kind; it only forwards its constructor arguments to TraceAddress.
 */
using Wrapper.Trace;

namespace Wrapper
{
    class VirtAddr : TraceAddress
    {
        public VirtAddr(TraceAnalyzerManager M, TraceRecordBase traceRec, uint start_time, object[] value) : base(M, traceRec, start_time, value)
        {
        }
    }
}

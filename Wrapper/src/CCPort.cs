/*
 * Port address kind; it only forwards its constructor arguments to TraceAddress.
 */
using Wrapper.Trace;

namespace Wrapper
{
    class CCPort : TraceAddress
    {

        #region ctor

        public CCPort(TraceAnalyzerManager M, TraceRecordBase traceRec, uint start_time, object[] value) : base(M, traceRec, start_time, value)
        {
        }
        #endregion
    }
}

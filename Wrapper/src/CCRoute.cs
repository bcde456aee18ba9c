/*
 * Route address kind; it only forwards its constructor arguments to TraceAddress.
 */
using Wrapper.Trace;

namespace Wrapper
{
    class CCRoute : TraceAddress
    {

        #region ctor

            public CCRoute(TraceAnalyzerManager M, TraceRecordBase traceRec, uint start_time, object[] value) : base(M, traceRec, start_time, value)
            {
            }

        #endregion
    }
}

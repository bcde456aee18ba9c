/*
 * User destination; it only forwards its constructor arguments to CCRDest.
 */
using Wrapper.Trace;

namespace Wrapper
{
    class CCRUser : CCRDest
    {

        #region ctor

        public CCRUser(TraceAnalyzerManager M, TraceRecordBase traceRec, uint start_time, object[] value) : base(M, traceRec, start_time, value)
        {
        }

        #endregion
    }
}

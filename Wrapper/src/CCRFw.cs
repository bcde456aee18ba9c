/*
 * FW destination that prints its Value[2] text unbracketed and reports its type as "FW".
 */
using Wrapper.Trace;

namespace Wrapper
{
    class CCRFw : CCRDest
    {

        #region ctor

        public CCRFw(TraceAnalyzerManager M, TraceRecordBase traceRec, uint start_time, object[] value) : base(M, traceRec, start_time, value)
        {
        }

        #endregion

        #region methods

        public override string Print()
        {
            // Value[2] is printed directly, with no brackets, time or table lookup. Through
            // PrintText this also changes the base entry point.
            return (string)Value[2];
        }

        public override string PrintType()
        {
            return "FW";
        }

        #endregion
    }
}

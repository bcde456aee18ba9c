/*
 * Defines a small family of trace address types. Con extends TraceAddress with a public Port
 * field, and five subclasses add only a constructor. Each of these constructors forwards the
 * manager, trace record, start time and value array unchanged to the base.
 */
using System;

using Wrapper.Trace;

namespace Wrapper
{
    internal class Con : TraceAddress
    {
        /// <summary>
        /// No constructor here sets Port, so it stays zero until assigned.
        /// </summary>
        public int Port;
        /// <summary>
        /// Adds no logic of its own; all four arguments go straight to TraceAddress.
        /// </summary>
        public Con(TraceAnalyzerManager M, TraceRecordBase traceRec, uint start_time, Object[] value) : base(M, traceRec, start_time, value)
        {
        }
    }

    /// <summary>
    /// Like each sibling below, this class differs from Con only by its runtime type and inherits
    /// Port.
    /// </summary>
    internal class CpCtiCon : Con
    {
        public CpCtiCon(TraceAnalyzerManager M, TraceRecordBase traceRec, uint start_time, Object[] value) : base(M, traceRec, start_time, value)
        {
        }
    }

    internal class CtiPort : Con
    {
        public CtiPort(TraceAnalyzerManager M, TraceRecordBase traceRec, uint start_time, Object[] value) : base(M, traceRec, start_time, value)
        {
        }
    }

    internal class CtiStat : Con
    {
        public CtiStat(TraceAnalyzerManager M, TraceRecordBase traceRec, uint start_time, Object[] value) : base(M, traceRec, start_time, value)
        {
        }
    }

    internal class CtiUser : Con
    {
        public CtiUser(TraceAnalyzerManager M, TraceRecordBase traceRec, uint start_time, Object[] value) : base(M, traceRec, start_time, value)
        {
        }
    }

    /// <summary>
    /// As with the others, its constructor only forwards to Con.
    /// </summary>
    internal class CcCon : Con
    {
        public CcCon(TraceAnalyzerManager M, TraceRecordBase traceRec, uint start_time, Object[] value) : base(M, traceRec, start_time, value)
        {
        }
    }

}

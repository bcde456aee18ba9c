/*
 * Exposes an owner's record elements and parser, with settable union and offset-pointer flags.
 */
using System.Collections.Generic;
using Wrapper.Trace;

namespace Wrapper.TracePrint
{
    public interface ITraceRecordElementOwner
    {
        List<TraceRecordElementBase> Elements { get; }
        TraceRecordParser Parser { get; }
        bool ContainsUnion { get; set; }
        bool ContainsOffsetPointer { get; set; }
    }
}

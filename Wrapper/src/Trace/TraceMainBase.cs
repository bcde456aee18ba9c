/*
 * Contracts for trace views: a child is initialized with a TraceMain, then receives record
 * additions, clears, mode changes and info events, while records are exposed through an indexable,
 * enumerable container.
 */
using System.Collections.Generic;
using Wrapper.TracePrint;

namespace Wrapper.Trace
{
    public delegate void OnTraceRecord(TraceRecordBase rec);

    public enum ITraceMainInfoEventType
    {
        SelectedTraceRecordChanged
    }

    public interface ITraceChild
    {
        void AddRecords();
        void ClearRecords();
        void Init(TracePrint.TraceMain ITraceMain);
        void ModeChanged(DbMode Mode);

        void InfoEvent(ITraceMainInfoEventType infoEventType, object[] pars);
    }

    public interface ITraceRecordsContainer : IEnumerable<TraceRecordBase>
    {
        TraceRecordBase this[int i] { get; }
        int Count { get; }
    }
    
}

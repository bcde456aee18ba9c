/*
 * Tracks per-core state over a range of trace record indices. For one core id, a TraceCoreInfoLink
 * keeps a linked list of TraceCoreInfo entries, each valid up to its StopValidityIndex. New
 * entries are always added at the end, and lookups walk backward from the newest. The link also
 * exposes an element that carries the core id.
 */
namespace Wrapper.TracePrint {
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// An element holding the core id, sized by the width of the KER_T_TRACE_CORE_ID descriptor.
    /// </summary>
    public class TraceCoreCoreIdAddress : TraceRecordElementOrdinal {
        public TraceCoreCoreIdAddress(TraceCoreInfoLink CoreLink)
            : base(CoreLink, CoreLink.Reader.Descs[TracePrintGenerated.KerDefinesGeneratedTypes.KER_T_TRACE_CORE_ID], "CoreId", CoreLink.Reader.Descs[TracePrintGenerated.KerDefinesGeneratedTypes.KER_T_TRACE_CORE_ID].ExplicitWidth) {
            ValueLong = CoreLink.CoreId;
        }
    }

    public class TraceCoreInfoLink : ITraceRecordElementOwner {
        public TraceStreamReader Reader;
        public int CoreId;
        public LinkedList<TraceCoreInfo> List;

        TraceRecordElementOrdinal m_CoreIdAddress;

        List<TraceRecordElementBase> m_Elements;

        public TraceCoreInfoLink(TraceStreamReader Owner, int CoreId) {
            Reader = Owner;
            this.CoreId = CoreId;
            List = new LinkedList<TraceCoreInfo>();
            m_Elements = new List<TraceRecordElementBase>();

            m_CoreIdAddress = new TraceCoreCoreIdAddress(this);
        }

        public TraceRecordElementOrdinal CoreIdAddress {
            get {
                return m_CoreIdAddress;
            }
        }

        /// <summary>
        /// Returns null when the list is empty or the index is past the newest entry's stop.
        /// Otherwise it walks back until the previous entry ends before the index. For example,
        /// with stops 10, 20 and 30, index 15 returns the entry with stop 20; start indices are not
        /// checked.
        /// </summary>
        TraceCoreInfo CoreSearchValid(long TraceRecordIndex) {
            LinkedListNode<TraceCoreInfo> I = List.Last;
            
            if (I == null || I.Value.StopValidityIndex < TraceRecordIndex) {
                return null;
            }
            
            while (true) {
                if (I.Previous == null) {
                    return I.Value;
                } else if (I.Previous.Value.StopValidityIndex < TraceRecordIndex) {
                    return I.Value;
                } else {
                    I = I.Previous;
                }
            }
        }

        TraceCoreInfo CoreAddNew(long TraceRecordIndex) {
            
            TraceCoreInfo CI = new TraceCoreInfo(this, TraceRecordIndex);
            List.AddLast(CI);
            return (CI);
        }

        /// <summary>
        /// Adds a new entry when no existing one covers the index.
        /// </summary>
        public TraceCoreInfo CoreGet(long TraceRecordIndex) {
            TraceCoreInfo CI = CoreSearchValid(TraceRecordIndex);
			if (CI == null) {
            	CI = CoreAddNew(TraceRecordIndex);
			}
            return (CI);
        }

        internal TraceCoreInfo CoreSearch(long Index) {
            return CoreSearchValid(Index);
        }

        /// <summary>
        /// Ends the covering entry at the given index; if no entry covers it, nothing changes.
        /// </summary>
        internal void CoreDelete(long TraceRecordIndex) {
            TraceCoreInfo CI = CoreSearchValid(TraceRecordIndex);
            
            if (CI != null) {
                CI.StopValidityIndex = TraceRecordIndex;
            }
        }

        /// <summary>
        /// Closes the entry covering the previous index at that index, then starts a new one. For
        /// example, creating at 100 sets the old entry's stop to 99.
        /// </summary>
        internal void CoreCreate(long TraceRecordIndex) {
            CoreDelete(TraceRecordIndex - 1);
            CoreAddNew(TraceRecordIndex);
        }

        /// <summary>
        /// Drops leading entries that end before Index and lets each remaining entry adjust itself.
        /// Returns true when no entries are left.
        /// </summary>
        internal Boolean RecordDeleteToIndex(long Index) {
            // Fix list
            while (List.Count > 0) {
                TraceCoreInfo FI = List.First.Value;
                if (FI.StopValidityIndex >= Index) {
                    break;
                } else {
                    List.RemoveFirst();
                }
            }
            
            foreach (TraceCoreInfo CI in List) {
                CI.RecordDeletedToIndex(Index);
            }
            
            return List.Count == 0;
        }

        /// <summary>
        /// Writes the intro of the first entry that starts before FromIndex and stops after it. The
        /// search ends at the first entry that starts at or after FromIndex.
        /// </summary>
        internal void WriteFileIntro(System.IO.BinaryWriter W, long FromIndex) {
            for (LinkedListNode<TraceCoreInfo> I = List.First; I != null; I = I.Next) {
                TraceCoreInfo CI = I.Value;
                if (CI.StartValidityIndex >= FromIndex) {
                    break;
                } else if (CI.StopValidityIndex > FromIndex) {
                    CI.WriteFileIntro(W, FromIndex);
                    break;
                }
            }
        }

        #region ITraceRecordElementsContainer Members
        public List<TraceRecordElementBase> Elements {
            get {
                return m_Elements;
            }
        }
        #endregion

        #region ITraceRecordParserOwner Members

        /// <summary>
        /// The link has no parser of its own.
        /// </summary>
        public TraceRecordParser Parser {
            get {
                return null;
            }
        }

        #endregion

        #region ITraceRecordElementOwner Members

        public bool ContainsUnion {
            get;
            set;
        }

        public bool ContainsOffsetPointer {
            get;
            set;
        }

        #endregion
    }

}

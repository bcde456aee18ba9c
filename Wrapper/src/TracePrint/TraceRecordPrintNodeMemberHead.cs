/*
 * Opening entry of a member that tracks array index nesting and the element lines spawned for it.
 * CurrentIndex is the current nesting depth (-1 when no index is open) and MaxIndex is the deepest
 * level seen. The first element that needs its own line fixes the number of levels and starts
 * recording per-level positions in CurrentIndexes. Each element line gets an index entry
 * registered here, and Close labels the head and all those entries at once.
 */
using System;
using System.Collections.Generic;

namespace Wrapper.TracePrint
{
    public class TraceRecordPrintNodeMemberHead : TraceRecordPrintNodeMemberBase
    {
        List<TraceRecordPrintNodeMemberIndex> Childs;
        Int32 MaxIndex = -1;
        Int32 CurrentIndex = -1;
        bool IndexRangeSet;
        Int32[] CurrentIndexes;
        bool CloseMemberOnCloseIndex;

        public TraceRecordPrintNodeMemberHead(TraceRecordPrintNode N, TraceRecordPrinter P, TraceRecordElementBaseType M)
            : base(N, P, M)
        {
            Owner = N;
            Printer = P;
            Member = M;
            // The head is its own Head, so index entries created from it share one reference.
            Head = this;
        }

        public void AddIndex(TraceRecordPrintNodeMemberIndex N)
        {
            if (Childs == null)
            {
                Childs = new List<TraceRecordPrintNodeMemberIndex>();
            }
            Childs.Add(N);
        }
        /// <summary>
        /// Line of the most recently added element, or the owning line when no element has its own
        /// node yet. AddIndexNode inserts the next element after it.
        /// </summary>
        public TraceRecordPrintNode LastNode
        {
            get
            {
                if (Childs == null)
                {
                    return Owner;
                }
                else
                {
                    return Childs[Childs.Count - 1].Owner;
                }
            }
        }
        /// <summary>
        /// The head's label goes into its own line, then each index entry inserts its label into
        /// its own line, in creation order.
        /// </summary>
        public void Close()
        {
            CloseMember();
            if (Childs != null)
            {
                foreach (TraceRecordPrintNodeMemberBase Child in Childs)
                {
                    Child.CloseMember();
                }
                Childs.Clear();
                Childs = null;
            }
        }
        /// <summary>
        /// Only the outermost open records whether closing the indexes should close the member. Two
        /// nested opens move CurrentIndex and MaxIndex from -1 to 1.
        /// </summary>
        internal void OpenIndex(bool CloseMember)
        {
            if (CurrentIndex == -1)
            {
                CloseMemberOnCloseIndex = CloseMember;
            }
            CurrentIndex++;
            if (MaxIndex < CurrentIndex)
            {
                MaxIndex++;
            }
        }
        /// <summary>
        /// True only when the outermost index closes and the member was opened just for indexing.
        /// </summary>
        internal bool CloseIndex()
        {
            CurrentIndex--;
            return (CurrentIndex == -1) && (CloseMemberOnCloseIndex);
        }
        internal Int32[] GetIndexes()
        {
            Int32[] A = new Int32[CurrentIndexes.Length];
            CurrentIndexes.CopyTo(A, 0);
            return A;
        }
        /// <summary>
        /// Element 0 before the range is fixed stays on the head line. The first other element
        /// sizes CurrentIndexes from MaxIndex and copies it into Indexes before writing, so the
        /// head is labelled 0 at every level, e.g. "[0]: " for one level. Returns true only at the
        /// innermost level, where each element gets its own line.
        /// </summary>
        internal bool SetCurrentIndex(int i)
        {
            if (i == 0 && !IndexRangeSet) { return false; }
            if (!IndexRangeSet)
            {
                CurrentIndexes = new int[MaxIndex + 1];
                IndexRangeSet = true;
                Indexes = GetIndexes();
            }
            CurrentIndexes[CurrentIndex] = i;
            if (CurrentIndex < MaxIndex)
            {
                return false;
            }
            return true;
        }
    }
}

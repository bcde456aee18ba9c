/*
 * Reads trace records incrementally from a byte stream, keeps them in memory up to a byte limit,
 * and tracks per-core information by record index. ReadStreamRecord is a resumable state machine.
 * It first collects a 4-byte header holding the length and core id, then the rest of the record,
 * and can return mid-record when the stream has no more bytes, continuing on the next call.
 * ReadWholeStream parses each completed record's head and hands it to a callback, which may store
 * it with Add. Core info lives in a sorted map of per-id links, and the file intro writers emit it
 * with core 0 first.
 */
using System;
using System.Collections.Generic;
using System.IO;
using CommonUtils;
using Wrapper.Trace;

namespace Wrapper.TracePrint
{
    public class TraceStreamReader : TraceMainOwnedObject, ITraceRecordsContainer, IEnumerable<TraceRecordBase>
    {
        enum TraceReaderState { Idle, ReadRecordBody };
        TraceReaderState State = TraceReaderState.Idle;
        /// <summary>
        /// Set by SetPeerCoreProps when the peer's byte order differs from this machine's; header
        /// fields are then byte-swapped.
        /// </summary>
        bool PeerCoreReverseEndian = false;
        int PeerCoreAlignment = 8;
        // Read by parts
        byte[] HeadBuffer;
        /// <summary>
        /// Header bytes collected so far, body bytes still to read, and where the next body byte
        /// goes. They survive between calls so that a record split across reads can be resumed.
        /// </summary>
        int HeadBufferCount;
        int TraceRecordRestLen;
        int TraceRecordPosition;

        long m_NextIndex;
        UInt32 m_StartSecs;
        DateTime m_StartTime;

        /// <summary>
        /// Returns the current value and then advances it, so successive reads give 0, 1, 2 and so
        /// on; CurrentIndex reads it without advancing.
        /// </summary>
        public long NextIndex
        {
            get
            {
                m_NextIndex++;
                return m_NextIndex - 1;
            }
        }
        public long CurrentIndex
        {
            get
            {
                return m_NextIndex;
            }
        }
        public DateTime StartTime
        {
            get
            {
                return m_StartTime;
            }
        }
        public TraceDescriptors Descs
        {
            get
            {
                return Main.Descriptors;
            }
        }

        public TraceStreamReader(TraceMain Owner)
            : base(Owner)
        {
            m_Records = new List<TraceRecord>();
            m_UsedBytesCount = 0;
            // Default memory limit of 0x6400000 bytes, which is 100 MiB.
            m_MaxUsedBytesCount = 0x6400000;
            m_NextIndex = 0;
            // Read
            HeadBuffer = new byte[4];
            m_Cores = new SortedList<int, TraceCoreInfoLink>();

            PrepareNewRecord();
            SetStartTime(0, 0);
        }
        /// <summary>
        /// Returns to waiting for a header and zeroes the pending count, which counts bytes of the
        /// record in progress.
        /// </summary>
        void PrepareNewRecord()
        {
            State = TraceReaderState.Idle;
            CurrentRec = null;
            HeadBufferCount = 0;
            TraceRecordRestLen = 0;
            TraceRecordPosition = 0;
            m_PendingBytesCount = 0;

        }
        internal void StartNewFileStream()
        {
            PrepareNewRecord();
        }
        /// <summary>
        /// Returns the bytes read in this call. Record is set only when a record is complete;
        /// otherwise it is null and the partial state is kept for the next call.
        /// </summary>
        int ReadStreamRecord(Stream S, out TraceRecord Record)
        {
            int ActuallyRead = 0;
            Record = null;
            do
            {
                switch (State)
                {
                    case TraceReaderState.Idle:
                        {
                            // Reads only the bytes still missing from the header, so a header
                            // split across reads is completed.
                            int Read = S.Read(HeadBuffer, HeadBufferCount, 4 - HeadBufferCount);
                            ActuallyRead += Read;
                            m_PendingBytesCount += Read;
                            HeadBufferCount += Read;
                            if (HeadBufferCount < 4)
                            {
                                return ActuallyRead;
                            }
                            CurrentRec = new TraceRecord(this);
                            CurrentRec.Index = TraceRecordIndex++;

                            // Header bytes 0-1 are the record length and bytes 2-3 the core id;
                            // both are swapped when the peer uses the other byte order.
                            UInt16 U = BitConverter.ToUInt16(HeadBuffer, 0);
                            if (PeerCoreReverseEndian)
                            {
                                CurrentRec.Len = Utils.ConvertEndian(U);
                            }
                            else
                            {
                                CurrentRec.Len = U;
                            }
                            U = BitConverter.ToUInt16(HeadBuffer, 2);
                            if (PeerCoreReverseEndian)
                            {
                                U = Utils.ConvertEndian(U);
                            }
                            CurrentRec.Core = CoreGet(U);

                            // The body covers the length plus the core's head size, with the 4
                            // header bytes already in place. For example, Len 20 and a head size
                            // of 12 give a 32-byte body with 28 bytes left to read.
                            int HeadSize = CurrentRec.Core.RecordHeadSize;
                            CurrentRec.Body = new byte[CurrentRec.Len + HeadSize];
                            TraceRecordRestLen = CurrentRec.Len + HeadSize - 4;
                            TraceRecordPosition = 4;
                            HeadBuffer.CopyTo(CurrentRec.Body, 0);
                            State = TraceReaderState.ReadRecordBody;
                            break;
                        }
                    case TraceReaderState.ReadRecordBody:
                        {
                            // A read that returns fewer bytes than needed leaves
                            // TraceRecordRestLen positive and returns, keeping the partial record.
                            int Read = S.Read(CurrentRec.Body, TraceRecordPosition, TraceRecordRestLen);
                            ActuallyRead += Read;
                            m_PendingBytesCount += Read;
                            TraceRecordRestLen -= Read;
                            TraceRecordPosition += Read;
                            if (TraceRecordRestLen > 0)
                            {
                                return ActuallyRead;
                            }
                            break;
                        }
                }
            }
            while (TraceRecordRestLen != 0);
            Record = CurrentRec;
            PrepareNewRecord();
            return ActuallyRead;
        }

        public delegate void OnRecordParser(TraceRecordParser Parser, int RecSize, params Object[] Pars);
        /// <summary>
        /// Stops at the first call that yields no complete record, so a trailing partial record
        /// stays pending. RecSize counts only the bytes of that call, so for a record resumed from
        /// an earlier call it excludes the earlier bytes.
        /// </summary>
        public int ReadWholeStream(Stream S, OnRecordParser OnRec, params Object[] Pars)
        {
            int ActuallyRead = 0;
            while (true)
            {
                TraceRecord Rec;
                int n = ReadStreamRecord(S, out Rec);
                ActuallyRead += n;
                if (Rec == null)
                {
                    break;
                }
                TraceRecordParser P = new TraceRecordParser(Rec);
                P.ParseHead();
                OnRec(P, n, Pars);
            }
            return ActuallyRead;
        }
        TraceCoreInfoLink CoreLinkSearch(int CoreId)
        {
            TraceCoreInfoLink N;
            if (m_Cores.TryGetValue(CoreId, out N))
            {
                return N;
            }
            return null;
        }
        internal TraceCoreInfo CoreSearch(int CoreId, long Index)
        {
            TraceCoreInfoLink N = CoreLinkSearch(CoreId);
            if (N == null)
            {
                return null;
            }
            return N.CoreSearch(Index);
        }
        /// <summary>
        /// Creates the link for a new core id on demand and asks it for the core info for the
        /// current record index.
        /// </summary>
        public TraceCoreInfo CoreGet(int CoreId)
        {
            TraceCoreInfoLink L;
            if (!m_Cores.TryGetValue(CoreId, out L))
            {
                L = new TraceCoreInfoLink(this, CoreId);
                m_Cores.Add(CoreId, L);
            }
            return L.CoreGet(TraceRecordIndex);
        }
        /// <summary>
        /// Unknown ids are ignored.
        /// </summary>
        internal void CoreDelete(int CoreId)
        {
            TraceCoreInfoLink L;
            if (!m_Cores.TryGetValue(CoreId, out L))
            {
                return;
            }
            L.CoreDelete(TraceRecordIndex);
        }
        internal void CoreCreate(int CoreId)
        {
            TraceCoreInfoLink L;
            if (!m_Cores.TryGetValue(CoreId, out L))
            {
                L = new TraceCoreInfoLink(this, CoreId);
                m_Cores.Add(CoreId, L);
            }
            L.CoreCreate(TraceRecordIndex);
        }

        /// <summary>
        /// Only the cores listed under id 0 are updated.
        /// </summary>
        internal void UpdateCoreTopology()
        {
            TraceCoreInfoLink L;
            if (!m_Cores.TryGetValue(0, out L))
            {
                return;
            }
            foreach (TraceCoreInfo N in L.List)
            {
                N.UpdateCoreTopology();
            }
        }
        /// <summary>
        /// Swapping is needed when the peer is big-endian on a little-endian host or the reverse;
        /// in both cases the two booleans are equal.
        /// </summary>
        public void SetPeerCoreProps(bool BigEndian, int Alignment)
        {
            if (BitConverter.IsLittleEndian == BigEndian)
            {
                PeerCoreReverseEndian = true;
            }
            PeerCoreAlignment = Alignment;
        }

        void DeleteRecordsLink()
        {
            m_Records.Clear();
            m_UsedBytesCount = 0;
            Main.OnRecordsCleared();
        }
        /// <summary>
        /// Besides the records, each core link drops history up to m_NextIndex and is removed when
        /// it reports true. i is stepped back after a removal so the entry that shifts into its
        /// place is not skipped.
        /// </summary>
        public void ClearRecordsOnly()
        {
            DeleteRecordsLink();
            for (int i = 0; i < m_Cores.Count; i++)
            {
                TraceCoreInfoLink L = m_Cores.Values[i];
                if (L != null && L.RecordDeleteToIndex(m_NextIndex))
                {
                    m_Cores.RemoveAt(i);
                    i--;
                }
            }
        }
        public void ClearWholeStream()
        {
            DeleteRecordsLink();
            m_Cores.Clear();
        }
        // Global storage
        List<TraceRecord> m_Records;
        public bool MemoryOverload
        {
            get
            {
                return (m_UsedBytesCount > m_MaxUsedBytesCount);
            }
        }
        int m_UsedBytesCount;
        int m_MaxUsedBytesCount;

        void FlushToMemLimit()
        {
            while (m_UsedBytesCount > m_MaxUsedBytesCount)
            {
                TraceRecord First = m_Records[0];
                m_Records.RemoveAt(0);
                m_UsedBytesCount -= First.Body.Length;
            }
        }

        int m_PendingBytesCount;
        public int UsedBytesCount
        {
            get
            {
                return m_UsedBytesCount;
            }
        }
        public int MaxUsedBytesCount
        {
            set
            {
                m_MaxUsedBytesCount = value;
            }
        }
        public int PendingBytesCount
        {
            get
            {
                return m_PendingBytesCount;
            }
        }


        TraceRecord CurrentRec;
        long TraceRecordIndex;

        /// <summary>
        /// Counts the record body against the limit; going over it clears all stored records rather
        /// than only the oldest ones.
        /// </summary>
        public void Add(TraceRecordParser Parser)
        {
            m_UsedBytesCount += Parser.Record.Body.Length;
            m_Records.Add(Parser.Record);
            if (MemoryOverload)
            {
                ClearRecordsOnly();
            }
        }
        /// <summary>
        /// StartSecs is seconds since the Unix epoch. The DateTime built has unspecified kind,
        /// which ToLocalTime treats as UTC before converting to local time.
        /// </summary>
        public void SetStartTime(UInt32 StartSecs, Int64 Index)
        {
            m_StartSecs = StartSecs;
            m_StartTime = new DateTime(1970, 1, 1, 0, 0, 0).AddSeconds(m_StartSecs).ToLocalTime();
        }
        /// <summary>
        /// The intro starts from the oldest stored record, or from the next index when nothing is
        /// stored.
        /// </summary>
        internal void WriteTailFileIntro(BinaryWriter W)
        {
            if (m_Records.Count > 0)
            {
                WriteFileIntro(W, m_Records[0].Index);
            }
            else
            {
                WriteFileIntro(W, m_NextIndex);
            }
        }
        internal void WriteHeadFileIntro(BinaryWriter W)
        {
            WriteFileIntro(W, m_NextIndex);
        }
        /// <summary>
        /// Writes nothing without core 0; otherwise core 0 comes first, then the others in
        /// ascending id order from the sorted map.
        /// </summary>
        void WriteFileIntro(BinaryWriter W, long FromIndex)
        {
            TraceCoreInfoLink Zero = CoreLinkSearch(0);
            if (Zero == null)
            {
                return;
            }
            Zero.WriteFileIntro(W, FromIndex);
            foreach (TraceCoreInfoLink L in m_Cores.Values)
            {
                if (L.CoreId != 0)
                {
                    L.WriteFileIntro(W, FromIndex);
                }
            }
        }
        SortedList<int, TraceCoreInfoLink> m_Cores;
        #region Global Operations
        /// <summary>
        /// Index 0 is the oldest stored record, since records are only appended or cleared.
        /// </summary>
        public TraceRecordBase this[int i]
        {
            get { return m_Records[i]; }
        }
        public int Count
        {
            get { return m_Records.Count; }
        }

        public System.Collections.Generic.IEnumerator<TraceRecordBase> GetEnumerator()
        {
            return ((IEnumerable<TraceRecordBase>)m_Records).GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return ((System.Collections.IEnumerable)m_Records).GetEnumerator();
        }
        #endregion
    }
}

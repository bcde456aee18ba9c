/*
 * Adapts a native resource, reached through a handle and the ExternalEntryPoints calls, to
 * System.IO.Stream, with reads and writes queued as CdriAsyncResult objects. Native notifications
 * arrive through EventHandler and move a state machine through Unready, WaitReady, Ready, Active,
 * WaitUnready, WaitUnreadyRestart and Error; IdleHandler drains received data only while Active.
 * Received chunks collect in RxCache and fill pending BeginRead results in FIFO order, and each
 * consumed byte is acknowledged back to the native side. BeginWrite splits data into
 * DataGrid-sized chunks in TxCache, Write posts them while unacknowledged bytes stay within
 * DataWindow, and Tx acknowledgements complete writes in order. CdriFileStream drives the same
 * machine from file open and close events and issues positioned reads through ReadRequest.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TracePrintGenerated;
using System.Runtime.InteropServices;
using System.IO;

namespace Wrapper
{
    /// <summary>
    /// Every queue and counter here is touched both by the public Stream API and by the native
    /// event handlers, and the handlers decide from m_State whether data is accepted or treated as
    /// an error.
    /// </summary>
    public class CdriStream:System.IO.Stream
    {
        /// <summary>
        /// Raised only by the State setter when the value changes; transitions made by assigning
        /// m_State directly (Start, Stop, the Address setter, a restart on the unready event) raise
        /// nothing.
        /// </summary>
        public event CdriStreamStateDelegate StateEvent;
        /// <summary>
        /// Raised by CdriEventRx after a chunk is appended, with the total bytes now cached, before
        /// pending reads are filled from that cache.
        /// </summary>
        public event CdriStreamRxDataDelegate RxDataEvent;

        public delegate void CdriStreamStateDelegate(CdriStream resource);
        public delegate void CdriStreamRxDataDelegate(CdriStream resource, Int32 AvailableSize);

        /// <summary>
        /// DataGrid is the largest chunk BeginWrite queues. DataWindow caps one BeginRead or
        /// BeginWrite count and bounds posting: Write keeps posting while TxUnackBytes &lt;=
        /// DataWindow, so at exactly 1048576 unacknowledged bytes one more chunk still goes out.
        /// </summary>
        private const int DataGridDefault = 32768;
        private const int DataWindowDefault = 1048576;

        public int DataGrid;
        public int DataWindow;
        public IntPtr Handle;
        public int Key;

        /// <summary>
        /// RxUnackBytes counts received bytes not yet acknowledged with WCdriResourceDataAck, and
        /// RxCacheBytes counts bytes still held in RxCache. RxEmpty marks the end of incoming data
        /// and lets pending reads complete short.
        /// </summary>
        protected int RxUnackBytes;
        protected int RxCacheBytes;
        protected bool RxEmpty;
        protected System.Collections.Generic.LinkedList<Wrapper.CdriAsyncBuffer> RxCache;
        protected System.Collections.Generic.LinkedList<Wrapper.CdriAsyncResult> RxResults;

        /// <summary>
        /// TxUnackBytes counts posted bytes the native side has not acknowledged. TxAckBytes holds
        /// acknowledged bytes not yet credited to a completed write, so one acknowledgement can
        /// cover part of a write.
        /// </summary>
        protected UInt64 TxUnackBytes;
        protected UInt64 TxAckBytes;
        protected bool TxEmpty;
        protected System.Collections.Generic.LinkedList<Wrapper.CdriAsyncBuffer> TxCache;
        protected System.Collections.Generic.LinkedList<Wrapper.CdriAsyncResult> TxResults;

        private CdriAddr m_Address;
        /// <summary>
        /// Logical position: BeginRead and BeginWrite assign it to each request and advance it by
        /// the count, and FlushResource resets it to 0.
        /// </summary>
        private long m_Position;
        private long m_Length;
        private CDRI_E_MODE m_ResourceMode;
        private CDRI_E_TYPE m_ResourceId;

        private CdriResult m_Result;
        private CdriState m_State;
        /// <summary>
        /// With m_ForceActive set, reaching Ready activates the resource at once and a deactivation
        /// reactivates it. m_Activate is a one-shot request recorded while activation cannot run
        /// yet, and CdriEventReady consumes it.
        /// </summary>
        private bool m_ForceActive;
        private bool m_Activate;

        public CdriStream(CDRI_E_TYPE CdriType, CDRI_E_MODE CdriMode)
        {
            Init(CdriType, CdriMode, DataGridDefault, DataWindowDefault);
        }

        public CdriStream(CDRI_E_TYPE CdriType, CDRI_E_MODE CdriMode, int grid, int window)
        {
            Init(CdriType, CdriMode, grid, window);
        }

        /// <summary>
        /// The parameters come in window, grid order and go to the native call in the same order;
        /// the fields are updated first.
        /// </summary>
        public void SetRx(int window, int grid)
        {
            DataGrid = grid;
            DataWindow = window;
            ExternalEntryPoints.WCdriResourceSetRx(Handle, window, grid);
        }

        /// <summary>
        /// True when the mode given at construction has the READ bit set; the resource is not
        /// asked.
        /// </summary>
        public override bool CanRead
        {
            get
            {
                return (m_ResourceMode & CDRI_E_MODE.CDRI_E_MODE_READ) != CDRI_E_MODE.CDRI_E_MODE_NONE;
            }
        }

        public override bool CanSeek
        {
            get { return false; }
        }

        public override bool CanWrite
        {
            get
            {
                return (m_ResourceMode & CDRI_E_MODE.CDRI_E_MODE_WRITE) != CDRI_E_MODE.CDRI_E_MODE_NONE;
            }
        }

        /// <summary>
        /// True only when nothing is left in the cache and end of data has been signalled, either
        /// by RX_EMPTY or by a deactivation.
        /// </summary>
        public bool IsRxEmpty
        {
            get
            {
                return RxCacheBytes == 0 && RxEmpty;
            }
        }

        public override long Length
        {
            get 
            {
                return m_Length;
            }
        }

        /// <summary>
        /// The setter does not clamp; only Seek limits the value to the range 0 to Length.
        /// </summary>
        public override long Position 
        {
            get
            {
                return m_Position;
            }
            set
            {
                m_Position = value;
            }
        }

        /// <summary>
        /// If the resource is starting, ready or active, the setter stops it and marks
        /// WaitUnreadyRestart, so the next unready event starts it again with the new address. In
        /// every case with a handle, the address bytes are copied into memory returned by
        /// WCdriResourceSetAddr.
        /// </summary>
        public CdriAddr Address
        {
            get
            {
                return m_Address;
            }
            set
            {
                m_Address = value;
                if (Handle != IntPtr.Zero)
                {
                    switch (m_State)
                    {
                        case CdriState.Unready:
                            break;

                        case CdriState.WaitReady:
                        case CdriState.Ready:
                        case CdriState.Active:
                            m_State = CdriState.WaitUnreadyRestart;
                            ExternalEntryPoints.WCdriResourceStop(Handle);
                            break;
                    }
                    IntPtr Ptr = ExternalEntryPoints.WCdriResourceSetAddr(Handle, 0, m_Address.Value.Length);
                    Marshal.Copy(m_Address.Value, 0, Ptr, m_Address.Value.Length);
                }
            }
        }

        public CdriResult LastResult
        {
            get
            {
                return m_Result;
            }
        }

        /// <summary>
        /// Setting the current value again does nothing, so StateEvent fires only on a real change.
        /// </summary>
        public CdriState State
        {
            get
            {
                return m_State;
            }
            set
            {
                if (value == m_State) return;
                m_State = value;
                if (StateEvent != null) StateEvent(this);
            }
        }

        /// <summary>
        /// Init sets this to true; CdriFileStream sets it to false.
        /// </summary>
        public bool ForceActive
        {
            get
            {
                return m_ForceActive;
            }
            set
            {
                m_ForceActive = value;
            }
        }

        /// <summary>
        /// CdriFileStream overrides this to open the file instead of calling Start.
        /// </summary>
        public virtual void Open()
        {
            Start();
        }

        /// <summary>
        /// Stream.Close calls Dispose(true), so after Stop this flushes and frees the resource.
        /// </summary>
        public override void Close()
        {
            Stop();
            base.Close();
        }

        /// <summary>
        /// Resets only the local caches and counters, then cancels every pending read and write; no
        /// native call is made.
        /// </summary>
        public override void Flush()
        {
            FlushResource();
            
            CdriAsyncResult[] Rx = CleanResults(RxResults);
            CdriAsyncResult[] Tx = CleanResults(TxResults);

            CompleteResults(Rx, CdriResult.Cancel);
            CompleteResults(Tx, CdriResult.Cancel);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) Flush();
            CdriExternal.FreeResource(this);
        }

        /// <summary>
        /// From Unready or Error this asks for a native start and waits in WaitReady. While a stop
        /// is in progress it only marks a restart, which the unready event performs later. Every
        /// other state is left alone, but pending requests are still cancelled and any activation
        /// request is dropped.
        /// </summary>
        protected void Start()
        {
            if (Handle != IntPtr.Zero)
            {
                switch (m_State)
                {
                    case CdriState.Unready:
                    case CdriState.Error:
                        m_State = CdriState.WaitReady;
                        ExternalEntryPoints.WCdriResourceStart(Handle);
                        break;

                    case CdriState.WaitUnready:
                        m_State = CdriState.WaitUnreadyRestart;
                        break;

                    case CdriState.WaitUnreadyRestart:
                        break;

                    case CdriState.WaitReady:
                        break;

                    case CdriState.Ready:
                        break;

                    case CdriState.Active:
                        break;
                }
            }

            // Whatever the state, the pending activation request and all queued reads and writes
            // are discarded.
            m_Activate = false;

            CdriAsyncResult[] Rx = CleanResults(RxResults);
            CdriAsyncResult[] Tx = CleanResults(TxResults);

            CompleteResults(Rx, CdriResult.Cancel);
            CompleteResults(Tx, CdriResult.Cancel);
        }

        /// <summary>
        /// A starting, ready or active resource is stopped and moves to WaitUnready; a pending
        /// restart is cancelled by going back to WaitUnready. Error and Unready stay as they are,
        /// and pending requests are cancelled in every case.
        /// </summary>
        protected void Stop()
        {
            if (Handle != IntPtr.Zero)
            {
                switch (m_State)
                {
                    case CdriState.Unready:
                        break;

                    case CdriState.WaitUnready:
                        m_State = CdriState.WaitUnready;
                        break;

                    case CdriState.WaitUnreadyRestart:
                        m_State = CdriState.WaitUnready;
                        break;

                    case CdriState.WaitReady:
                        m_State = CdriState.WaitUnready;
                        ExternalEntryPoints.WCdriResourceStop(Handle);
                        break;

                    case CdriState.Ready:
                        m_State = CdriState.WaitUnready;
                        ExternalEntryPoints.WCdriResourceStop(Handle);
                        break;

                    case CdriState.Active:
                        m_State = CdriState.WaitUnready;
                        ExternalEntryPoints.WCdriResourceStop(Handle);
                        break;
                }
            }
            m_Activate = false;
            CdriAsyncResult[] Rx = CleanResults(RxResults);
            CdriAsyncResult[] Tx = CleanResults(TxResults);

            CompleteResults(Rx, CdriResult.Cancel);
            CompleteResults(Tx, CdriResult.Cancel);

        }

        /// <summary>
        /// Only Ready activates at once. During WaitReady or WaitUnreadyRestart the request is
        /// stored for CdriEventReady to act on, and the other states ignore it.
        /// </summary>
        public void Activate()
        {
            if (Handle != IntPtr.Zero)
            {
                switch (m_State)
                {
                    case CdriState.Error:
                        break;

                    case CdriState.WaitUnready:
                        break;

                    case CdriState.WaitReady:
                    case CdriState.WaitUnreadyRestart:
                        m_Activate = true;
                        break;

                    case CdriState.Ready:
                        ExternalEntryPoints.WCdriResourceActivate(Handle);
                        break;
                }
            }
        }

        /// <summary>
        /// Clears any stored request and calls the native deactivate whatever the state; the
        /// DEACTIVE event that follows is handled by CdriEventDeactive.
        /// </summary>
        public void Deactivate()
        {
            m_Activate = false;
            if (Handle != IntPtr.Zero)
            {
                ExternalEntryPoints.WCdriResourceDeactivate(Handle);
            }
        }

        /// <summary>
        /// The state, mode, sizes and empty queues are all set before CdriExternal.AllocResource
        /// receives this object.
        /// </summary>
        private void Init(CDRI_E_TYPE CdriType, CDRI_E_MODE CdriMode, int grid, int window)
        {
            m_State = CdriState.Unready;
            m_Result = CdriResult.Ok;
            m_ForceActive = true;
            m_ResourceMode = CdriMode;
            m_ResourceId = CdriType;
            DataGrid = grid;
            DataWindow = window;
            RxResults = new LinkedList<CdriAsyncResult>();
            RxCache = new LinkedList<CdriAsyncBuffer>();
            TxResults = new LinkedList<CdriAsyncResult>();
            TxCache = new LinkedList<CdriAsyncBuffer>();
            CdriExternal.AllocResource(this, CdriType, CdriMode);
        }

        /// <summary>
        /// Clears the caches, counters and position but leaves RxResults and TxResults alone; every
        /// caller completes or keeps those separately.
        /// </summary>
        private void FlushResource()
        {
            m_Position = 0;
            TxUnackBytes = 0;
            TxAckBytes = 0;
            TxCache.Clear();
            TxEmpty = false;
            RxCache.Clear();
            RxCacheBytes = 0;
            RxUnackBytes = 0;
            RxEmpty = false;
        }

        /// <summary>
        /// Called from outside; only in Active does it fill pending reads from data already cached.
        /// </summary>
        internal virtual void IdleHandler()
        {
            switch (m_State)
            {
                case CdriState.Unready:
                    break;

                case CdriState.WaitReady:
                    break;

                case CdriState.Ready:
                    break;

                case CdriState.Active:
                    ReadCache();
                    break;

                case CdriState.WaitUnready:
                    break;

                case CdriState.WaitUnreadyRestart:
                    break;

                case CdriState.Error:
                    break;
            }
        }

        /// <summary>
        /// For RX and TX events the same pointer is read again as the larger CdriEventDataRx or
        /// CdriEventDataTx structure to get the payload. Unknown events are ignored, which also
        /// covers the file events CdriFileStream passes on.
        /// </summary>
        internal virtual void EventHandler(IntPtr Ptr, CdriEventDataHead Head)
        {
            switch (Head.Event)
            {
                case WRAP_CDRI_E_EVENT.WRAP_CDRI_E_EVENT_ERROR_ALLOC:
                    CdriEventError(CdriResult.AllocError);
                    break;

                case WRAP_CDRI_E_EVENT.WRAP_CDRI_E_EVENT_ERROR_RUN:
                    CdriEventError(CdriResult.RunError);
                    break;

                case WRAP_CDRI_E_EVENT.WRAP_CDRI_E_EVENT_UNREADY:
                    CdriEventUnready();
                    break;

                case WRAP_CDRI_E_EVENT.WRAP_CDRI_E_EVENT_READY:
                    CdriEventReady();
                    break;

                case WRAP_CDRI_E_EVENT.WRAP_CDRI_E_EVENT_DEACTIVE:
                    CdriEventDeactive();
                    break;

                case WRAP_CDRI_E_EVENT.WRAP_CDRI_E_EVENT_ACTIVE:
                    CdriEventActive();
                    break;

                case WRAP_CDRI_E_EVENT.WRAP_CDRI_E_EVENT_RX:
                    CdriEventRx((CdriEventDataRx)Marshal.PtrToStructure(Ptr, typeof(CdriEventDataRx)));
                    break;

                case WRAP_CDRI_E_EVENT.WRAP_CDRI_E_EVENT_RX_EMPTY:
                    CdriEventRxEmpty();
                    break;

                case WRAP_CDRI_E_EVENT.WRAP_CDRI_E_EVENT_TX:
                    CdriEventTx((CdriEventDataTx)Marshal.PtrToStructure(Ptr, typeof(CdriEventDataTx)));
                    break;

                case WRAP_CDRI_E_EVENT.WRAP_CDRI_E_EVENT_TX_EMPTY:
                    CdriEventTxEmpty();
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Returns a snapshot and empties the list before any result is completed; returns null,
        /// not an empty array, when the list is empty.
        /// </summary>
        protected CdriAsyncResult[] CleanResults(System.Collections.Generic.LinkedList<Wrapper.CdriAsyncResult> list)
        {
            CdriAsyncResult[] Results = null;
            if (list.Count != 0)
            {
                Results = new CdriAsyncResult[list.Count];
                list.CopyTo(Results, 0);
                list.Clear();
            }
            return Results;
        }

        /// <summary>
        /// Accepts null. It stops as soon as Handle becomes zero, leaving any remaining results
        /// uncompleted.
        /// </summary>
        protected void CompleteResults(CdriAsyncResult[] results, CdriResult Result)
        {
            if (results == null) return;
            foreach (CdriAsyncResult r in results)
            {
                if (Handle == IntPtr.Zero) return;
                r.Result = Result;
                r.IsCompleted = true;
            }
        }

        /// <summary>
        /// While starting, ready or active, the buffers are flushed and every pending request fails
        /// with the given result. In Unready, WaitUnready and WaitUnreadyRestart only the result is
        /// recorded. In Error the first recorded result is kept.
        /// </summary>
        protected void CdriEventError(CdriResult Result)
        {
            switch (m_State)
            {
                case CdriState.Unready:
                    m_Result = Result;
                    State = CdriState.Error;
                    break;

                case CdriState.WaitUnready:
                    m_Result = Result;
                    State = CdriState.Error;
                    break;

                case CdriState.WaitReady:
                    FlushResource();
                    {
                        CdriAsyncResult[] Rx = CleanResults(RxResults);
                        CdriAsyncResult[] Tx = CleanResults(TxResults);

                        m_Result = Result;
                        // State is set to Error before the results complete, so StateEvent
                        // handlers see the error before any request finishes.
                        State = CdriState.Error;
                        CompleteResults(Rx, Result);
                        CompleteResults(Tx, Result);
                    }
                    break;

                case CdriState.Ready:
                    FlushResource();
                    {
                        CdriAsyncResult[] Rx = CleanResults(RxResults);
                        CdriAsyncResult[] Tx = CleanResults(TxResults);

                        m_Result = Result;
                        State = CdriState.Error;
                        CompleteResults(Rx, Result);
                        CompleteResults(Tx, Result);
                    }
                    break;

                case CdriState.Active:
                    FlushResource();
                    {
                        CdriAsyncResult[] Rx = CleanResults(RxResults);
                        CdriAsyncResult[] Tx = CleanResults(TxResults);

                        m_Result = Result;
                        State = CdriState.Error;
                        CompleteResults(Rx, Result);
                        CompleteResults(Tx, Result);
                    }
                    break;

                case CdriState.Error:
                    break;

                case CdriState.WaitUnreadyRestart:
                    m_Result = Result;
                    State = CdriState.Error;
                    break;
            }
        }

        /// <summary>
        /// Finishes a requested stop, restarts when a restart was marked, and treats an unexpected
        /// unready during start, ready or active as a cancel. Error stays Error until Start is
        /// called.
        /// </summary>
        protected void CdriEventUnready()
        {
            switch (m_State)
            {
                case CdriState.Unready:
                    break;

                case CdriState.WaitUnready:
                    {
                        m_Result = CdriResult.Ok;
                        State = CdriState.Unready;
                    }
                    break;

                case CdriState.WaitUnreadyRestart:
                    // Assigned directly, so no StateEvent is raised for the restart.
                    m_State = CdriState.WaitReady;
                    ExternalEntryPoints.WCdriResourceStart(this.Handle);
                    break;

                case CdriState.WaitReady:
                    FlushResource();
                    {
                        CdriAsyncResult[] Rx = CleanResults(RxResults);
                        CdriAsyncResult[] Tx = CleanResults(TxResults);

                        m_Result = CdriResult.Ok;
                        State = CdriState.Unready;
                        CompleteResults(Rx, CdriResult.Cancel);
                        CompleteResults(Tx, CdriResult.Cancel);
                    }
                    break;

                case CdriState.Ready:
                    FlushResource();
                    {
                        CdriAsyncResult[] Rx = CleanResults(RxResults);
                        CdriAsyncResult[] Tx = CleanResults(TxResults);

                        m_Result = CdriResult.Ok;
                        State = CdriState.Unready;
                        CompleteResults(Rx, CdriResult.Cancel);
                        CompleteResults(Tx, CdriResult.Cancel);
                    }
                    break;

                case CdriState.Active:
                    FlushResource();
                    {
                        CdriAsyncResult[] Rx = CleanResults(RxResults);
                        CdriAsyncResult[] Tx = CleanResults(TxResults);

                        m_Result = CdriResult.Ok;
                        State = CdriState.Unready;
                        CompleteResults(Rx, CdriResult.Cancel);
                        CompleteResults(Tx, CdriResult.Cancel);
                    }
                    break;

                case CdriState.Error:
                    break;
            }
        }

        /// <summary>
        /// A ready event that arrives while a stop is pending is answered with another stop.
        /// Otherwise the resource becomes Ready and is activated if activation is forced or was
        /// requested.
        /// </summary>
        protected void CdriEventReady()
        {
            switch (m_State)
            {
                case CdriState.WaitUnready:
                    ExternalEntryPoints.WCdriResourceStop(Handle);
                    break;

                case CdriState.WaitUnreadyRestart:
                    ExternalEntryPoints.WCdriResourceStop(Handle);
                    break;

                case CdriState.Unready:
                case CdriState.WaitReady:
                    m_Result = CdriResult.Ok;
                    State = CdriState.Ready;
                    if (m_ForceActive || m_Activate)
                    {
                        m_Activate = false;
                        ExternalEntryPoints.WCdriResourceActivate(Handle);
                    }
                    break;

                case CdriState.Ready:
                    break;

                case CdriState.Active:
                    m_Result = CdriResult.Ok;
                    State = CdriState.Ready;
                    if (m_ForceActive || m_Activate)
                    {
                        m_Activate = false;
                        ExternalEntryPoints.WCdriResourceActivate(Handle);
                    }
                    break;

                case CdriState.Error:
                    m_Result = CdriResult.Ok;
                    State = CdriState.Ready;
                    if (m_ForceActive || m_Activate)
                    {
                        m_Activate = false;
                        ExternalEntryPoints.WCdriResourceActivate(Handle);
                    }
                    break;
            }
        }

        /// <summary>
        /// Only acts in Active. It moves to Ready and marks end of data, so IsRxEmpty turns true
        /// once the cache is drained; with activation forced it asks to activate again.
        /// </summary>
        protected void CdriEventDeactive()
        {
            if (m_State != CdriState.Active) return;
            m_Result = CdriResult.Ok;
            State = CdriState.Ready;
            RxEmpty = true;
            if (m_ForceActive)
            {
                ExternalEntryPoints.WCdriResourceActivate(Handle);
            }
        }

        /// <summary>
        /// A repeated active event is ignored. On entry the unposted Tx chunks are kept across the
        /// flush, the counters are reset, and a native read is requested again for each queued
        /// read, with its original position and full count.
        /// </summary>
        protected void CdriEventActive()
        {
            if (m_State == CdriState.Active) return;

            CdriAsyncBuffer[] PendingTx = TxCache.ToArray();
            FlushResource();
            foreach (CdriAsyncBuffer b in PendingTx) TxCache.AddLast(b);

            foreach (CdriAsyncResult r in RxResults)
            {
                ReadRequest(r.Position, r.Count);
            }

            m_Result = CdriResult.Ok;
            State = CdriState.Active;
            
            // Pending reads are filled from the cache first, and then queued writes are posted
            // under the window limit.
            ReadCache();
            Write();
        }

        /// <summary>
        /// The result is clamped into 0 to Length: with Length 100 and Position 90, Seek(20,
        /// Current) gives 100 and Seek(-10, End) gives 90.
        /// </summary>
        public override long Seek(long offset, System.IO.SeekOrigin origin)
        {
            switch (origin)
            {
                case SeekOrigin.Begin:
                    Position = offset;
                    break;

                case SeekOrigin.Current:
                    Position = Position + offset;
                    break;

                case SeekOrigin.End:
                    Position = m_Length + offset;
                    break;
            }

            if (Position < 0) Position = 0;
            if (Position > m_Length) Position = m_Length;
            return Position;
        }

        /// <summary>
        /// Only records the value; for files it comes from the open event.
        /// </summary>
        public override void SetLength(long value)
        {
            m_Length = value;
        }

        /// <summary>
        /// Empty in this class. Subclasses ask the native side for Count bytes at Position. It is
        /// called from BeginRead when the resource is Active and from CdriEventActive for reads
        /// that were queued earlier.
        /// </summary>
        public virtual void ReadRequest(long Position, int Count)
        {
        }

        #region Read cache management

        /// <summary>
        /// Takes bytes from the front of RxCache. With chunks of 10 and 20 bytes and Count 15, the
        /// first chunk is removed whole, 5 bytes come from the second, and the second stays at the
        /// front with Offset +5 and Count 15; the method returns 15.
        /// </summary>
        private int ReadCache(byte[] Buffer, int Offset, int Count)
        {

            CdriAsyncBuffer Cache;
        
            int ReadBytes = 0;
            int MoveBytes;

            while (RxCache.Count != 0 && Count != 0)
            {
                Cache = RxCache.First.Value;
                MoveBytes = Count;
                // When the request covers the whole chunk, the chunk is unlinked and only its
                // remaining Count is copied; the local reference keeps it usable for the copy.
                if (MoveBytes >= Cache.Count)
                {
                    RxCache.Remove(Cache);
                    MoveBytes = Cache.Count;
                }
                Array.Copy(Cache.Buffer, Cache.Offset, Buffer, Offset + ReadBytes, MoveBytes);
                Cache.Count -= MoveBytes;
                Cache.Offset += MoveBytes;
                ReadBytes += MoveBytes;
                Count -= MoveBytes;
                RxCacheBytes -= MoveBytes;
            }

            if (ReadBytes != 0)
            {
                // The acknowledgement is capped at RxUnackBytes, so the native side is never
                // acknowledged for more bytes than it delivered.
                MoveBytes = ReadBytes;
                if (MoveBytes > RxUnackBytes) MoveBytes = RxUnackBytes;
                ExternalEntryPoints.WCdriResourceDataAck(this.Handle, MoveBytes);
                RxUnackBytes -= MoveBytes;
            }

            return ReadBytes;
        }

        /// <summary>
        /// Completes pending reads in FIFO order and stops at the first one the cache cannot fill.
        /// Once RxEmpty is set, every remaining read completes with whatever it has, possibly 0
        /// bytes.
        /// </summary>
        private void ReadCache()
        {
            while (RxResults.Count != 0)
            {
                CdriAsyncResult ReadResult = RxResults.First.Value;

                ReadResult.CompleteCount += ReadCache(ReadResult.Buffer, ReadResult.Offset + ReadResult.CompleteCount, ReadResult.Count - ReadResult.CompleteCount);
                if ((ReadResult.Count == ReadResult.CompleteCount) || RxEmpty)
                {
                    RxResults.Remove(ReadResult);
                    ReadResult.IsCompleted = true;
                    // Checked after each completion, so nothing more runs once the handle has
                    // become zero.
                    if (Handle == IntPtr.Zero) return;
                }
                else
                {
                    return;
                }
            }
        }

        /// <summary>
        /// Data received outside Active is reported as RxDataWhileUnreadyError and not cached.
        /// </summary>
        protected virtual void CdriEventRx(CdriEventDataRx Data)
        {
            if (m_State != CdriState.Active)
            {
                CdriEventError(CdriResult.RxDataWhileUnreadyError);
                return;
            }

            CdriAsyncBuffer Cache = new CdriAsyncBuffer(Data.Data, Data.Size);

            RxCache.AddLast(Cache);
            RxUnackBytes += Data.Size;
            RxCacheBytes += Data.Size;
            if (RxDataEvent != null) RxDataEvent(this, RxCacheBytes);
            ReadCache();
        }

        /// <summary>
        /// Outside Active this is an error. Otherwise it lets the reads still waiting complete
        /// short.
        /// </summary>
        protected void CdriEventRxEmpty()
        {
            if (m_State != CdriState.Active)
            {
                CdriEventError(CdriResult.RxEmptyWhileUnreadyError);
                return;
            }

            RxEmpty = true;
            ReadCache();
        }
        #endregion Read cache management

        #region Generic Read API implementation

        /// <summary>
        /// Consecutive calls ask for adjacent ranges: from position 0, two reads of 4096 bytes get
        /// positions 0 and 4096. The native read is requested only while Active; otherwise
        /// CdriEventActive requests it later. Cached data is not consumed here.
        /// </summary>
        public override IAsyncResult BeginRead(byte[] Buffer, int offset, int count, AsyncCallback callback, object state)
        {
            if (Buffer == null) throw new ArgumentNullException("Buffer");
            if (offset < 0) throw new ArgumentOutOfRangeException(offset.ToString());
            if (count + offset > Buffer.Length) throw new ArgumentException(offset.ToString());
            if (count < 0) throw new ArgumentOutOfRangeException(count.ToString());
            if (count > DataWindow) throw new ArgumentException(count.ToString());
            if (Handle == IntPtr.Zero) throw new ObjectDisposedException(this.ToString());

            CdriAsyncResult Result = new CdriAsyncResult(callback, state);
            Result.Buffer = Buffer;
            Result.Offset = offset;
            Result.Count = count;
            Result.Position = m_Position;
            m_Position += count;

            RxResults.AddLast(Result);

            switch (m_State)
            {
                case CdriState.Active:
                    ReadRequest(Result.Position, Result.Count);
                    break;
            }

            return Result;
        }

        /// <summary>
        /// Does not wait. It throws unless the read has completed, and the returned count may be
        /// less than the count requested once end of data was signalled.
        /// </summary>
        public override int EndRead(IAsyncResult asyncResult)
        {
            CdriAsyncResult Result = (CdriAsyncResult)asyncResult;
            if (asyncResult.IsCompleted) return Result.CompleteCount;
            throw new System.SystemException("Asynchronous wait read not supported");
        }
        
        /// <summary>
        /// Synchronous reads take only what is already cached, from the same RxCache pending
        /// BeginRead results are filled from. They return 0 when the cache is empty and neither
        /// request data nor move Position.
        /// </summary>
        public override int Read(byte[] Buffer, int offset, int count)
        {
            return ReadCache(Buffer, offset, count);
        }

        /// <summary>
        /// Returns -1 whenever the cache is empty at that moment, not only at end of stream.
        /// </summary>
        public override int ReadByte()
        {
            byte[] b = new byte[1];
            if (ReadCache(b, 0, 1) == 1) return (int)b[0]; 
            return -1;
        }

        #endregion Generic Read API implementation

        #region Write message handling

        /// <summary>
        /// Each chunk gets a native segment, its bytes are copied through UserPtr, and the segment
        /// is posted. The window is checked before each chunk, and the loop returns once TxCache is
        /// empty.
        /// </summary>
        private void Write()
        {
            IntPtr DataPtr;
            IntPtr UserPtr;

            while (TxUnackBytes <= (ulong)DataWindow)
            {
                if (TxCache.Count == 0) return;

                CdriAsyncBuffer Cache = TxCache.First.Value;
                DataPtr = ExternalEntryPoints.WCdriResourceAllocDataSeg(Handle, out UserPtr, Cache.Count);
                Marshal.Copy(Cache.Buffer, Cache.Offset, UserPtr, Cache.Count);
                ExternalEntryPoints.WCdriResourcePost(Handle, DataPtr);
                TxUnackBytes += (ulong)Cache.Count;
                TxCache.Remove(Cache);
            }
        }

        /// <summary>
        /// Acknowledgements are valid only in Active and may not exceed what is outstanding. They
        /// build up in TxAckBytes and complete writes in order once a whole write is covered: with
        /// writes of 100 and 50 bytes, an ack of 120 completes the first and leaves 20, and a later
        /// ack of 30 completes the second.
        /// </summary>
        protected void CdriTxAck(UInt64 Ack)
        {
            if (m_State != CdriState.Active)
            {
                CdriEventError(CdriResult.TxDataAcknowledgeWhileUnreadyError);
                return;
            }

            if (TxUnackBytes < Ack)
            {
                CdriEventError(CdriResult.TxDataAcknowledgeMismatchError);
                return;
            }

            TxUnackBytes -= Ack;

            TxAckBytes += Ack;

            while (TxResults.Count != 0)
            {
                CdriAsyncResult WriteResult = TxResults.First.Value;

                if ((ulong)WriteResult.Count > TxAckBytes) break;

                TxAckBytes -= (ulong)WriteResult.Count;
                TxResults.Remove(WriteResult);
                WriteResult.IsCompleted = true;
            }

            // The acknowledged bytes free window space, so more queued chunks can be posted.
            Write();
        }

        /// <summary>
        /// The state check is left to CdriTxAck.
        /// </summary>
        protected void CdriEventTx(CdriEventDataTx Data)
        {
            CdriTxAck(Data.Ack);
        }

        /// <summary>
        /// Outside Active this is an error; otherwise it only sets TxEmpty, which FlushResource
        /// clears again.
        /// </summary>
        protected void CdriEventTxEmpty()
        {
            if (m_State != CdriState.Active)
            {
                CdriEventError(CdriResult.TxEmptyWhileUnreadyError);
                return;
            }

            TxEmpty = true;
        }
        #endregion Write message handling

        #region Generic Write API implementation

        /// <summary>
        /// Takes the same checks as BeginRead. The count is split into chunk descriptors of at most
        /// DataGrid bytes: 70000 bytes with grid 32768 give 32768, 32768 and 4464. A count of 0
        /// queues no chunk, and its result completes at the next acknowledgement.
        /// </summary>
        public override IAsyncResult BeginWrite(byte[] Buffer, int offset, int count, AsyncCallback callback, object state)
        {
            if (Buffer == null) throw new ArgumentNullException("Buffer");
            if (offset < 0) throw new ArgumentOutOfRangeException(offset.ToString());
            if (count + offset > Buffer.Length) throw new ArgumentException(offset.ToString());
            if (count < 0) throw new ArgumentOutOfRangeException(count.ToString());
            if (count > DataWindow) throw new ArgumentException(count.ToString());
            if (Handle == IntPtr.Zero) throw new ObjectDisposedException(this.ToString());

            CdriAsyncResult Result = new CdriAsyncResult(callback, state);
            Result.Buffer = Buffer;
            Result.Offset = offset;
            Result.Count = count;
            Result.Position = m_Position;
            m_Position += count;
            TxResults.AddLast(Result);

            int MoveBytes;
            int CacheBytes = 0;

            while (CacheBytes < count)
            {
                MoveBytes = count - CacheBytes;
                if (MoveBytes > DataGrid) MoveBytes = DataGrid;
                CdriAsyncBuffer Cache = new CdriAsyncBuffer(Buffer, offset + CacheBytes, MoveBytes);
                TxCache.AddLast(Cache);
                CacheBytes += MoveBytes;
            }

            // When not Active, the chunks wait in TxCache until CdriEventActive posts them.
            if (m_State == CdriState.Active) Write();

            return Result;
        }

        /// <summary>
        /// Does not wait; it throws unless the write has already been acknowledged in full.
        /// </summary>
        public override void EndWrite(IAsyncResult asyncResult)
        {
            CdriAsyncResult Result = (CdriAsyncResult)asyncResult;
            if (asyncResult.IsCompleted) return;
            throw new System.SystemException("Asynchronous wait write not supported");
        }
        
        /// <summary>
        /// Only the asynchronous BeginWrite path is supported; both synchronous writes throw.
        /// </summary>
        public override void Write(byte[] Buffer, int offset, int count)
        {
            throw new System.SystemException("Synchronous write not supported");
        }

        public override void WriteByte(byte value)
        {
            throw new System.SystemException("Synchronous write not supported");
        }
        #endregion Generic Write API implementation
    }

    /// <summary>
    /// File resource whose native open and close events, not Start and Stop, move it between
    /// Unready, Ready and Active. ForceActive is off, so activation follows the open event.
    /// </summary>
    public class CdriFileStream : CdriStream
    {
        string Name;
        System.IO.FileMode Mode;
        System.IO.FileAccess Access;
        bool Opened;

        /// <summary>
        /// The base constructor has just left the state Unready, so setting Address only copies the
        /// bytes. The file is then configured from the encoded name and the mapped access and
        /// disposition, and the grid and window are sent again.
        /// </summary>
        public CdriFileStream(CdriAddr storage, string name, FileMode mode, FileAccess access) :
            base(CDRI_E_TYPE.CDRI_E_TYPE_FILE, CDRI_E_MODE.CDRI_E_MODE_READ_WRITE)
        {
            ForceActive = false;
            Name = name;
            Mode = mode;
            Access = access;
            Address = storage;
            ExternalEntryPoints.WCdriFileConfig(Handle, Address.ToIntPtr(), CdriExternal.EncodeString(name), FileAccessToCdriMode(access), FileModeToCdriDisp(mode));
            SetRx(DataWindow, DataGrid);
        }

        /// <summary>
        /// Identifies the file by Id instead of address and name.
        /// </summary>
        public CdriFileStream(int Id, FileMode mode, FileAccess access) :
            base(CDRI_E_TYPE.CDRI_E_TYPE_FILE, CDRI_E_MODE.CDRI_E_MODE_READ_WRITE)
        {
            ForceActive = false;
            Name = string.Empty;
            Mode = mode;
            Access = access;
            ExternalEntryPoints.WCdriFileConfigDb(Handle, Id, FileAccessToCdriMode(access), FileModeToCdriDisp(mode));
            SetRx(DataWindow, DataGrid);
        }

        /// <summary>
        /// Asks for a native file open; the FILE_OPEN event then calls OnOpen, which makes the
        /// stream Ready and Active.
        /// </summary>
        public override void Open()
        {
            if (Handle == IntPtr.Zero) return;
            ExternalEntryPoints.WCdriFileOpen(Handle);
        }

        /// <summary>
        /// Without a handle it returns before base.Close, so Stop and Dispose do not run.
        /// </summary>
        public override void Close()
        {
            if (Handle == IntPtr.Zero) return;
            ExternalEntryPoints.WCdriFileClose(Handle);
            base.Close();
        }

        public override bool CanSeek
        {
            get { return true; }
        }

        /// <summary>
        /// Asks the native file, unlike the base, which only tests the mode flags.
        /// </summary>
        public override bool CanWrite
        {
            get
            {
                if (Handle == IntPtr.Zero) return false;
                return ExternalEntryPoints.WCdriFileIsWriteable(Handle);
            }
        }

        /// <summary>
        /// Zero-byte requests are skipped, so a 0-count BeginRead sends nothing to the file.
        /// </summary>
        public override void ReadRequest(long Position, int Count)
        {
            if (Handle == IntPtr.Zero) return;
            if (Count == 0) return;
            ExternalEntryPoints.WCdriFileReadAt(Handle, Count, Position);
        }

        /// <summary>
        /// Append and OpenOrCreate both map to OPEN, Create and Truncate both to RECREATE, and Open
        /// and any unlisted value to OPEN_USING_INFO.
        /// </summary>
        private FS_E_FILE_DISPOSITION FileModeToCdriDisp(FileMode mode)
        {
            switch (mode)
            {
                case System.IO.FileMode.Append:
                    return FS_E_FILE_DISPOSITION.FS_E_FILE_DISPOSITION_OPEN;

                case System.IO.FileMode.Create:
                    return FS_E_FILE_DISPOSITION.FS_E_FILE_DISPOSITION_RECREATE;

                case System.IO.FileMode.CreateNew:
                    return FS_E_FILE_DISPOSITION.FS_E_FILE_DISPOSITION_CREATE;

                case System.IO.FileMode.Open:
                    return FS_E_FILE_DISPOSITION.FS_E_FILE_DISPOSITION_OPEN_USING_INFO;

                case System.IO.FileMode.OpenOrCreate:
                    return FS_E_FILE_DISPOSITION.FS_E_FILE_DISPOSITION_OPEN;


                case System.IO.FileMode.Truncate:
                    return FS_E_FILE_DISPOSITION.FS_E_FILE_DISPOSITION_RECREATE;

                default:
                    return FS_E_FILE_DISPOSITION.FS_E_FILE_DISPOSITION_OPEN_USING_INFO;
            }
        }

        /// <summary>
        /// Any value outside Read, Write and ReadWrite maps to NONE.
        /// </summary>
        private CDRI_E_MODE FileAccessToCdriMode(FileAccess access)
        {
            switch (access)
            {
                case System.IO.FileAccess.Read:
                    return CDRI_E_MODE.CDRI_E_MODE_READ;

                case System.IO.FileAccess.Write:
                    return CDRI_E_MODE.CDRI_E_MODE_WRITE;

                case System.IO.FileAccess.ReadWrite:
                    return CDRI_E_MODE.CDRI_E_MODE_READ_WRITE;

                default:
                    return CDRI_E_MODE.CDRI_E_MODE_NONE;
            }
        }

        /// <summary>
        /// File events are handled here first, then every event is passed to the base, which
        /// ignores the file events in its default case.
        /// </summary>
        internal override void EventHandler(IntPtr Ptr, CdriEventDataHead Head)
        {
            switch (Head.Event)
            {
                case WRAP_CDRI_E_EVENT.WRAP_CDRI_E_EVENT_FILE_OPEN:
                    OnOpen((CdriFileEventOpen)Marshal.PtrToStructure(Ptr, typeof(CdriFileEventOpen)));
                    break;

                case WRAP_CDRI_E_EVENT.WRAP_CDRI_E_EVENT_FILE_CLOSE:
                    OnClose((CdriFileEventClose)Marshal.PtrToStructure(Ptr, typeof(CdriFileEventClose)));
                    break;
            }
            base.EventHandler(Ptr, Head);
        }

        /// <summary>
        /// Length comes from the size reported on open. From Unready, CdriEventReady moves to Ready
        /// without a native activate, because ForceActive is off, and CdriEventActive then enters
        /// Active, requests the queued reads again and posts queued writes.
        /// </summary>
        private void OnOpen(CdriFileEventOpen Data)
        {
            SetLength((long)Data.Size);
            Opened = true;
            CdriEventReady();
            CdriEventActive();
        }

        /// <summary>
        /// A non-zero result is an error: RunError if the file had opened, AllocError if it never
        /// did. A zero result is a normal close into Unready, and Opened is cleared either way.
        /// </summary>
        private void OnClose(CdriFileEventClose Data)
        {
            if (Data.Result != 0)
            {
                if (Opened)
                {
                    CdriEventError(CdriResult.RunError);
                }
                else
                {
                    CdriEventError(CdriResult.AllocError);
                }
            }
            else
            {
                CdriEventUnready();
            }
            Opened = false;

        }
    }
}

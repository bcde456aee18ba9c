/*
 * Keeps the per-core state needed to decode a trace: the type layout rules used to size decoded
 * values, the time base, the core name and app version, and the histories of handles and core
 * maps. The internal ...TraceId methods each parse one kind of record and update this state.
 * Handle entries and core maps carry start and stop record indexes, so a lookup answers "what did
 * value X mean at record N". Nested classes resolve, on demand, which core a handle's thread or
 * remote end lives on, crossing cores through channel handles and core maps. WriteFileIntro
 * replays the state that is live at an index as synthetic records, and RecordDeletedToIndex
 * discards closed entries older than an index.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.Windows.Forms;
using System.IO;

using TraceDefs=CommonUtils.DefsGen;
using TracePrintGenerated;

using Wrapper.TracePrint.Descriptors;

namespace     Wrapper.TracePrint
{


public class TraceCoreInfo { 
          /// <summary>
          /// Defaults to 12, the same byte count as the header FileIntroTraceRecord.Store writes
          /// (2+2+4+2+2). ParseTypeSizes sets it back to 12 when the sizes record has an
          /// unrecognised format.
          /// </summary>
          public int                      RecordHeadSize; // Record header Size
          public int RecordCount;
          /// <summary>
          /// Upper bound on any type's alignment, because ComputeTypeAlignment caps at this value.
          /// It defaults to 8 and is replaced by byte 1 of the core type sizes record.
          /// </summary>
          public Int32 Alignment;
          public Boolean BigEndian;
          /// <summary>
          /// Becomes true only when ParseTypeSizes recognises format code 0 or 1.
          /// </summary>
          public Boolean CoreTypesSizeValid;
          /// <summary>
          /// Copy of the raw sizes record, kept so WriteFileIntro can emit it again byte for byte.
          /// </summary>
          private Byte[] CoreTypeSizes;
          /// <summary>
          /// Record index range over which this core applies. The stop index stays at
          /// Int64.MaxValue while the range is open.
          /// </summary>
          public Int64 StartValidityIndex;
          public Int64 StopValidityIndex;
          public TraceCoreInfoLink Link;

                    public Int32 PointerWidth;
                    public Int32 PointerAlignment;
                    /// <summary>
                    /// Indexed by implicit-width code. ParseTypeSizes may replace the entries for
                    /// the 32-bit and 64-bit codes.
                    /// </summary>
                    public Int32[] ImplicitWidth;
                    public Int32[] OrdinalWidth;
                    /// <summary>
                    /// Cache indexed by generated type id. -1 marks an entry that has not been
                    /// computed yet.
                    /// </summary>
                    private Int32[] TypeAlignments;
                    /// <summary>
                    /// Cache indexed by generated type id. -2 marks an entry that has not been
                    /// computed, because -1 is a valid cached result that means the size cannot be
                    /// computed.
                    /// </summary>
                    private Int32[] TypeSizes;
                    
                    /// <summary>
                    /// Handle entries whose stop index has been set, in the order they were closed.
                    /// RecordDeletedToIndex trims this list from the front.
                    /// </summary>
                    private List<HandleInfo> DestroyedHandles = new List<HandleInfo>(256);
                    /// <summary>
                    /// For each handle value, its successive entries in creation order. A value
                    /// that is reused over time gets one entry per lifetime, each with its own
                    /// index range.
                    /// </summary>
                    private Dictionary<Int32,List<HandleInfo>> Handles = new Dictionary<Int32,List<HandleInfo>>(256);

                    /// <summary>
                    /// Only the first time record sets TimeStampSec and TimeStampCount. Later time
                    /// records are ignored.
                    /// </summary>
                    private Boolean TimeStampInited;
                    private UInt32 TimeStampSec;
                    private UInt32 TimeStampCount;
                    private String CoreAppVersion; // Version of TraceApp
                    private String CoreTraceName;
                    
                    /// <summary>
                    /// One lifetime of a handle value: its name, its type, the record range in
                    /// which it applies, and the core that traced it. The thread core and the
                    /// remote core are resolved lazily, and subclasses override how.
                    /// </summary>
                    private class HandleInfo
                    {
                         public Int32 Value;
                         public String Name;
                         public KER_HANDLE_TYPE Type;
                         public Int64 StartValidityIndex;
                         public Int64 StopValidityIndex;
                         public TraceCoreInfo Owner;
                         
                         /// <summary>
                         /// A null value means "not resolved yet". The getters search again on
                         /// every access until a search succeeds.
                         /// </summary>
                         public TraceCoreInfo m_ThreadCore;
                         public TraceCoreInfo m_RemoteCore;

                         
                         
                         /// <summary>
                         /// New entries are open-ended, so StopValidityIndex stays at
                         /// Int64.MaxValue until a destroy or a replacement closes them.
                         /// </summary>
                         public HandleInfo (Int32 Value, KER_HANDLE_TYPE Type, Int64 Index, TraceCoreInfo Core)
                         {
                              this.Value=Value;
                              this.Type=Type;
                              this.Name=String.Empty;
                              this.StartValidityIndex=Index;
                              this.StopValidityIndex=Int64.MaxValue;
                              this.Owner=Core;
                              this.m_ThreadCore=null;
                              this.m_RemoteCore=null;
                         }

                         
                         /// <summary>
                         /// The base type ignores parameter records. HandleRemoteObjectInfo
                         /// overrides this to read its channel and thread ids.
                         /// </summary>
                         public virtual void SetPars(TraceRecord Record)
                         {
                         }

                         
                         /// <summary>
                         /// For an ordinary handle, the thread core is the core whose trace
                         /// declared the handle.
                         /// </summary>
                         protected virtual void SearchThreadCore ()
                         {

                              m_ThreadCore = Owner;

                         }
                         
                         /// <summary>
                         /// The result is cached once it is non-null. A null result is searched for
                         /// again on the next access, so records parsed later can complete the
                         /// resolution.
                         /// </summary>
                         public TraceCoreInfo ThreadCore
                         {
                              get
                              {
                                   if (m_ThreadCore == null)
                                        SearchThreadCore ();

                                   return m_ThreadCore;
                              }
                         }
                         
                         /// <summary>
                         /// The base type leaves the remote core null. Only channels and remote
                         /// objects override this.
                         /// </summary>
                         protected virtual void SearchRemoteCore ()
                         {
                         }
                         
                         public TraceCoreInfo RemoteCore
                         {
                              get
                              {
                                   if (m_RemoteCore == null)
                                        SearchRemoteCore ();
                                   return m_RemoteCore;
                              }
                         }

                         /// <summary>
                         /// Starts a HANDLE_MNG record body with three 32-bit words: handle value,
                         /// handle type and event. The caller appends any event data and then calls
                         /// Store.
                         /// </summary>
                         protected FileIntroTraceRecord AllocRecord (TraceCoreInfo Core, KER_INDEP_CORE_E_TRACE_HANDLE_EVENT Event)
                         {
                              FileIntroTraceRecord R = new FileIntroTraceRecord(Core, KerDefinesTraceIds.HANDLE_MNG);

                              R.W.Write ((UInt32) Value);
                              R.W.Write ((UInt32) Type);
                              R.W.Write ((UInt32) Event);
                              return R;
                         }

                         /// <summary>
                         /// Emits a CREATE record that carries the name, then lets StorePars add
                         /// any type-specific records. Replaying the output therefore recreates the
                         /// entry with its name and parameters.
                         /// </summary>
                         internal void StoreToWriteFileIntro (TraceCoreInfo Core, BinaryWriter W)
                         {
                              FileIntroTraceRecord R;

                              R = AllocRecord (Core, KER_INDEP_CORE_E_TRACE_HANDLE_EVENT.CREATE);

                              R.WriteString (Name);
                              R.Store (W);

                              this.StorePars (Core, W);
                         }
                         
                         /// <summary>
                         /// The base type writes nothing beyond the CREATE record.
                         /// </summary>
                         protected virtual void StorePars (TraceCoreInfo traceCoreInfo, BinaryWriter W)
                         {
                         }
                    }
                    
                    /// <summary>
                    /// Channel handle. Its remote core comes from the core map whose constructor
                    /// found this channel with RemoteId 0 and set RemoteCoreMap.
                    /// </summary>
                    private class HandleMsgBChannelInfo : HandleInfo
                    {
                         public CoreMapInfo RemoteCoreMap;
                         
                         
                         public HandleMsgBChannelInfo(Int32 Value, Int64 Index, TraceCoreInfo Core) : base (Value, KER_HANDLE_TYPE.MSGB_CHANNEL, Index, Core)
                         {
                              this.RemoteCoreMap = null;
                         }
                         
                         /// <summary>
                         /// The remote core stays null until a core map has linked itself to this
                         /// channel.
                         /// </summary>
                         protected override void SearchRemoteCore ()
                         {
                              if (RemoteCoreMap != null)
                                   m_RemoteCore = RemoteCoreMap.Core;
                         }
                    }
                    
                    /// <summary>
                    /// Remote object: it names a channel and a thread by handle value. The remote
                    /// core comes from the channel, and the thread core comes from the thread
                    /// handle looked up on that remote core.
                    /// </summary>
                    private class HandleRemoteObjectInfo : HandleInfo
                    {
                         public Boolean ParsValid;
                         public Int32 ChanId;
                         public Int32 ThreadId;
                         /// <summary>
                         /// Record index of the set-pars record. Both the channel and the thread
                         /// are looked up as they stood at this index.
                         /// </summary>
                         public Int64 ParsIndex;
                         public HandleInfo Chan;
                         public HandleInfo Thread;
                         
                         
                         public HandleRemoteObjectInfo(Int32 Value, Int64 Index, TraceCoreInfo Core) : base (Value, KER_HANDLE_TYPE.MSGB_REMOTE_OBJECT, Index, Core)
                         {
                         }

                         
                         /// <summary>
                         /// ParsValid is cleared first, so a record that lacks either member
                         /// disables resolution even if earlier ids had been read.
                         /// </summary>
                         public override void SetPars(TraceRecord Record)
                         {
                              this.ParsValid = false;
                              // Members are found by path under the first parsed element. A member
                              // that is missing or not an ordinal comes back null through "as".
                              TraceRecordElementStruct Pars = Record.Parser.Elements[0] as TraceRecordElementStruct;
                              TraceRecordElementOrdinal ChanE = Pars.SearchMemberPath("Data.SetPars.MsgBRemoteObject.Chan") as TraceRecordElementOrdinal;
                              TraceRecordElementOrdinal ThreadE = Pars.SearchMemberPath("Data.SetPars.MsgBRemoteObject.Thread") as TraceRecordElementOrdinal;
                              if (ChanE != null && ThreadE != null)
                              {
                                   this.ParsValid = true;
                                   this.ChanId = ChanE.ValueInt;
                                   this.ThreadId = ThreadE.ValueInt;
                                   this.ParsIndex = Record.Index;
                              }
                         }
                         
                         /// <summary>
                         /// The channel is looked up in the owning core at ParsIndex and cached in
                         /// Chan. The remote object then takes over the channel's remote core, and
                         /// stays null while the channel has none.
                         /// </summary>
                         protected override void SearchRemoteCore ()
                         {
                              if (!ParsValid)
                                   return;

                              if (Chan == null)
                              {
                                   Chan = Owner.SearchHandleInfo (ChanId, ParsIndex);

                                   if (Chan == null)
                                        return;
                              }

                              if (Chan.RemoteCore == null) // Backup objects
                                   return;

                              m_RemoteCore = Chan.RemoteCore;
                         }
                    
                         /// <summary>
                         /// ThreadId is searched in the remote core's handles, not the owner's, and
                         /// the result is cached in Thread. The thread's own ThreadCore is used;
                         /// for an ordinary handle that is the core that traced it. Example: a
                         /// channel on core 0 leads to core 3, so thread 12 is looked up in core 3.
                         /// </summary>
                         protected override void SearchThreadCore ()
                         {
                              if (!ParsValid)
                                   return;

                              if (Thread == null)
                              {
                                   if (RemoteCore == null)
                                        return;

                                   Thread = RemoteCore.SearchHandleInfo (ThreadId, ParsIndex);

                                   if (Thread == null)
                                        return;
                              }
                              
                              m_ThreadCore = Thread.ThreadCore;
                         }

                         /// <summary>
                         /// Writes a SET_PARS record with the channel and thread ids only when
                         /// SetPars found both, mirroring what SetPars reads.
                         /// </summary>
                         protected override void StorePars(TraceCoreInfo Core, BinaryWriter W)
                         {
                              if (ParsValid)
                              {
                                   FileIntroTraceRecord R = AllocRecord (Core, KER_INDEP_CORE_E_TRACE_HANDLE_EVENT.SET_PARS);

                                   R.W.Write ((UInt32) this.ChanId);
                                   R.W.Write ((UInt32) this.ThreadId);
                                   R.Store (W);
                              }
                         }
                    }

                    /// <summary>
                    /// One lifetime of a core map: a local core id together with its remote id and
                    /// channel handle, the record range in which it applies, and the core it
                    /// designates.
                    /// </summary>
                    private class CoreMapInfo
                    {
                         public Int32 LocalId;
                         public Int32 RemoteId;
                         public Int32 ChanId;
                         public Int64 StartValidityIndex;
                         public Int64 StopValidityIndex;
                         public TraceCoreInfo Owner;
                         
                         public HandleMsgBChannelInfo Chan;
                         
                         private TraceCoreInfo m_Core;

                         
                         /// <summary>
                         /// Requires the record's first element to contain Data.Create.RemoteId and
                         /// Data.Create.Chan as ordinals, because both are dereferenced without a
                         /// null check.
                         /// </summary>
                         public CoreMapInfo (Int32 LocalId, TraceRecord Record)
                         {
                              TraceRecordElementStruct Pars = Record.Parser.Elements[0] as TraceRecordElementStruct;
                              TraceRecordElementOrdinal RemoteE = Pars.SearchMemberPath("Data.Create.RemoteId") as TraceRecordElementOrdinal;
                              TraceRecordElementOrdinal ChanE = Pars.SearchMemberPath("Data.Create.Chan") as TraceRecordElementOrdinal;

                              this.LocalId = LocalId;
                              this.StartValidityIndex = Record.Index;
                              this.StopValidityIndex = Int64.MaxValue;
                              this.RemoteId = RemoteE.ValueInt;
                              this.ChanId = ChanE.ValueInt;
                              this.Owner = Record.Core;

                              // Only the focus core (id 0) asks the reader for the target core
                              // directly. Other maps get their target later through TopologyCore.
                              if (Owner.Link.CoreId == 0)
                              {
                                   m_Core = Owner.Link.Reader.CoreSearch (LocalId, Record.Index);
                              }
                              
                              // The channel is looked up as it stood at this record. When RemoteId
                              // is 0, the channel is pointed back at this map, so the channel's
                              // RemoteCore resolves to this map's Core.
                              Chan = Owner.SearchHandleInfo (ChanId, Record.Index) as HandleMsgBChannelInfo;
                              if (Chan != null && RemoteId==0)
                              {
                                   Chan.RemoteCoreMap = this;
                              }
                         }
                         
                         /// <summary>
                         /// Ids are printed in hex, two columns wide; the validity range is printed
                         /// in decimal, five columns wide.
                         /// </summary>
                         public override String ToString ()
                         {
                              return String.Format ("MAP   Id:{0,2:x}  Loc:{1,2:x} Rem:{2,2:x}  Validity : {3,5}-{4,5}", Owner.Link.CoreId, LocalId, RemoteId, StartValidityIndex, StopValidityIndex);
                         }

                         /// <summary>
                         /// Writes a zero word, then the local id, the remote id and the channel
                         /// id, each as 32 bits.
                         /// </summary>
                         public void StoreToWriteFileIntro (TraceCoreInfo Core, BinaryWriter W)
                         {
                              FileIntroTraceRecord R = new FileIntroTraceRecord(Core, KerDefinesTraceIds.MSGB_CORE_MAP_ID_MNG);

                              R.W.Write ((UInt32) 0);
                              R.W.Write ((UInt32) LocalId);
                              R.W.Write ((UInt32) RemoteId);
                              R.W.Write ((UInt32) ChanId);

                              R.Store (W);
                         }

                         /// <summary>
                         /// When the target core is unknown, asks the reader to refresh the core
                         /// topology, then returns whatever m_Core holds, which may still be null.
                         /// </summary>
                         public TraceCoreInfo Core
                         {
                              get
                              {
                                   if (m_Core == null)
                                        Owner.Link.Reader.UpdateCoreTopology ();
                                   return m_Core;
                              }
                         }
                         /// <summary>
                         /// Plain access to the target core that never triggers a refresh.
                         /// UpdateCoreTopology uses it to copy targets between maps.
                         /// </summary>
                         public TraceCoreInfo TopologyCore
                         {
                              get
                              {
                                   return m_Core;
                              }
                              set
                              {
                                   m_Core = value ;
                              }
                         }
                    }
                    
                    /// <summary>
                    /// Core maps keyed by local id, each list in creation order. DestroyedCoreMaps
                    /// holds the closed maps in the order they were closed.
                    /// </summary>
                    private  Dictionary<Int32,List<CoreMapInfo>> CoreMaps = new Dictionary<Int32,List<CoreMapInfo>>(16);
                    private  List<CoreMapInfo> DestroyedCoreMaps= new List<CoreMapInfo>(16);




                    /// <summary>
                    /// Builds one record in memory. The body is written through W, and Store
                    /// prefixes a 12-byte header and copies the body out.
                    /// </summary>
                    private class FileIntroTraceRecord
                    {
                         public KerDefinesTraceIds Id;
                         public TraceCoreInfo Core;
                         public MemoryStream Body;
                         public BinaryWriter W;

                         public FileIntroTraceRecord (TraceCoreInfo Core, KerDefinesTraceIds Id)
                         {
                              this.Id = Id;
                              this.Core = Core;
                              this.Body=new MemoryStream(256);
                              this.W = new BinaryWriter(Body);
                         }
                         
                         /// <summary>
                         /// Writes the characters through the writer's default UTF-8 encoding,
                         /// followed by a zero byte terminator. A null string produces only the
                         /// terminator.
                         /// </summary>
                         public void WriteString (String S)
                         {
                              if (S != null)
                              {
                                   char[] C = S.ToCharArray ();

                                   W.Write (C);
                              }
                              W.Write ((Byte) 0);
                         }

                         /// <summary>
                         /// The header fields are: body size, core id, the core's first time count,
                         /// record id, and a zero word. Size and id are truncated to 16 bits.
                         /// </summary>
                         public void Store (BinaryWriter Out)
                         {

                              // Position gives the bytes actually written. GetBuffer can return a
                              // longer array, so only the first Size bytes are copied.
                              Int32 Size = (Int32) Body.Position;
                              Byte[] B = Body.GetBuffer ();

                              Out.Write ((UInt16)(Int32)Size);
                              Out.Write ((UInt16)(Int32)Core.Link.CoreId);
                              Out.Write ((UInt32) Core.TimeStampCount);
                              Out.Write ((UInt16)(Int32)Id);
                              Out.Write ((UInt16)(Int32)0); // Unused field
                              Out.Write (B, 0 , Size);
                              // Closing the writer also closes Body, so a record can be stored
                              // only once.
                              W.Close ();
                         }
                    }

                 /// <summary>
                 /// Defaults give 8-byte maximum alignment, 4-byte pointers, little-endian order
                 /// and a 12-byte record header until a type sizes record arrives.
                 /// </summary>
                 public TraceCoreInfo(TraceCoreInfoLink Link, Int64 aStartValidityIndex)
                 {
                 this.Link=Link;

                 this.StopValidityIndex = Int64.MaxValue;
                 this.StartValidityIndex = aStartValidityIndex;
                 this.BigEndian = false;
                 this.Alignment = 8;
                 this.PointerWidth = 4;
                 this.ImplicitWidth = new Int32[]{0,1,2,4,4};
                 this.OrdinalWidth = new Int32[]{0,4,4,4,4};
                 this.RecordHeadSize = 12;
                 this.CoreTypesSizeValid=false;

                 // The pointer alignment is the smaller of the pointer width and the maximum
                 // alignment: with the defaults, min(4, 8) = 4.
                 this.PointerAlignment = PointerWidth;
                 if (Alignment < PointerAlignment)
                      PointerAlignment = Alignment;

                 // Both caches hold one slot per generated type id and start filled with their
                 // "not computed" markers.
                 TypeAlignments = new Int32[(int)TracePrintGenerated.KerDefinesGeneratedTypes.MAX];
                 for (int i = 0 ; i < TypeAlignments.Length ; i++) TypeAlignments[i] = -1;
                 TypeSizes = new Int32[(int)TracePrintGenerated.KerDefinesGeneratedTypes.MAX];
                 for (int i = 0 ; i < TypeSizes.Length ; i++) TypeSizes[i] = -2;
                 }
                 
                 public override string ToString()
                 {
                      return String.Format ("CORE\tId:{0,2:x}  Validity : {1,5}-{2,5}", Link.CoreId, StartValidityIndex, StopValidityIndex);
                 }

                 /// <summary>
                 /// Type descriptors come from the reader, so all cores read through the same
                 /// reader share them.
                 /// </summary>
                 public TraceDescriptors Descs
                 {
                      get
                      {
                           return this.Link.Reader.Descs;
                      }
                 }
                 
                 /// <summary>
                 /// Byte 0 selects the layout. Format 0 gives only the alignment, in byte 1. Format
                 /// 1 also gives the 32-bit and 64-bit implicit widths, in bytes 4 and 5. Sizes and
                 /// alignments already cached keep the values computed before this call.
                 /// </summary>
                 private void ParseTypeSizes (Byte[] Sizes)
                 {
                      this.CoreTypeSizes = (Byte[]) Sizes.Clone ();
                      switch (CoreTypeSizes[0])
                      {
                           case 0 :
                                      this.Alignment = this.CoreTypeSizes[1];
                                      this.CoreTypesSizeValid = true;
                                      break;
                           case 1 :
                                      this.Alignment = this.CoreTypeSizes[1];
                                      this.CoreTypesSizeValid = true;
                                      this.ImplicitWidth[(int)TraceDefs.TraceImplicitType.IW_32Bits] = this.CoreTypeSizes[4];
                                      this.ImplicitWidth[(int)TraceDefs.TraceImplicitType.IW_64Bits] = this.CoreTypeSizes[5];
                                      break;
                      }
                                   
                      // For any other format code, the header size is forced back to the 12-byte
                      // default.
                      if (!CoreTypesSizeValid)
                      {
                           this.RecordHeadSize=12;
                      }
                 }

                 /// <summary>
                 /// Takes the largest of the implicit width, the pointer alignment (only when the
                 /// type holds a pointer), the ordinal width and the explicit width, then caps the
                 /// result at Alignment. Example: implicit 2, ordinal 4, explicit 0 gives 4, which
                 /// stays 4 under Alignment 8.
                 /// </summary>
                 private Int32 ComputeTypeAlignment (BaseTypeDescriptor Desc)
                 {
                      Int32 A;
                      A = ImplicitWidth[Desc.ImplicitWidth];
                      if ((Desc.ContainsPointer) && (this.PointerAlignment > A))
                           A = this.PointerAlignment;

                      Int32 A2 = OrdinalWidth[Desc.OrdinalWidth];
                      if (A2 > A)
                           A = A2;
                      if (Desc.ExplicitWidth > A)
                           A = Desc.ExplicitWidth;

                      if (A > Alignment)
                           A= Alignment;
                      
                      return A;
                 }

                 /// <summary>
                 /// Computes the alignment on first request and caches it per type id, so each type
                 /// is evaluated once.
                 /// </summary>
                 public Int32 GetTypeAlignment (BaseTypeDescriptor Desc)
                 {
                      Int32 A = TypeAlignments[(int)Desc.Id];
                      
                      if (A == -1)
                      {
                           A = ComputeTypeAlignment (Desc);
                           TypeAlignments[(int)Desc.Id] = A;
                      }
                      
                      return A;
                 }
                 
                 /// <summary>
                 /// Dispatches on the type's contents. Composite kinds recurse through
                 /// GetBaseTypeSize via their descriptors. Strings use their explicit width.
                 /// </summary>
                 private Int32 ComputeBaseTypeSize (BaseTypeDescriptor BT)
                 {
                      switch (BT.Contents)
                      {
                           case TraceDefs.TypeContents.Atomic : return OrdinalWidth[BT.OrdinalWidth];
                           case TraceDefs.TypeContents.String : return BT.ExplicitWidth;
                           case TraceDefs.TypeContents.Float : return ImplicitWidth[BT.ImplicitWidth];
                           case TraceDefs.TypeContents.Pointer : return PointerWidth;
                           case TraceDefs.TypeContents.Structure : return ComputeStructureSize (Descs.GetStructureDesc (BT.Id));
                           case TraceDefs.TypeContents.Union : return ComputeUnionSize (Descs.GetUnionDesc (BT.Id));
                           case TraceDefs.TypeContents.Enumeration : return OrdinalWidth[BT.OrdinalWidth];
                           case TraceDefs.TypeContents.Typedef : return ComputeTypedefSize (Descs.GetTypedefDesc (BT.Id));
                      }
                      
                      // Any content kind not listed above is rejected with NotSupportedException.
                      throw new System.NotSupportedException ();
                 }
                 
                 /// <summary>
                 /// A pointer member counts as the pointer width. Otherwise the member's type size
                 /// is used, and -1 from it is passed on. A fixed array multiplies by its element
                 /// count.
                 /// </summary>
                 private Int32 ComputeUnionMemberSize (UnionMemberDescriptor MD)
                 {
                      Int32 Size = 0;
                      
                      if (MD.IsPointer)
                           Size = PointerWidth;
                      else
                      {
                           Size = this.GetBaseTypeSize (MD.Desc);
                           if (Size == -1)
                                return -1;
                      }
                      

                      if (MD.IsArray)
                      {
                           if (MD.ArraySize == 0)
                                return -1; // Case not managed, contents is equivalent to a pointer
                           Size *= MD.ArraySize;
                      }

                      return Size;
                 }
                 
                 /// <summary>
                 /// The union's size is the largest member size, including the default member. A
                 /// single member whose size cannot be computed makes the whole union -1.
                 /// </summary>
                 private Int32 ComputeUnionSize (UnionDescriptor UD)
                 {
                      Int32 Size = 0;
                      
                      if (UD.DefaultMember != null)
                      {
                           Size = this.ComputeUnionMemberSize (UD.DefaultMember);
                           if (Size == -1)
                                return -1;
                      }

                      foreach (UnionMemberDescriptor MD in UD.Members.Values)
                      {
                           Int32 MSize = this.ComputeUnionMemberSize (MD);
                           if (MSize == -1)
                                return -1;
                           if (MSize > Size)
                                Size=MSize;
                      }
                      return Size;
                 }
                 
                 /// <summary>
                 /// Rounds Offset up to a multiple of Alignment. The compound assignment reads
                 /// Offset before the inner assignment runs. Example: Offset 5, Alignment 4 gives
                 /// 8, then 8 - 0 = 8. Offset 8 gives 11, then 11 - 3 = 8.
                 /// </summary>
                 private void AlignOffset (ref Int32 Offset, Int32 Alignment)
                 {
                      Offset += (Alignment-1);
                      Offset -= (Offset = Offset % Alignment);
                 }
                 
                 /// <summary>
                 /// Lays members out in order, aligning each member's start. The total is not
                 /// padded to the structure's own alignment. Example: int, char, int with 4-byte
                 /// alignment gives offsets 0, 4, 8 and a size of 12.
                 /// </summary>
                 private Int32 ComputeStructureSize (StructureDescriptor SD )
                 {
                      Int32 Size = 0;
                      
                      foreach (StructureMemberDescriptor MD in SD.Members)
                      {
                           Int32 MSize = 0, MAlign;

                           // A pointer member uses the pointer width and pointer alignment,
                           // whatever its pointed type is.
                           if (MD.IsPointer)
                           {
                                MSize = this.PointerWidth;
                                MAlign = PointerAlignment;
                           }
                           else
                           {
                                MSize = this.GetBaseTypeSize (MD.Desc);
                                MAlign=this.GetTypeAlignment (MD.Desc);
                                if (MSize == -1)
                                     return -1;
                           }

                           if (MD.IsArray)
                           {
                                if (MD.ArraySize == 0)
                                     return -1; // Case not managed, contents is equivalent to a pointer
                                MSize *= MD.ArraySize;
                           }
                           
                           AlignOffset (ref Size, MAlign);
                           Size += MSize;
                      }
                      return Size;
                 }
                 
                 /// <summary>
                 /// Same rules as a union member: pointer width or type size, times the element
                 /// count for arrays, with -1 passed on.
                 /// </summary>
                 private Int32 ComputeTypedefMemberSize (TypedefMemberDescriptor MD)
                 {
                      Int32 Size = 0;
                      
                      if (MD.IsPointer)
                           Size = PointerWidth;
                      else
                      {
                           Size = this.GetBaseTypeSize (MD.Desc);
                           if (Size == -1)
                                return -1;
                      }
                      
                      if (MD.IsArray)
                      {
                           if (MD.ArraySize == 0)
                                return -1;
                           Size *= MD.ArraySize;
                      }
                      
                      return Size;
                 }

                 /// <summary>
                 /// Only the first member decides the typedef's size. A typedef with no members
                 /// yields -1.
                 /// </summary>
                 private Int32 ComputeTypedefSize (TypedefDescriptor TD)
                 {
                      Int32 Size = -1 ;
                      
                      foreach (TypedefMemberDescriptor MD in TD.Members)
                      {
                           Size = ComputeTypedefMemberSize (MD);
                           break;
                      }
                      return Size;
                 }

                 /// <summary>
                 /// Computes the size on first request and caches it, including a -1 result, so a
                 /// type that cannot be sized is not recomputed.
                 /// </summary>
                 public Int32 GetBaseTypeSize (BaseTypeDescriptor Desc)
                 {
                      Int32 Size = TypeSizes[(int)Desc.Id];
                      
                      if (Size == -2)
                      {
                           Size = ComputeBaseTypeSize (Desc);
                           TypeSizes[(int)Desc.Id] = Size;
                      }
                      return Size;
                 }

                 /// <summary>
                 /// The parser is locked around the parse, and the first element is taken as the
                 /// binary sizes payload.
                 /// </summary>
                 internal void CoreTypeSizesTraceId (TraceRecord Record)
                 {
                      Record.LockParser();
                      Record.Parser.ParseRecord ();
                      TraceRecordElementBinary BE = Record.Parser.Elements[0] as TraceRecordElementBinary;
                      ParseTypeSizes(BE.Data);
                      Record.UnlockParser();
                 }

                 /// <summary>
                 /// Only the first line of the first parsed element is kept as the app version.
                 /// </summary>
                 internal void CoreAppVersionTraceId (TraceRecord Record)
                 {
                      Record.LockParser();
                      Record.Parser.ParseRecord ();

                      TraceRecordElementMultiLineString S = Record.Parser.Elements[0] as TraceRecordElementMultiLineString;

                      CoreAppVersion = S.Lines [0];
                      Record.UnlockParser();
                 }


                 /// <summary>
                 /// Only the first line is kept. GetHandleName uses it as the prefix for handles
                 /// whose thread runs on this core.
                 /// </summary>
                 internal void CoreTraceNameTraceId (TraceRecord Record)
                 {
                      Record.LockParser();
                      Record.Parser.ParseRecord ();

                      TraceRecordElementMultiLineString S = Record.Parser.Elements[0] as TraceRecordElementMultiLineString;

                      CoreTraceName = S.Lines [0];
                      Record.UnlockParser();
                 }

                 /// <summary>
                 /// The first check skips parsing entirely once a time base exists.
                 /// </summary>
                 internal void TimeTraceId (TraceRecord Record)
                 {
                      if (TimeStampInited)
                           return;
                      
                      Record.LockParser ();
                      Record.Parser.ParseRecord ();
                      
                      TraceRecordElementOrdinal TimeE = Record.Parser.Elements[0] as TraceRecordElementOrdinal;

                      if (TimeE != null && !TimeStampInited)
                      {
                           TimeStampInited = true;
                           TimeStampSec = (UInt32) TimeE.ValueInt;
                           TimeStampCount= Record.Time;
                           
                           if (Link.CoreId == 0) // Only for Focus Core
                           {
                                // The start time is the seconds value minus the record time
                                // divided by 1000. Example: 5000 - 12000 / 1000 = 4988.
                                UInt32 Start = TimeStampSec - (TimeStampCount / 1000);
                                Record.Reader.SetStartTime (Start,Record.Index);
                           }
                      }
                      

                      Record.UnlockParser ();
                 }

                 /// <summary>
                 /// Reads the handle value, event and type from the first element, then dispatches
                 /// on the event. Event values not listed fall through without any change.
                 /// </summary>
                 internal void HandleMngTraceId (TraceRecord Record)
                 {
                      Record.LockParser ();
                      Record.Parser.ParseRecord ();

                      TraceRecordElementStruct Pars = Record.Parser.Elements[0] as TraceRecordElementStruct;

                      TraceRecordElementOrdinal HandleE = Pars.GetMember ("Handle", true) as TraceRecordElementOrdinal;
                      TraceRecordElementEnum EventE = Pars.GetMember ("Event", true) as TraceRecordElementEnum;
                      TraceRecordElementOrdinal TypeE = Pars.SearchMemberPath ("Type") as TraceRecordElementOrdinal;
                      TraceRecordElementString S;

                      switch ((KER_INDEP_CORE_E_TRACE_HANDLE_EVENT) EventE.ValueInt)
                      {
                           case KER_INDEP_CORE_E_TRACE_HANDLE_EVENT.CREATE :
                                S = Pars.SearchMemberPath ("Data.Create.Name") as TraceRecordElementString;
                                HandleCreate (HandleE.ValueInt, (KER_HANDLE_TYPE)TypeE.ValueInt, S.Value, Record);
                                break;
                           case KER_INDEP_CORE_E_TRACE_HANDLE_EVENT.SET_NAME :
                                S = Pars.SearchMemberPath ("Data.SetName.Name") as TraceRecordElementString;
                                HandleSetName (HandleE.ValueInt, (KER_HANDLE_TYPE)TypeE.ValueInt, S.Value, Record);
                                break;
                           case KER_INDEP_CORE_E_TRACE_HANDLE_EVENT.DESTROY :
                                HandleDestroy (HandleE.ValueInt, Record);
                                break;
                           case KER_INDEP_CORE_E_TRACE_HANDLE_EVENT.SET_PARS :
                                HandleSetPars (HandleE.ValueInt, (KER_HANDLE_TYPE)TypeE.ValueInt, Record);
                                break;
                      }
                      Record.UnlockParser ();
                 }

                 
                 /// <summary>
                 /// Closing an entry queues it for removal by RecordDeletedToIndex once records up
                 /// to its stop index are gone.
                 /// </summary>
                 private void HandleSetStopValidityIndex (HandleInfo HI, Int64 Index)
                 {
                      HI.StopValidityIndex = Index;
                      DestroyedHandles.Add (HI);
                 }

                 
                 /// <summary>
                 /// Returns the first entry whose stop index has not passed. Because each entry is
                 /// closed before the next is added, that is the entry in force at Index. Start is
                 /// not checked, so an index before the first entry still returns that entry.
                 /// </summary>
                 private HandleInfo SearchHandleInfoInLink (List<HandleInfo> L , Int64 Index)
                 {
                      for (int i = 0 ; i < L.Count ; i++)
                      {
                           HandleInfo HI = L[i];
                           if (HI.StopValidityIndex >= Index)
                                return HI;
                      }
                      return null;
                 }
                 private HandleInfo SearchHandleInfo (Int32 Value, Int64 Index)
                 {
                      List<HandleInfo> L;

                      if(!Handles.TryGetValue(Value, out L))
                           return null;

                      return SearchHandleInfoInLink (L, Index);
                 }
                 
                 /// <summary>
                 /// Reuses the live entry when its type matches, so SET_NAME and SET_PARS update it
                 /// in place. Otherwise a new entry is added and the last one, if still open, is
                 /// closed at Index-1. Example: handle 5 is a thread from record 100 and becomes a
                 /// channel at record 200, so the thread entry stops at 199.
                 /// </summary>
                 private HandleInfo GetHandleInfo (Int32 Value, KER_HANDLE_TYPE Type, Int64 Index )
                 {
                      List<HandleInfo> L;
                      HandleInfo HI = null ;
                      
                      if(!Handles.TryGetValue(Value, out L))
                      {
                           L = Handles[Value] = new List<HandleInfo> ();
                      }
                      else
                      {
                           HI = SearchHandleInfoInLink (L, Index);
                      }

                      if (HI == null || HI.Type != Type)
                      {
                           switch (Type)
                           {
                                case KER_HANDLE_TYPE.MSGB_CHANNEL : HI = new HandleMsgBChannelInfo (Value, Index, this); break;
                                case KER_HANDLE_TYPE.MSGB_REMOTE_OBJECT : HI = new HandleRemoteObjectInfo (Value, Index, this); break;
                                default : HI = new HandleInfo (Value, Type, Index, this); break;
                           }

                           if (L.Count > 0)
                           {
                                HandleInfo Previous = L[L.Count-1];
                                if (Previous.StopValidityIndex >= Index)
                                     HandleSetStopValidityIndex (Previous, Index-1);
                           }

                           L.Add (HI);
                      }
                      
                      return HI;
                 }

                 private void HandleCreate (Int32 Value, KER_HANDLE_TYPE Type, String Name, TraceRecord Record)
                 {
                      HandleInfo HI = GetHandleInfo (Value, Type, Record.Index);
                      
                      HI.Name=Name;
                 }

                 /// <summary>
                 /// An unknown handle value, or one already closed before this record, is ignored.
                 /// </summary>
                 private void HandleDestroy (Int32 Value, TraceRecord Record)
                 {
                      HandleInfo HI = SearchHandleInfo (Value, Record.Index);

                      if (HI != null)
                      {
                           HandleSetStopValidityIndex (HI, Record.Index);
                      }
                 }

                 private void HandleSetName (Int32 Value, KER_HANDLE_TYPE Type, String Name, TraceRecord Record)
                 {
                      HandleInfo HI = GetHandleInfo (Value, Type, Record.Index);
                      HI.Name=Name;
                 }

                 private void HandleSetPars (Int32 Value, KER_HANDLE_TYPE Type, TraceRecord Record)
                 {
                      HandleInfo HI = GetHandleInfo (Value, Type, Record.Index);

                      HI.SetPars (Record);
                 }


                 /// <summary>
                 /// The value is formatted in decimal through the printer's format provider.
                 /// </summary>
                 private String GetHandleNameNumeric (Int32 Value, TraceRecordPrinter Printer)
                 {
                      return String.Format (Printer, "{0}", Value);
                 }

                 /// <summary>
                 /// Numeric format returns the number directly. Otherwise the handle is resolved as
                 /// of the record being printed. An unknown value of -1 prints as "Kernel", and any
                 /// other unknown value prints as its number.
                 /// </summary>
                 internal String GetHandleName (Int32 Value, TraceRecordPrinter Printer)
                 {
                      if (Printer.ThreadNameFormat == Trace.TraceThreadNameFormat.Numeric)
                           return GetHandleNameNumeric (Value, Printer);

                      HandleInfo HI = SearchHandleInfo (Value, Printer.CurrentFormatedRecord.Index);

                      if (HI == null)
                      {
                           if (Value == -1)
                                return "Kernel";
                           
                           return GetHandleNameNumeric (Value, Printer);
                      }
                      Boolean AddCoreName = false;

                      switch (Printer.ThreadNameFormat)
                      {
                           case  Trace.TraceThreadNameFormat.CoreNameForNonLocal :
                                // A non-local name means the handle was traced by a core other
                                // than the focus core, or is a remote object.
                                AddCoreName = (HI.Owner.Link.CoreId != 0 || HI.Type == KER_HANDLE_TYPE.MSGB_REMOTE_OBJECT);
                                break;
                           case Trace.TraceThreadNameFormat.CoreNameAlways :
                                AddCoreName = true;
                                break;
                      }
                      
                      if (!AddCoreName)
                           return HI.Name;

                      // The prefix is the name of the core the handle's thread runs on, which for
                      // a remote object is found across cores. If that core cannot be resolved,
                      // the bare name is returned.
                      TraceCoreInfo Core = HI.ThreadCore;

                      if (Core == null)
                           return HI.Name;
                      
                      return Core.CoreTraceName + ":" + HI.Name;
                 }


                 private void CoreMapSetStopValidityIndex (CoreMapInfo CoreMap, Int64 Index)
                 {
                      CoreMap.StopValidityIndex = Index;
                      DestroyedCoreMaps.Add (CoreMap);
                 }
                 
                 /// <summary>
                 /// Same rule as SearchHandleInfoInLink: the first map whose stop index has not
                 /// passed.
                 /// </summary>
                 private CoreMapInfo SearchCoreMapInfoInLink (List<CoreMapInfo> L , Int64 Index)
                 {
                      for (int i = 0 ; i < L.Count ; i++)
                      {
                           CoreMapInfo Cmap = L[i];
                           if (Cmap.StopValidityIndex >= Index)
                                return Cmap;
                      }
                      return null;
                 }
                 
                 private CoreMapInfo SearchCoreMapInfo (Int32 LocalId, Int64 Index)
                 {
                      List<CoreMapInfo> L;

                      if(!CoreMaps.TryGetValue(LocalId, out L))
                           return null;
                      
                      return SearchCoreMapInfoInLink (L, Index);
                 }
                 
                 /// <summary>
                 /// A new map for the same local id closes the one still open at Index-1, then is
                 /// appended, keeping each list in creation order.
                 /// </summary>
                 private void CreateCoreMap (Int32 LocalId, TraceRecord Record)
                 {
                      List<CoreMapInfo> L;
                      
                      if(!CoreMaps.TryGetValue(LocalId, out L))
                      {
                           L = CoreMaps[LocalId] = new List<CoreMapInfo> ();
                      }
                      else
                      {
                           CoreMapInfo Previous = SearchCoreMapInfoInLink (L, Record.Index);
                           if (Previous != null)
                                CoreMapSetStopValidityIndex (Previous, Record.Index-1);
                      }
                      
                      CoreMapInfo I = new CoreMapInfo (LocalId, Record);

                      L.Add (I);
                 }
                 
                 /// <summary>
                 /// A delete with no map in force for the local id is ignored.
                 /// </summary>
                 private void DeleteCoreMap (Int32 LocalId, TraceRecord Record)
                 {
                      CoreMapInfo I = SearchCoreMapInfo (LocalId, Record.Index);
                      
                      if (I != null)
                      {
                           CoreMapSetStopValidityIndex (I, Record.Index);
                      }
                 }
                 internal void CoreMapIdMngTraceId (TraceRecord Record)
                 {
                      Record.LockParser ();
                      Record.Parser.ParseRecord ();

                      TraceRecordElementStruct Pars = Record.Parser.Elements[0] as TraceRecordElementStruct;

                      TraceRecordElementOrdinal LocalIdE = Pars.GetMember ("LocalId", true) as TraceRecordElementOrdinal;
                      TraceRecordElementEnum ActionE = Pars.GetMember ("Action", true) as TraceRecordElementEnum;

                      switch ((KER_MSGB_CORE_E_MAP_ID_ACTION) ActionE.ValueInt)
                      {
                           case KER_MSGB_CORE_E_MAP_ID_ACTION.CREATE :
                                // The focus core creates the reader's core before building the
                                // map, because the CoreMapInfo constructor asks the reader for
                                // that core.
                                if (Record.Core.Link.CoreId == 0)
                                     Record.Reader.CoreCreate (LocalIdE.ValueInt);
                                CreateCoreMap (LocalIdE.ValueInt, Record);
                                break;
                           case KER_MSGB_CORE_E_MAP_ID_ACTION.DELETE :
                                if (Record.Core.Link.CoreId == 0)
                                     Record.Reader.CoreDelete (LocalIdE.ValueInt);
                                DeleteCoreMap (LocalIdE.ValueInt, Record);
                                break;
                      }
                      Record.UnlockParser ();
                 }


                 /// <summary>
                 /// Both queues are ordered by close time, so trimming stops at the first entry
                 /// still needed. Example: with stops 50, 80 and 120 queued and Index 100, the
                 /// first two entries are removed.
                 /// </summary>
                 internal void RecordDeletedToIndex (Int64 Index)
                 {
                      while (DestroyedHandles.Count > 0)
                      {
                           HandleInfo HI = DestroyedHandles[0];

                           if (HI.StopValidityIndex < Index)
                           {
                                DestroyedHandles.RemoveAt (0);
                                List<HandleInfo> L;

                                // If the value has no list, the method returns without trimming
                                // the core maps.
                                if (!Handles.TryGetValue(HI.Value, out L))
                                     return;
                                L.Remove (HI);
                                if (L.Count == 0)
                                     Handles.Remove(HI.Value);
                           }
                           else
                                break;
                      }
                      
                      while (DestroyedCoreMaps.Count > 0)
                      {
                           CoreMapInfo M = DestroyedCoreMaps[0];
                           if (M.StopValidityIndex < Index)
                           {
                                DestroyedCoreMaps.RemoveAt (0);
                                List<CoreMapInfo> L;

                                if (!CoreMaps.TryGetValue(M.LocalId, out L))
                                     return;
                                L.Remove (M);
                                if (L.Count == 0)
                                     CoreMaps.Remove(M.LocalId);
                           }
                           else
                                break;
                      }
                 }

                 /// <summary>
                 /// Writes records that rebuild this core's state as of FromIndex: type sizes,
                 /// name, focus-core version and time, then handles and maps live at that index.
                 /// </summary>
                 internal void WriteFileIntro (BinaryWriter W, Int64 FromIndex)
                 {
                      FileIntroTraceRecord R;

                      if (CoreTypeSizes != null)
                      {
                           R = new FileIntroTraceRecord(this, KerDefinesTraceIds.CORE_TYPE_SIZES);
                           R.W.Write (CoreTypeSizes);
                           R.Store (W);
                      }

                      // The app version and time base are written only for the focus core,
                      // matching how TimeTraceId sets the start time.
                      if (Link.CoreId == 0)
                      {
                           if (CoreAppVersion != null)
                           {
                                R = new FileIntroTraceRecord(this, KerDefinesTraceIds.CORE_APP_VERSION);
                                R.WriteString (CoreAppVersion);
                                R.Store (W);
                           }

                           if (TimeStampInited)
                           {
                                // The time record uses the enum's default value as its id.
                                R = new FileIntroTraceRecord(this, default(KerDefinesTraceIds));
                                R.W.Write (TimeStampSec);
                                R.Store (W);
                           }
                      }

                      if (CoreTraceName!= null)
                      {
                           R = new FileIntroTraceRecord(this, KerDefinesTraceIds.CORE_TRACENAME);
                           R.WriteString (CoreTraceName);
                           R.Store (W);
                      }


                      List<HandleInfo> RelatedObjects = new List<HandleInfo> (256);
                      List<HandleInfo> RelatedChannels = new List<HandleInfo> (256);

                      foreach (List<HandleInfo> L in Handles.Values)
                      {
                           for (int i = 0 ; i < L.Count ; i++)
                           {
                                HandleInfo HI = L[i];
                                // Entries are appended in start order, so the first entry starting
                                // at or after FromIndex ends the scan for that value.
                                if (HI.StartValidityIndex >= FromIndex)
                                     break;

                                // Only entries still open after FromIndex are kept. Example: with
                                // FromIndex 500, an entry spanning 200 to MaxValue is written, and
                                // one spanning 10 to 199 is not.
                                if (HI.StopValidityIndex > FromIndex)
                                {
                                     if (HI.Type != KER_HANDLE_TYPE.MSGB_REMOTE_OBJECT)
                                          RelatedChannels.Add (HI);
                                     else
                                          RelatedObjects.Add (HI);
                                }
                           }
                      }
                      // Channels and other handles are written ahead of remote objects, so when
                      // the output is replayed the handles that remote objects refer to appear
                      // first.
                      foreach (HandleInfo HI in RelatedChannels)
                      {
                           HI.StoreToWriteFileIntro (this, W);
                      }
                      foreach (HandleInfo HI in RelatedObjects)
                      {
                           HI.StoreToWriteFileIntro (this, W);
                      }
                      
                      {
                           List<CoreMapInfo> RelatedMaps = new List<CoreMapInfo> (256);

                           foreach (List<CoreMapInfo> L in CoreMaps.Values)
                           {
                                for (int i = 0 ; i < L.Count ; i++)
                                {
                                     CoreMapInfo M = L[i];
                                     if (M.StartValidityIndex >= FromIndex)
                                          break;

                                     if (M.StopValidityIndex > FromIndex)
                                     {
                                          RelatedMaps.Add (M);
                                     }
                                }
                           }

                           foreach (CoreMapInfo M in RelatedMaps)
                           {
                                M.StoreToWriteFileIntro (this, W);
                           }
                      }
                 }

                 /// <summary>
                 /// For each map with a remote id and a channel, finds the core at the channel's
                 /// far end and lets it update its own matching map.
                 /// </summary>
                 internal void UpdateCoreTopology ()
                 {
                      foreach (List<CoreMapInfo> L in CoreMaps.Values)
                      {
                           foreach (CoreMapInfo M in L)
                                if (M.RemoteId != 0 && M.Chan != null)
                                {
                                     TraceCoreInfo Core = M.Chan.RemoteCore;
                                     if (Core != null)
                                          Core.UpdateCoreTopology (M);
                                }
                      }
                 }
                 
                 /// <summary>
                 /// Looks up the map whose local id equals the caller's remote id at the caller's
                 /// start index, and copies the caller's target core into it without triggering a
                 /// refresh.
                 /// </summary>
                 private void UpdateCoreTopology (CoreMapInfo Map)
                 {
                      CoreMapInfo M = SearchCoreMapInfo (Map.RemoteId, Map.StartValidityIndex);
                      if (M != null)
                           M.TopologyCore = Map.TopologyCore;
                 }

          /// <summary>
          /// Exposes the link's core id element.
          /// </summary>
          public TraceRecordElementOrdinal CoreIdAddress { get { return this.Link.CoreIdAddress;}}

}


}

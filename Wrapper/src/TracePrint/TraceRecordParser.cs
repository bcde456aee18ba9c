/*
 * Parses one binary trace record into a tree of elements and caches the results so memory can be
 * reclaimed. TraceRecord holds the raw Body and builds a TraceRecordParser on demand. LockParser
 * pins the parser with a strong reference, and UnlockParser leaves only a weak one, so a parser
 * that has not been collected can be reused. The parser reads the header, then walks the body
 * creating elements chosen by the descriptor's ContentsType. It then repeats union and
 * offset-pointer passes until no element raises a flag, and finally collects address elements for
 * FillAddressess. Nested sub-streams are entered and left through stacks that save the stream, the
 * reader and both position bases.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using TracePrintGenerated;
using Wrapper.Trace;
using CommonUtils.DefsGen;


namespace Wrapper.TracePrint {
  public class TraceRecord : TraceRecordBase, IDisposable {
    /// <summary>
    /// Index is set once in the constructor from the owning reader's NextIndex.
    /// </summary>
    public long Index;
    // корневой порядковый номер записи в последовательности записей в трейс-файле
    public int Len;
    // длина записи

    private TraceStreamReader m_Reader;
    public TraceStreamReader Reader { get { return m_Reader; } }

    public TraceCoreInfo Core;
    // ядро трейса того, из которого получена запись

    public TraceRecord(TraceStreamReader Owner) {
      m_Reader = Owner;
      Index = Owner.NextIndex;
    }

    #region форматирование времени
    /// <summary>
    /// Time is printed relative to the owning reader's StartTime, so records from one reader share
    /// the same zero point.
    /// </summary>
    public string FormatTime(TracePrintTimeFormat Format) {
      return TraceTimePrint.FormatTraceTime(Time, m_Reader.StartTime, Format);
    }
    #endregion
    public TraceRecordParser Parser {
      get {
        return m_Parser;
      }
    }
    private TraceRecordParser m_Parser;

    private WeakReference WeakParser;
    /// <summary>
    /// Restores the strong parser reference from the weak one while the parser is still alive; once
    /// it has been collected, the weak reference is dropped so LockParser creates a fresh parser.
    /// </summary>
    private void GetWeakParser() {
      if (WeakParser != null) {
        m_Parser = WeakParser.Target as TraceRecordParser;
        if (m_Parser == null) {
          WeakParser = null;
        }
      }
    }

    private WeakReference WeakLines;
    /// <summary>
    /// Returns the cached lines, or null once the garbage collector has reclaimed them, in which
    /// case the weak reference is also cleared.
    /// </summary>
    private string[] GetWeakLines() {
      string[] Lnes = null;
      if (WeakLines != null) {
        Lnes = WeakLines.Target as string[];
        if (Lnes == null) {
          WeakLines = null;
        }
      }
      return Lnes;
    }


    public TraceRecordPrintNode TopNode { get { return m_TopNode; } }
    private TraceRecordPrintNode m_TopNode;

    private WeakReference WeakTopNode;
    private void GetWeakTopNode() {
      if (WeakTopNode != null) {
        m_TopNode = WeakTopNode.Target as TraceRecordPrintNode;
        if (m_TopNode == null) {
          WeakTopNode = null;
        }
      }
    }

    /// <summary>
    /// Must be called before Parser, GetLines or the internal FillAddressess are used, because
    /// m_Parser is null whenever the parser is unlocked.
    /// </summary>
    internal void LockParser() {
      GetWeakParser();
      if (m_Parser == null) {
        m_Parser = new TraceRecordParser(this);
        WeakParser = new WeakReference(m_Parser);
      }
    }
    /// <summary>
    /// Drops only the strong reference; WeakParser is kept, so a later LockParser reuses the same
    /// parse results if the parser has not been collected.
    /// </summary>
    internal void UnlockParser() {
      m_Parser = null;
    }

    public override void FillAddresses() {
      LockParser();
      // One slot per address kind; KerDefinesTraceAddresses.MAX serves as the count of kinds.
      AddressCollection[] Addresses = new AddressCollection[(int)KerDefinesTraceAddresses.MAX];
      for (int i = 0; i < (int)KerDefinesTraceAddresses.MAX; i++) {
        Addresses[i] = new AddressCollection();
      }
      Parser.ParseRecord();
      Parser.FillAddressess(Addresses);
      UnlockParser();
      this.Addresses = Addresses;
    }
    /// <summary>
    /// Uses the caller's array as scratch space, since the parser resets and fills it, then
    /// deep-copies every slot into this record so the caller can reuse the array. A slot with Count
    /// 0 comes back from the parser with a null Addr, so the copy is skipped and an empty array is
    /// stored. Requires the parser to be locked.
    /// </summary>
    internal void FillAddressess(AddressCollection[] Addresses) {
      Parser.ParseRecord();
      Parser.FillAddressess(Addresses);
      this.Addresses = new AddressCollection[Addresses.Length];
      for (int i = 0; i < Addresses.Length; i++) {
        AddressCollection NA = new AddressCollection();
        NA.Count = Addresses[i].Count;
        NA.Addr = new TraceRecordElementBaseType[NA.Count];
        if (NA.Count > 0) {
          Array.Copy(Addresses[i].Addr, NA.Addr, Addresses[i].Count);
        }
        this.Addresses[i] = NA;
      }
    }

    /// <summary>
    /// Lines are cached weakly and rebuilt only after collection. A surviving top node is reused;
    /// otherwise a new one is created and the printer formats the record, presumably into TopNode.
    /// The strong node reference is cleared afterwards, so the node and the lines stay alive only
    /// while something else holds them. Requires a locked parser.
    /// </summary>
    public string[] GetLines(TraceRecordPrinter Printer) {
      Parser.ParseRecord();
      string[] Lnes = GetWeakLines();
      if (Lnes == null) {
        GetWeakTopNode();
        if (m_TopNode == null) {
          m_TopNode = new TraceRecordPrintNode(null);
          WeakTopNode = new WeakReference(m_TopNode);
          Printer.FormatRecord(this);
        }
        Lnes = m_TopNode.ToArray();
        WeakLines = new WeakReference(Lnes);
        m_TopNode = null;
      }
      return Lnes;
    }

    public void Dispose() {
    }
    /// <summary>
    /// Null when the record has no core attached; FillAddressess then leaves the CoreId slot empty.
    /// </summary>
    public TraceRecordElementOrdinal CoreIdAddress {
      get {
        if (Core != null) {
          return Core.CoreIdAddress;
        } else {
          return null;
        }
      }
    }
  }

  public class TraceRecordParser : ITraceRecordElementOwner {
    /// <summary>
    /// These four stacks save the outer stream state while a nested sub-stream is being parsed;
    /// they are created on the first nesting.
    /// </summary>
    Stack<MemoryStream> m_StreamsStack;
    Stack<BinaryReader> m_ReadersStack;
    Stack<Int64> m_AlignmentBasePositionsStack;
    Stack<Int64> m_OffsetPointerBaseStack;

    MemoryStream m_Stream;
    TraceRecord m_Record;
    public List<TraceRecordElementBase> Elements {
      get {
        return m_Elements;
      }
    }
    BinaryReader m_Reader;
    public TraceRecordParser Parser {
      get { return this; }
    }
    private Exception m_ParseException;

    /// <summary>
    /// Elements can only raise this flag, never clear it through the setter; ParseRecord clears the
    /// field itself before each pass, so a flag raised during a pass signals more work.
    /// </summary>
    public bool ContainsUnion {
      get {
        return m_ContainsUnion;
      }
      set {
        if (value) {
          m_ContainsUnion = true;
        }
      }
    }
    public bool ContainsOffsetPointer {
      get {
        return m_ContainsOffsetPointer;
      }
      set {
        if (value) {
          m_ContainsOffsetPointer = true;
        }
      }
    }
    /// <summary>
    /// Start of the current top-level element; offset-pointer targets are measured from here.
    /// </summary>
    long OffsetPointerBase;
    long AlignmentBasePosition;
    public TraceRecordElementBase ElementWithException;
    bool Parsed; // указывает, что метод ParseRecord уже вызывался
    List<TraceRecordElementBase> m_Elements;
    bool m_ContainsUnion;
    bool m_ContainsOffsetPointer;

    public TraceRecord Record {
      get { return m_Record; }
    }
    public TraceStreamReader Reader {
      get {
        return m_Record.Reader;
      }
    }
    public Exception ParseException {
      get {
        return m_ParseException;
      }
    }
    public TraceRecordParser(TraceRecord Rec) {
      m_Record = Rec;
      // The stream covers the whole Body, header included; BodyOffset skips the header later.
      m_Stream = new MemoryStream(m_Record.Body);
      m_Reader = new BinaryReader(m_Stream);
      m_Elements = new List<TraceRecordElementBase>();
      m_ParseException = null;
    }
    /// <summary>
    /// Skips the first four bytes, then reads the time as a UInt32 at offset 4 and the id as an
    /// Int16 at offset 8. For service ids, the record is handed to the core so it can update its
    /// state, for example type sizes or trace name. Exceptions from those handlers are discarded,
    /// so header parsing still completes.
    /// </summary>
    public void ParseHead() {
      if (Record.Core.CoreTypesSizeValid) {
        m_Stream.Seek(4, SeekOrigin.Begin);
        m_Record.Time = m_Reader.ReadUInt32();
        m_Record.Id = m_Reader.ReadInt16();
      } else {
        m_Stream.Seek(4, SeekOrigin.Begin);
        m_Record.Time = m_Reader.ReadUInt32();
        m_Record.Id = m_Reader.ReadInt16();
      }

      try {
        switch ((KerDefinesTraceIds)Record.Id) {
          case KerDefinesTraceIds.CORE_TYPE_SIZES:
            Record.Core.CoreTypeSizesTraceId(Record);
            break;
          case KerDefinesTraceIds.CORE_APP_VERSION:
            Record.Core.CoreAppVersionTraceId(Record);
            break;
          case KerDefinesTraceIds.CORE_TRACENAME:
            Record.Core.CoreTraceNameTraceId(Record);
            break;
          case KerDefinesTraceIds.TIME:
            Record.Core.TimeTraceId(Record);
            break;
          case KerDefinesTraceIds.MSGB_CORE_MAP_ID_MNG:
            Record.Core.CoreMapIdMngTraceId(Record);
            break;
          case KerDefinesTraceIds.HANDLE_MNG:
            Record.Core.HandleMngTraceId(Record);
            break;
        }
      } catch {
      }
    }
    public KerDefinesTraceIds TraceId {
      get { return (KerDefinesTraceIds)m_Record.Id; }
    }
    public TraceDescriptors Descs {
      get {
        return Reader.Descs;
      }
    }
    public TraceIdDescriptor TraceIdDesc { get { return Descs[TraceId]; } }

    /// <summary>
    /// Refers to the current stream, which is the sub-stream while one is active.
    /// </summary>
    public bool EndOfStream {
      get {
        return m_Stream.Length == m_Stream.Position;
      }
    }
    /// <summary>
    /// The alignment base is set at the body start, so field alignment is computed relative to the
    /// body and not to the header.
    /// </summary>
    private void SetBody() {
      m_Stream.Seek(BodyOffset, SeekOrigin.Begin);
      SetAlignmentBase();
    }
    public Int32 BodyOffset {
      get {
        return m_Record.Core.RecordHeadSize;
      }
    }
    public Int32 BodySize {
      get {
        return m_Record.Body.Length - m_Record.Core.RecordHeadSize;
      }
    }
    public Int64 Position {
      get { return m_Stream.Position; }
      set {
        m_Stream.Seek(value, SeekOrigin.Begin);
      }
    }
    public void SetAlignmentBase() {
      AlignmentBasePosition = Position;
    }

    /// <summary>
    /// Выравнивает данные по заданному типу
    /// </summary>
    /// <remarks>
    /// Этот метод вызывается только тогда, когда объявляется новый тип, а не в случае 
    /// использования существующего объявленного. 
    /// Таким образом следует учитывать, что нельзя объявить массив
    /// с элементов типа "Основание выравнивания" - выравнивание не произойдёт. 
    /// Чтобы всё работало - типы типа "Основание выравнивания" должны быть явно объявлены как 
    /// основание выравнивания.
    /// Как правило это выполняется с помощью определения "char Fake[0]" в массиве объявлений.
    /// </remarks>
    internal void AlignStream(TraceRecordElementBaseType T) {
      // Alignment is relative to AlignmentBasePosition. Example: position 13 with base 8 gives
      // offset 5; with an alignment of 4, mod is 1, so 3 bytes are skipped and the offset becomes
      // 8. An offset that is already a multiple of the alignment skips nothing.
      long stream_pos = Position - AlignmentBasePosition;
      int align = T.GetTypeAlignment();
      int mod = (int)(stream_pos % align);
      if (mod > 0) {
        Skip(align - mod);
      }
    }
    public byte[] ReadByteArray(int Len) {
      // -1 means the rest of the current stream; for example, length 20 at position 12 reads 8
      // bytes.
      if (Len == -1) {
        Len = (int)m_Stream.Length;
        Len -= (int)m_Stream.Position;
      }
      return m_Reader.ReadBytes(Len);
    }
    public byte ReadByte() {
      return m_Reader.ReadByte();
    }
    public sbyte ReadSByte() {
      return m_Reader.ReadSByte();
    }
    public Int16 ReadInt16() {
      return m_Reader.ReadInt16();
    }
    public UInt16 ReadUInt16() {
      return m_Reader.ReadUInt16();
    }

    public Int32 ReadInt32() {
      return m_Reader.ReadInt32();
    }
    public UInt32 ReadUInt32() {
      return m_Reader.ReadUInt32();
    }

    public Int64 ReadInt64() {
      return m_Reader.ReadInt64();
    }
    public UInt64 ReadUInt64() {
      return m_Reader.ReadUInt64();
    }

    public void SkipToEnd() {
      m_Stream.Seek(0, SeekOrigin.End);
    }
    /// <summary>
    /// Seeks relative to the current position; a MemoryStream accepts a position past the end, and
    /// later reads then hit end of stream.
    /// </summary>
    public void Skip(int offset) {
      m_Stream.Seek(offset, SeekOrigin.Current);
    }
    public void SkipByte() {
      Skip(1);
    }
    public void AddToReader() {
      m_Record.Reader.Add(this);
    }
    /// <summary>
    /// Message records open with a message-head element, and any unlisted contents type is read as
    /// raw binary.
    /// </summary>
    TraceRecordElementBase GetFirstElement(TraceIdDescriptor Desc) {
      TraceRecordElementBase TE;
      switch (Desc.ContentsType) {
        case TraceRecordContentsType.TraceRecordBinary:
          TE = new TraceRecordElementBinary(this);
          break;
        case TraceRecordContentsType.TraceRecordMultiLineString:
          TE = new TraceRecordElementMultiLineString(this);
          break;
        case TraceRecordContentsType.TraceRecordMessage:
        case TraceRecordContentsType.TraceRecordOldMessage:
          TE = new TraceRecordElementMessageHead(this);
          break;
        case TraceRecordContentsType.TraceRecordType:
          TE = TraceRecordElementBaseType.GetNewTypeElement(this, Desc.GenTypeId);
          break;
        case TraceRecordContentsType.TraceRecordOldInformationElement:
          TE = new TraceRecordElementIE(this);
          break;
        default:
          TE = new TraceRecordElementBinary(this);
          break;
      }
      return TE;
    }
    /// <summary>
    /// Used for every element after the first: message bodies continue as information elements, old
    /// messages as binary, and multi-line strings fall to the binary default.
    /// </summary>
    TraceRecordElementBase GetNextElement(TraceIdDescriptor Desc) {
      TraceRecordElementBase TE;
      switch (Desc.ContentsType) {
        case TraceRecordContentsType.TraceRecordOldMessage:
          TE = new TraceRecordElementBinary(this);
          break;
        case TraceRecordContentsType.TraceRecordType:
          TE = TraceRecordElementBaseType.GetNewTypeElement(this, Desc.GenTypeId);
          break;
        case TraceRecordContentsType.TraceRecordOldInformationElement:
        case TraceRecordContentsType.TraceRecordMessage:
          TE = new TraceRecordElementIE(this);
          break;
        default:
          TE = new TraceRecordElementBinary(this);
          break;
      }
      return TE;
    }
    /// <summary>
    /// Runs once per parser; Parsed is set in finally, so a failed parse is not retried and
    /// ParseException keeps the error.
    /// </summary>
    public void ParseRecord() {
      if (Parsed) {
        return; // повторный вызов бессмысленен...
      }
      try {
        TraceRecordElementBase Element;
        TraceIdDescriptor Desc = Descs[TraceId];
        Element = GetFirstElement(Desc);
        // Called after GetFirstElement, so a failing descriptor lookup or element creation happens
        // before the stream is moved.
        SetBody(); // перевести потоки в тело записи

        do { // парсим
          // Each top-level element gets its own offset-pointer base at its start position.
          Parser.SetOffsetPointerBase();
          Element.Parse();
          if (Element.ContainsUnion) {
            // The parser flag is cleared before the element resolves its own unions, so any flag
            // raised during that pass means further work for the passes below.
            m_ContainsUnion = false;
            Element.ParseUnions();
          }
          if (Element.ContainsOffsetPointer) {
            m_ContainsOffsetPointer = false;
            Element.ParseOffsetPointers();
          }

          // The body is fully consumed, so no further element is created.
          if (m_Reader.BaseStream.Position >= m_Reader.BaseStream.Length) {
            break;
          }
          Element = GetNextElement(Desc);
        } while (Element != null);

        // Repeats until a full pass over Elements raises no new union flag; offset pointers are
        // then resolved in the same way.
        while (ContainsUnion) {
          m_ContainsUnion = false;
          foreach (TraceRecordElementBase el in Elements) {
            if (el.ContainsUnion) {
              el.ParseUnions();
            }
          }
        }
        while (ContainsOffsetPointer) {
          m_ContainsOffsetPointer = false;
          foreach (TraceRecordElementBase el in Elements) {
            if (el.ContainsOffsetPointer) {
              el.ParseOffsetPointers();
            }
          }
        }
        // A descriptor TraceAddress of MAX means the record declares no address, so no element is
        // registered.
        if (Desc.TraceAddress != KerDefinesTraceAddresses.MAX) {
          foreach (TraceRecordElementBase E in Elements) {
            TraceRecordElementBaseType T = E as TraceRecordElementBaseType;
            if (T != null) {
              AddAddress(Desc.TraceAddress, T);
            }
          }
        }
      } catch (Exception E) {
        // The error is stored instead of thrown; elements parsed before the failure remain in
        // Elements.
        m_ParseException = E;
      } finally {
        Parsed = true;
      }
    }
    /// <summary>
    /// Created on the first AddAddress; each address kind keeps its elements in the order they were
    /// added.
    /// </summary>
    SortedList<KerDefinesTraceAddresses, List<TraceRecordElementBaseType>> m_Addresses;
    /// <summary>
    /// Добавляет новый объект из числа ассоциированных с этой записью трейса. 
    /// </summary>
    /// <param name="Adr">Значение адреса</param>
    internal void AddAddress(KerDefinesTraceAddresses Adr, TraceRecordElementBaseType E) {
      if (m_Addresses == null) {
        m_Addresses = new SortedList<KerDefinesTraceAddresses, List<TraceRecordElementBaseType>>();
      }
      List<TraceRecordElementBaseType> Addrs;
      if (!m_Addresses.TryGetValue(Adr, out Addrs)) {
        Addrs = new List<TraceRecordElementBaseType>();
        m_Addresses.Add(Adr, Addrs);
      }
      Addrs.Add(E);
    }
    /// <summary>
    /// Every slot is reset first. The CoreId slot then receives the core's address, and explicitly
    /// declared addresses fill their own slots. Address must hold a slot for each key used,
    /// normally KerDefinesTraceAddresses.MAX entries.
    /// </summary>
    public void FillAddressess(AddressCollection[] Address) {
      for (int i = 0; i < Address.Length; i++) {
        Address[i].Count = 0;
        Address[i].Addr = null;
      }
      // ядро
      if (Record.CoreIdAddress != null) {
        Address[(int)KerDefinesTraceAddresses.CoreId].Addr = new TraceRecordElementBaseType[1];
        Address[(int)KerDefinesTraceAddresses.CoreId].Addr[0] = Record.CoreIdAddress;
        Address[(int)KerDefinesTraceAddresses.CoreId].Count = 1;
      }

      // адреса объявлены явно
      if (m_Addresses != null) {
        foreach (KeyValuePair<KerDefinesTraceAddresses, List<TraceRecordElementBaseType>> KV in m_Addresses) {
          if (KV.Value != null) {
            Address[(int)KV.Key].Addr = new TraceRecordElementBaseType[KV.Value.Count];
            int i = 0;
            foreach (TraceRecordElementBaseType T in KV.Value) {
              TraceRecordElementBase TE = T;
              while (TE is TraceRecordElementTypedef) {
                TE = TE.Elements[0];
              }
              Address[(int)KV.Key].Addr[i] = T;
              i++;
              Address[(int)KV.Key].Count++;
            }
          }
        }
      }
    }
    #region Вложенные подпотоки
    /// <summary>
    /// Consumes Len bytes from the current stream, so after ResetSubStream the outer stream is
    /// already positioned past them.
    /// </summary>
    internal void SetSubStream(int Len) {
      byte[] SubStream = m_Reader.ReadBytes(Len);
      SetSubStream(SubStream);
    }
    /// <summary>
    /// Saves the current stream, reader and both bases, then parses the given bytes as a new stream
    /// whose alignment and offset-pointer bases start at 0. Each call must be paired with
    /// ResetSubStream.
    /// </summary>
    internal void SetSubStream(byte[] SubStream) {
      if (m_AlignmentBasePositionsStack == null) {
        m_StreamsStack = new Stack<MemoryStream>();
        m_ReadersStack = new Stack<BinaryReader>();
        m_AlignmentBasePositionsStack = new Stack<Int64>();
        m_OffsetPointerBaseStack = new Stack<long>();
      }
      m_StreamsStack.Push(m_Stream);
      m_ReadersStack.Push(m_Reader);
      m_AlignmentBasePositionsStack.Push(AlignmentBasePosition);
      m_OffsetPointerBaseStack.Push(OffsetPointerBase);
      m_Stream = new MemoryStream(SubStream);
      m_Reader = new BinaryReader(m_Stream);
      AlignmentBasePosition = 0;
      OffsetPointerBase = 0;
    }
    /// <summary>
    /// Restores the state saved by the most recent SetSubStream; calls nest like a stack and must
    /// follow a matching SetSubStream.
    /// </summary>
    internal void ResetSubStream() {
      m_Stream = m_StreamsStack.Pop();
      m_Reader = m_ReadersStack.Pop();
      AlignmentBasePosition = m_AlignmentBasePositionsStack.Pop();
      OffsetPointerBase = m_OffsetPointerBaseStack.Pop();
    }
    #endregion
    #region Устанавливает базу для элемента OFFSET-POINTER
    public void SetOffsetPointerBase() {
      OffsetPointerBase = Position;
    }
    /// <summary>
    /// Position is relative to the current element's base; for example, base 24 and Pos 10 move the
    /// stream to 34.
    /// </summary>
    internal void SetOffsetPointerPosition(int Pos) {
      Position = OffsetPointerBase + Pos;
    }
    #endregion
    #region Обработка размера записи, определяемой элементом WHOLE_SIZE
    /// <summary>
    /// Furthest position recorded so far; it starts at 0, StoreBoundary only ever increases it, and
    /// SetBoundary jumps the stream there.
    /// </summary>
    Int64 m_Boundary;
    internal void StoreBoundary() {
      if (m_Boundary < Position) {
        m_Boundary = Position;
      }
    }
    internal void SetBoundary() {
      Position = m_Boundary;
    }
    #endregion
  }
}

/*
 * Coordinates the trace side of the program: a stream reader that parses and holds the records, a
 * printer that formats them, and descriptors that formatters are registered into. Bytes arrive
 * either online through OnlineTrace or from files chosen in a dialog. Each parsed record is added
 * to the reader and the attached child views are then told about it. While online, record bodies
 * can also be copied into a rotating series of traceNNNN.bin files. Preferences read from XML
 * control that copying, the memory cap and the number formats, and they stay null until
 * LoadSettings runs, so Init must come before calls that read them, such as OnConnect.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;

using CommonUtils;
using Wrapper;
using Wrapper.Trace;

namespace Wrapper.TracePrint {
    public class TraceMain {
        /// <summary>
        /// Parses incoming streams and also stores the parsed records; Records and GetOnlineReader
        /// hand out this same instance.
        /// </summary>
        private TraceStreamReader Reader;
        
        private TraceDescriptors Descs;
        
        /// <summary>
        /// Copies online record bodies into the file named by m_CircName; a null writer means no
        /// copy is being written.
        /// </summary>
        private BinaryWriter OnlineTraceWriter;
        /// <summary>
        /// Running byte size of the current copy file, kept here so the rotation check needs no
        /// stream query.
        /// </summary>
        private long OnlineTraceWriterLength;
        private string m_CircName;

        public TraceRecordPrinter Printer { get; set; }
        
        private string m_IniFileName;
        public string IniFileName {
            get {
                return (m_IniFileName);
            }
            set {
                m_IniFileName = value;
            }
        }

        private bool m_OfflineTrace;
        public bool OfflineTrace {
            get {
                return (m_OfflineTrace);
            }
        }

        TraceMainPref m_Preferences;
        public TraceMainPref Preferences {
            get {
                return (m_Preferences);
            }
        }

        public Wrapper.Trace.ITraceRecordsContainer Records {
            get {
                return (Reader);
            }
        }

        public TraceNumFormat NumFormat {
            get {
                return (Printer.NumFormat);
            }
            set {
                Printer.NumFormat = value;
            }
        }

        public TraceThreadNameFormat ThreadNameFormat {
            get {
                return (Printer.ThreadNameFormat);
            }
            set {
                Printer.ThreadNameFormat = value;
            }
        }

        /// <summary>
        /// Child views that are notified when records are added or cleared, when the mode changes,
        /// and when the selected record changes.
        /// </summary>
        List<Wrapper.Trace.ITraceChild> m_Childs = new List<Wrapper.Trace.ITraceChild>();

        /// <summary>
        /// Each helper gets a reference back to this instance. The ten address groups built here
        /// are the shared buffer that PrintRecord refills.
        /// </summary>
        public TraceMain() {
            Reader = new TraceStreamReader(this);
            Printer = new TraceRecordPrinter(this);
            Descs = new TraceDescriptors(this);
            
            OnlineTraceWriter = null;

            m_Address = new AddressCollection[10];
            for (Int32 i = 0; i < 10; i++) {
                m_Address[i] = new AddressCollection();
            }

            m_Lines = null;

            // The registrar is created only for what its constructor does: it finds module
            // registrars and installs their formatters into Descs.
            new TracePrintRegistrar(Descs);
        }


        /// <summary>
        /// A new connection discards the held trace only if the flush preference is set, and it
        /// always leaves offline mode.
        /// </summary>
        public void OnConnect() {
            if (Preferences.m_FlushAfterConn) {
                Reader.ClearWholeStream();
            }
            m_OfflineTrace = false;
        }

        /// <summary>
        /// Clears all held trace and then loads settings, which also reopens the copy file and
        /// applies the memory cap.
        /// </summary>
        public void Init() {
            Reader.ClearWholeStream();
            
            m_OfflineTrace = false;

            LoadSettings();
        }

        public void ReactivateOnlineTrace() {
            Init();
        }

        public void ClearRecords() {
            Reader.ClearRecordsOnly();
            // Refreshes the memory display so it reflects the cleared records.
            ShowMemUsed();
        }

        AddressCollection[] m_Address;
        public AddressCollection[] Address {
            get {
                return (m_Address);
            }
        }

        String[] m_Lines;
        public String[] Lines {
            get {
                return (m_Lines);
            }
        }

        public Int32 LinesCount {
            get {
                if (m_Lines != null) {
                    return (m_Lines.Length);
                } else {
                    return (0);
                }
            }
        }

        public void SetDump(Int32 head, Int32 tail, Int32 row) {
            Printer.SetDump(head, tail, row);
        }

        /// <summary>
        /// RecBase must be a TraceRecord. The results go into the shared m_Address and m_Lines, so
        /// callers read Address and Lines after the call, and each call overwrites the previous
        /// record's output. The parser lock is held across both steps.
        /// </summary>
        public void PrintRecord(TraceRecordBase RecBase, bool PrintReq, bool GetAddresses) {
            Wrapper.TracePrint.TraceRecord Rec = RecBase as Wrapper.TracePrint.TraceRecord;
            Rec.LockParser();
            
            if (GetAddresses) {
                Rec.FillAddressess(m_Address);
            }
            
            if (PrintReq) {
                m_Lines = Rec.GetLines(Printer);
            }

            Rec.UnlockParser();
        }

        public void AddTraceChild(Wrapper.Trace.ITraceChild child) {
            // The child is initialized with this instance before it starts receiving
            // notifications.
            child.Init(this);
            m_Childs.Add(child);
        }

        public void RemoveTraceChild(Wrapper.Trace.ITraceChild child) {
            m_Childs.Remove(child);
        }

        void AddChildRecords() {
            foreach (Wrapper.Trace.ITraceChild CS in m_Childs) {
                CS.AddRecords();
            }
        }

        void ClearChildRecords() {
            foreach (Wrapper.Trace.ITraceChild CS in m_Childs) {
                CS.ClearRecords();
            }
        }

        public void OnRecordsCleared() {
            ClearChildRecords();
        }

        void ChildModeChanged(DbMode mode) {
            foreach (Wrapper.Trace.ITraceChild CS in m_Childs) {
                CS.ModeChanged(mode);
            }
        }

        public void ModeChanged(DbMode Mode) {
            ChildModeChanged(Mode);
        }

        public void InfoEvent(Wrapper.Trace.ITraceMainInfoEventType infoEventType, params Object[] pars) {
            // Only selection changes are forwarded to the children; every other event type is
            // dropped.
            switch (infoEventType) {
                case Wrapper.Trace.ITraceMainInfoEventType.SelectedTraceRecordChanged:
                    foreach (Wrapper.Trace.ITraceChild CS in m_Childs) {
                        CS.InfoEvent(infoEventType, pars);
                    }
                    break;
                default:
                    break;
            }
        }

        public int GetTraceIDsCount() {
            // The count is the enum's MAX value, so ids run from 0 to MAX-1 and may include values
            // that have no name.
            return ((Int32)TracePrintGenerated.KerDefinesTraceIds.MAX);
        }

        public String GetTraceID(int Id) {
            return (Enum.GetName(typeof (TracePrintGenerated.KerDefinesTraceIds), Id));
        }

        public int GetAddressIDsCount() {
            return ((int) TracePrintGenerated.KerDefinesTraceAddresses.MAX);
        }

        /// <summary>
        /// Checks every value from 0 up to MAX-1 and gives each value without an enum name a
        /// numbered label. For example, if only 3 and 7 are unnamed, the result is (3, "Gap1") and
        /// (7, "Gap2").
        /// </summary>
        public static List<KeyValuePair<int, string>> GetAddressesGaps() {
            List<KeyValuePair<int, string>> Gaps = new List<KeyValuePair<int, string>>();

            int Gapnum = 1;
            for (int i = (int)TracePrintGenerated.KerDefinesTraceAddresses.MAX, j = 0; j < i; j++) {
                string name = Enum.GetName(typeof(TracePrintGenerated.KerDefinesTraceAddresses), j);
                if (name == null) {
                    name = "Gap" + Gapnum;
                    Gapnum++;
                    Gaps.Add(new KeyValuePair<int, string>(j, name));
                }
            }
            return Gaps;
        }

        public String GetAddressID(int Id) {
            return (Enum.GetName(typeof (TracePrintGenerated.KerDefinesTraceAddresses), Id));
        }

        public int GetTraceIdFromString(string Name) {
            try
            {
                // Enum.Parse also accepts numeric strings. An unknown name, or a null or empty
                // one, makes it throw, and the catch turns that into -1.
                object t = Enum.Parse(typeof(TracePrintGenerated.KerDefinesTraceIds), Name);
                int r = (int)t;
                return r;
            }
            catch
            {
                return -1;
            }
        }

        public TraceDescriptors Descriptors {
            get {
                return (Descs);
            }
        }

        private void ShowMemUsed() {
            // Shows the reader's used byte count, formatted, on the shared memory label, if that
            // label exists.
            if (WrapperMain.MemUsedInfoControl != null) {
                WrapperMain.MemUsedInfoControl.Text = Utils.FormatMemSize(Reader.UsedBytesCount) + " used";
            }
        }

        public DateTime GetStartTime() {
            return Reader.StartTime;
        }

        public String PrintRecordTime(TraceRecordBase RecBase, TracePrintTimeFormat Type) {
            // RecBase must be a TraceRecord for the cast to give a usable record.
            TraceRecord Rec = RecBase as TraceRecord;
            return (Rec.FormatTime(Type));
        }

        //-------BUTTONS--------

        public void SaveLogToFile(SaveFileDialog sfd) {
            // Writes the reader's tail intro followed by every record body in order. With no
            // records the file is created empty, and any failure only shows a message box.
            try {
                FileStream Output = new FileStream(sfd.FileName, FileMode.Create);
                BinaryWriter OutputWriter = new BinaryWriter(Output);

                if (Records.Count > 0) {
                    Reader.WriteTailFileIntro(OutputWriter);
                    
                    for (int i = 0; i < Records.Count; i++) {
                        OutputWriter.Write(Records[i].Body);
                    }
                }

                Output.Close();
            }
            catch {
                MessageBox.Show("Error while writing to\n\n" + sfd.FileName);
            }
        }
        
        /// <summary>
        /// Always releases the current writer first. A null m_CircName leaves copying off;
        /// otherwise the file is appended to, or created if it does not exist.
        /// </summary>
        private void OpenWriter() {
            if (OnlineTraceWriter != null) {
                OnlineTraceWriter.BaseStream.Dispose();
            }
            
            OnlineTraceWriter = null;
            OnlineTraceWriterLength = 0;
            
            if (m_CircName == null) {
                return;
            }
            
            System.IO.FileInfo FI = new System.IO.FileInfo(m_CircName);
            
            try {
                // The limit is in megabytes, and the shift by 20 multiplies by 1,048,576; for
                // example, a setting of 10 means 10,485,760 bytes. An existing file above that
                // size triggers a new name before opening.
                if (FI.Exists && FI.Length > Preferences.m_MaxFileSize << 20) {
                    GetNewCirName();
                    FI = new System.IO.FileInfo(m_CircName);
                }
                
                if (FI.Exists) {
                    OnlineTraceWriter = new System.IO.BinaryWriter(new System.IO.FileStream(m_CircName, System.IO.FileMode.Append));
                } else {
                    OnlineTraceWriter = new System.IO.BinaryWriter(new System.IO.FileStream(m_CircName, System.IO.FileMode.Create));
                }
                // The head intro is written on every open, including when appending to an existing
                // file.
                Reader.WriteHeadFileIntro(OnlineTraceWriter);
            } catch {
                // Any failure while choosing or opening the file turns copying off without
                // reporting an error.
                OnlineTraceWriter = null;
                OnlineTraceWriterLength = 0;
                return;
            }

            OnlineTraceWriter.Flush();
            
            // The length is read after the flush, so it counts the earlier file content plus the
            // intro, and OnOnlineRecord continues from there.
            OnlineTraceWriterLength = OnlineTraceWriter.BaseStream.Length;
        }

        /// <summary>
        /// Returns true if the directory exists or could be created, and false only if creating it
        /// threw.
        /// </summary>
        public bool CheckTraceStorage() {
            System.IO.DirectoryInfo DI = new System.IO.DirectoryInfo(Preferences.m_FileDirectory);
            if (DI.Exists) {
                return true;
            } else {
                try {
                    System.IO.Directory.CreateDirectory(Preferences.m_FileDirectory);
                    return true;
                } catch {
                    return false;
                }
            }
        }

        /// <summary>
        /// Picks the file to copy into. The four characters after "trace" are read as an index, and
        /// names that do not parse are skipped. The scan tracks the highest and lowest index and
        /// the size of the highest-numbered file. With no usable files the name is trace0000.bin.
        /// </summary>
        public void GetNewCirName() {
            DirectoryInfo DI = new System.IO.DirectoryInfo(Preferences.m_FileDirectory);
            
            if (!DI.Exists) {
                m_CircName = null;
                return;
            }
            
            System.IO.FileInfo[] Files = DI.GetFiles("trace????.bin");

            int MaxIndex = -1;
            int MinIndex = -1;
            long MaxLength = 0;
            foreach (System.IO.FileInfo FI in Files) {
                int Index;
                try {
                    string iStr = FI.Name.Substring(5, 4);
                    Index = int.Parse(iStr);
                } catch {
                    continue;
                }
                if (MaxIndex == -1) {
                    MaxIndex = Index;
                    MinIndex = Index;
                    MaxLength = FI.Length;
                } else {
                    if (MaxIndex < Index) {
                        MaxIndex = Index;
                        MaxLength = FI.Length;
                    }
                    if (MinIndex > Index) {
                        MinIndex = Index;
                    }
                }
            }

            if (MaxIndex == -1) {
                m_CircName = Path.Combine(Preferences.m_FileDirectory, "trace0000.bin");
                return;
            }

            // A full newest file moves on to the next index, for example from trace0012.bin to
            // trace0013.bin.
            if (MaxLength > Preferences.m_MaxFileSize << 20) {
                MaxIndex++;
            }

            // Once the index reaches 10000, all matched files are renamed trace0000, trace0001 and
            // so on in the order GetFiles returned them, and the last new name becomes the current
            // file.
            if (MaxIndex >= 10000) {
                int NameCounter = 0;
                foreach (FileInfo FI in Files) {
                    m_CircName = Path.Combine(Preferences.m_FileDirectory, String.Format("trace{0:D4}.bin", NameCounter++));
                    FI.MoveTo(m_CircName);
                }
                return;
            }

            // Trims old files. For example, with indices 3 to 12 and m_FilesCount of 5, the span
            // is 9, so MinIndex becomes 7 and files 3 to 6 are deleted.
            if (MaxIndex - MinIndex > Preferences.m_FilesCount) {
                MinIndex = MaxIndex - Preferences.m_FilesCount;
                foreach (System.IO.FileInfo FI in Files) {
                    int Index;
                    
                    try {
                        Index = int.Parse(FI.Name.Substring(5, 4));
                    } catch {
                        continue;
                    }

                    if (Index < MinIndex) {
                        FI.Delete();
                    }
                }
            }

            m_CircName = Path.Combine(Preferences.m_FileDirectory, String.Format("trace{0:D4}.bin", MaxIndex));
            
            return;
        }
        
        /// <summary>
        /// Adapts the parser callback: the caller's OnTraceRecord arrives in Pars[0] and receives
        /// only the parsed record.
        /// </summary>
        void OnTraceRecordDelegate(TraceRecordParser Parser, int Len, params Object[] Pars) {
            OnTraceRecord on_record = Pars[0] as OnTraceRecord;
            on_record(Parser.Record);
        }

        /// <summary>
        /// Reader must be a TraceStreamReader, such as one from GetOnlineReader or GetNewReader.
        /// </summary>
        public void ReadTraceFile(string Name, Object Reader, OnTraceRecord on_record) {
            ReadTraceFile(Name, Reader as TraceStreamReader, new TraceStreamReader.OnRecordParser(OnTraceRecordDelegate), new Object[] { on_record});
        }

        public void ReadTraceFile(String Name, TraceStreamReader Rd, TraceStreamReader.OnRecordParser OnRec, params Object[] Pars) {
            FileStream FI = null;
            FileProgressInfo FPI = null;
            
            try {
                    TraceStreamReader.OnRecordParser OnRecD = OnRec;

                    FI = new FileStream(Name, FileMode.Open, FileAccess.Read);
                    FPI = new FileProgressInfo(FI);
                    // The progress handler is added after the caller's callback, so each parsed
                    // record is handled first and then moves the progress bar.
                    OnRecD += new TraceStreamReader.OnRecordParser(FPI.Delegate);
                    
                    Rd.StartNewFileStream();
                    Rd.ReadWholeStream(FI, OnRecD, Pars);
            } catch {
            } finally {
                if (FPI != null) {
                    FPI.Dispose();
                }
                if (FI != null) {
                    FI.Close();
                }
            }
        }

        /// <summary>
        /// Shows a progress bar while a file loads. The bar's maximum is the file length cast to
        /// int, and its value is updated once every 51 records.
        /// </summary>
        class FileProgressInfo : IDisposable {
            private Int32 ProgressLen;
            private Int32 ProgressCnt;
            private Boolean Show;

            public FileProgressInfo(FileStream S) {
                ProgressLen = 0;
                ProgressCnt = 0;
                String text = String.Format("Loading trace from {0} ...", Path.GetFileName(S.Name));
                Int32 maximum = (int)S.Length;
                WrapperMain.ShowProgressNoLoc(text, null, maximum, true);
                Show = true;
            }

            /// <summary>
            /// The Show flag makes repeated Dispose calls hide the bar only once.
            /// </summary>
            public void Dispose() {
                if (Show) {
                    WrapperMain.HideProgress();
                    Show = false;
                }
            }

            public void Delegate(TraceRecordParser Parser, int Len, params Object[] Pars) {
                ProgressLen += Len;

                ProgressCnt++;
                // The counter goes past 50 only on the 51st record since the last reset, so the
                // bar moves in steps of 51 records.
                if (ProgressCnt > 50) {
                    WrapperMain.SetProgressValue(ProgressLen);
                    ProgressCnt = 0;
                }
            }
        }
        
        void OnFileRecord(TraceRecordParser Parser, int Len, params Object[] Pars) {
            Parser.AddToReader();
        }
        
        /// <summary>
        /// Loads the dialog's files in string-sorted order, so trace0001.bin comes before
        /// trace0002.bin. Children and the memory display are refreshed after each file. The size
        /// warning checks only Dialog.FileName, and loading goes ahead whatever the answer.
        /// </summary>
        void AppendFiles(OpenFileDialog Dialog) {
            // Leaving Login mode lets the loaded records be shown as an offline trace.
            if (WrapperMain.Mode == DbMode.Login) {
                WrapperMain.SetMode(DbMode.OfflineTrace);
            }
            
            List<string> Sorted = new List<string>();
            System.IO.FileInfo SelectedFiles = new System.IO.FileInfo(Dialog.FileName);
            
            if (SelectedFiles.Length > m_Preferences.m_MaxMemSize << 20) {
                MessageBox.Show("Trying to load more trace than preset maximum memory cache. If you do not change your settings trace will not be loaded whole.", National.GetText("COMMON_APP_NAME"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            
            for (int i = 0; i < Dialog.FileNames.Length; i++) {
                Sorted.Add(Dialog.FileNames[i]);
            }

            Sorted.Sort();

            for (int i = 0; i < Sorted.Count; i++) {
                ReadTraceFile(Sorted[i], Reader, new TraceStreamReader.OnRecordParser(OnFileRecord));
                AddChildRecords();
                ShowMemUsed();
            }

            WrapperMain.m_ActTraceFile = Dialog.FileName;
        }
        
        /// <summary>
        /// Replaces everything held with the file contents, while AppendLogFromFile keeps the
        /// current records and adds to them.
        /// </summary>
        public void OfflineLogFromFile(OpenFileDialog ofd) {
            m_OfflineTrace = true;
            Reader.ClearWholeStream();
            AppendFiles(ofd);
        }

        public void AppendLogFromFile(OpenFileDialog ofd) {
            m_OfflineTrace = true;
            AppendFiles(ofd);
        }

        /// <summary>
        /// Adds the record to the reader, then copies its body to the file. Rotation happens when
        /// the whole-megabyte size goes over the limit: with a limit of 10, that is once the length
        /// reaches 11,534,336 bytes.
        /// </summary>
        void OnOnlineRecord(TraceRecordParser Parser, int Len, params Object[] Pars) {
            Parser.AddToReader();
            if (OnlineTraceWriter != null) {
                OnlineTraceWriterLength += Parser.Record.Body.Length;
                OnlineTraceWriter.Write(Parser.Record.Body);
                if ((OnlineTraceWriterLength >> 20) > Preferences.m_MaxFileSize) {
                    GetNewCirName();
                    OpenWriter();
                }
            }
            
        }

        public void OnlineTrace(Byte[] TraceBuffer, int Len) {
            // Wraps only the first Len bytes of the buffer as a read-only stream, without copying
            // them.
            System.IO.MemoryStream MS = new MemoryStream(TraceBuffer, 0, Len, false);
            Reader.ReadWholeStream(MS, new TraceStreamReader.OnRecordParser(OnOnlineRecord));
            AddChildRecords();
            ShowMemUsed();            
        }

        /// <summary>
        /// Copying is turned on only if saving is enabled and the directory is usable; otherwise a
        /// null name makes OpenWriter close the current file. The memory cap is turned from
        /// megabytes into bytes.
        /// </summary>
        void PreferencesChanged() {
            if (Preferences.m_SaveToBin && CheckTraceStorage()) {
                GetNewCirName();
                OpenWriter();
            } else {
                m_CircName = null;
                OpenWriter();
            }
            Reader.MaxUsedBytesCount = Preferences.m_MaxMemSize << 20;
            NumFormat = Preferences.m_NumFormat;
            ThreadNameFormat = Preferences.m_ThreadNameFormat;
        }

        /// <summary>
        /// A failed write is ignored, and the preferences in memory are applied either way.
        /// </summary>
        public void SaveSettings() {
            try {
                string filePath = WrapperMain.m_AppStorage.GetConfigFilePath(m_IniFileName);
                XmlSerializer xs = new XmlSerializer(typeof(TraceMainPref));
                Stream OutS = new FileStream(filePath, FileMode.Create);
                xs.Serialize(OutS, Preferences);
                OutS.Close();
            }
            catch {}
            PreferencesChanged();
        }

        /// <summary>
        /// DTD processing is prohibited while reading the XML. A missing or bad file keeps the
        /// current preferences, or creates defaults if there were none, and the result is then
        /// applied.
        /// </summary>
        public void LoadSettings() {
            XmlSerializer xs = new XmlSerializer(typeof(TraceMainPref));
            Stream S = null;
            try {
                string filePath = WrapperMain.m_AppStorage.GetConfigFilePath(m_IniFileName);
                S = new FileStream(filePath, FileMode.Open, FileAccess.Read);
                XmlReaderSettings ReaderSettings = new XmlReaderSettings();
                ReaderSettings.DtdProcessing = DtdProcessing.Prohibit;
                m_Preferences = (TraceMainPref) xs.Deserialize(XmlReader.Create(S, ReaderSettings));
            }
            catch {}
            finally {
                if (S != null) {
                    S.Close();
                }
            }
            if (Preferences == null) {
                m_Preferences = new TraceMainPref();
            }
            PreferencesChanged();
        }

        public object GetOnlineReader() {
            return Reader;
        }

        /// <summary>
        /// Returns a separate reader whose records do not go into Records, for use with
        /// ReadTraceFile.
        /// </summary>
        public object GetNewReader() {
            return new TraceStreamReader(this);
        }
    }
}

/*
 * Orders trace analyzers by their prerequisite types and supports them while they inspect printed
 * trace records. TraceAnalyzerDependencies.Compute gives each runnable analyzer an m_Order and
 * appends it to the ordered list. TraceAnalyzerTraceIds keeps the trace ids an analyzer accepts,
 * with optional per-id callbacks. TraceAddressCollection stores addresses whose Id is their list
 * position, plus a per-type index of those Ids. TraceAnalyzerRecord needs Begin for each record:
 * Begin prints the record into lines and one joined text, and every lookup and number-parsing
 * helper searches those. The preference classes hold serializable settings, and ActiveDef.GetState
 * treats an unknown type as checked.
 */
using System.Collections.Generic;

namespace Wrapper
{
    /// <summary>
    /// List of prerequisite types without repeats, which Compute walks through Count and the
    /// indexer; the indexer setter can overwrite an entry without the duplicate check that Add
    /// applies.
    /// </summary>
    internal class TraceAnalyzerDependencies
    {
        private List<System.Type> m_Prereq;
        public TraceAnalyzerDependencies()
        {
            this.m_Prereq = new List<System.Type>();
        }
        public void Add(System.Type AnalyzerType)
        {
            // A type already present is dropped with only a debug message, so each prerequisite
            // appears once; IndexOf makes this a linear search.
            if (this.m_Prereq.IndexOf(AnalyzerType) > -1)										// dup
            {
                System.Diagnostics.Debug.Write("dependency duplicity\n");
                return;
            }
            this.m_Prereq.Add(AnalyzerType);
        }
        public int Count { get { return this.m_Prereq.Count; } }
        public System.Type this[int idx] { get { return this.m_Prereq[idx]; } set { this.m_Prereq[idx] = value; } }

        /// <summary>
        /// Orders analyzers by ascending m_Order; equal orders compare as 0, and List.Sort is not
        /// stable, so such entries may end up in any relative order.
        /// </summary>
        private class Sorter : IComparer<TraceAnalyzer>
        {
            #region IComparer<TraceAnalyzer> Members

            public int Compare(TraceAnalyzer x, TraceAnalyzer y)
            {
                if (x.m_Order == y.m_Order)
                {
                    return 0;
                }
                else if (x.m_Order > y.m_Order)
                {
                    return 1;
                }
                return -1;
            }

            #endregion
        }


        /// <summary>
        /// Works in repeated passes over analyzers: each pass gives the next order number to every
        /// pending analyzer whose prerequisites already have an order, and a pass that places
        /// nothing ends the loop. An analyzer that needs the database while is_db is false never
        /// runs, and neither does one whose type maps to an unchecked entry in active; a type
        /// absent from active counts as active. Example: list [A, B], A needs B and B needs
        /// nothing: pass 1 places B as 0, pass 2 places A as 1, pass 3 finds nothing pending, sorts
        /// and stops.
        /// </summary>
        public static void Compute(List<TraceAnalyzer> analyzers, List<TraceAnalyzer> ordered, Dictionary<System.Type, TraceAnalyzerManager.SettingsListItem> active, bool is_db)
        {
            // Compute
            foreach (TraceAnalyzer a in analyzers)
            {
                // Every order is reset first because -1 marks an analyzer as not yet placed;
                // ordered itself is not cleared, so new entries are appended to whatever it
                // already holds.
                a.m_Order = -1;
            }
            // Next order number to hand out; it keeps counting across passes, so orders are unique
            // and follow placement order.
            int m_Order = 0;
            bool DoLoop = false;
            do
            {
                // Ready stays true only if this pass met no pending analyzer; DoLoop records
                // whether this pass placed at least one.
                bool Ready = true;
                DoLoop = false;
                for (int i = 0; i < analyzers.Count; i++)														// For all
                {
                    TraceAnalyzer ea = analyzers[i];
                    TraceAnalyzerManager.SettingsListItem item = null;
                    active.TryGetValue(ea.GetType(), out item);
                    bool Active = ((item == null) || (item.Checked == true)) ? true : false;
                    // Analyzers that are already placed, need a missing database or are unchecked
                    // are not pending, so they do not clear Ready.
                    if (ea.m_Order > -1) 			                                                        // processed
                    {
                        continue;
                    }
                    if (ea.NeedDb == true && is_db == false)												// need db
                    {
                        continue;
                    }
                    if (Active == false)																	// not active
                    {
                        continue;
                    }
                    Ready = false;																			// not all
                    if (ea.Dependencies == null || ea.Dependencies.Count == 0) 								// no depedency
                    {
                        // With no prerequisites the analyzer is placed in list order on the first
                        // pass that sees it.
                        ea.m_Order = m_Order++;																// assume by order in analyzers
                        ordered.Add(ea);
                        DoLoop = true;
                        continue;
                    }
                    bool _ok = true;
                    // Each prerequisite must match an analyzer that already has an order, which
                    // includes one placed earlier in this same pass. A prerequisite that is
                    // inactive, needs a missing database or is not in the list leaves this
                    // analyzer unplaced.
                    for (int d = 0; d < ea.Dependencies.Count; d++)											// For all
                    {
                        bool found = false;
                        foreach (TraceAnalyzer ea2 in analyzers)
                        {
                            if (ea2.m_Order == -1) continue;
                            if (ea.NeedDb == true && is_db == false) continue;
                            // Matching uses exact runtime type equality, so a subclass of the
                            // required type does not satisfy it.
                            if (ea.Dependencies[d] == ea2.GetType())
                            {
                                found = true;
                                break;
                            }
                        }
                        if (found == false)
                        {
                            _ok = false;																	// nelze
                            break;
                        }
                    }
                    if (_ok == true)
                    {
                        ea.m_Order = m_Order++;																// assume by order in analyzers
                        ordered.Add(ea);
                        DoLoop = true;
                    }
                }
                // Only a pass with nothing pending sorts ordered by m_Order, and an empty
                // analyzers list reaches this on the first pass. When unmet or circular
                // prerequisites remain, the loop exits because DoLoop is false, and those
                // analyzers stay at -1 and out of ordered.
                if (Ready == true)
                {
                    ordered.Sort(new TraceAnalyzerDependencies.Sorter());
                    break;
                }
            } while (DoLoop == true);
        }
    }
    #region Trace id analyzer
    /// <summary>
    /// Trace ids that an analyzer accepts, resolved from their string names through the owner's
    /// m_Tm, each with an optional callback.
    /// </summary>
    internal class TraceAnalyzerTraceIds
    {
        private TraceAnalyzer m_Owner;
        private List<int> m_Ids;
        private Dictionary<int, Trace.OnTraceRecord> m_Callbacks;

        public TraceAnalyzerTraceIds(TraceAnalyzer Owner)
        {
            this.m_Owner = Owner;
            this.m_Ids = new List<int>();
            this.m_Callbacks = new Dictionary<int, Trace.OnTraceRecord>();
        }
        /// <summary>
        /// Returns the resolved number, or -1 when the name is unknown or already registered; a
        /// rejected name only produces a debug message, and the id list is recreated here if it is
        /// null.
        /// </summary>
        private int Add(string trace_id)
        {
            if (this.m_Ids == null)
            {
                this.m_Ids = new List<int>();
            }
            int trace_num = this.m_Owner.m_Tm.GetTraceIdFromString(trace_id);
            if (trace_num == -1)
            {
                System.Diagnostics.Debug.Write("Unknown id '" + trace_id + "'\n");
                return -1;
            }
            if (m_Ids.IndexOf(trace_num) >= 0)
            {
                System.Diagnostics.Debug.Write("dup trace id '" + trace_id + "'\n");
                return -1;
            }
            this.m_Ids.Add(trace_num);
            return trace_num;
        }
        /// <summary>
        /// The callback is stored only for a newly accepted id, so a repeated name keeps its first
        /// callback (or none), and the dictionary Add never meets a duplicate key.
        /// </summary>
        public void Add(string Id, Trace.OnTraceRecord Callback)
        {
            int id = this.Add(Id);
            if (id == -1)
            {
                return;
            }
            m_Callbacks.Add(id, Callback);
        }
        /// <summary>
        /// Registers ids without callbacks, so GetCallback returns null for them.
        /// </summary>
        public void Add(params string[] Ids)
        {
            foreach (string id in Ids)
            {
                this.Add(id);
            }
        }
        /// <summary>
        /// Linear search of the registered numbers; true only for ids that were added successfully.
        /// </summary>
        public bool Filter(int Id)
        {
            return this.m_Ids.IndexOf((int)Id, 0, m_Ids.Count) > -1;
        }
        /// <summary>
        /// Null when no callback was registered for the id, including ids added through the params
        /// overload.
        /// </summary>
        public Trace.OnTraceRecord GetCallback(int Id)
        {
            Trace.OnTraceRecord f = null;
            this.m_Callbacks.TryGetValue(Id, out f);
            return f;
        }
        public int Count { get { return this.m_Ids.Count; } }
    }
    #endregion
    #region Trace address
    /// <summary>
    /// Predicate whose key lives in the static m_Id, shared by every caller: set m_Id first, then
    /// pass Exists to a search such as List.Find.
    /// </summary>
    internal static class TraceIntExists
    {
        public static int m_Id;
        public static bool Exists(int Id) { return (TraceIntExists.m_Id == Id); }
    }
    #endregion
    #region Trace addresses type for vars load
    /// <summary>
    /// Same pattern for TraceAddress: Find compares address.Id with the static m_Id, which
    /// TraceAddressCollection.Find sets just before it searches.
    /// </summary>
    internal static class TraceAddressFind
    {
        public static int m_Id;
        public static bool Find(TraceAddress address) { return (address.Id == m_Id); }
    }
    /// <summary>
    /// Keeps every TraceAddress in one list, where Id is the list position at the time of Add. A
    /// map from each runtime type to the Ids of that type, in insertion order, lets per-type
    /// lookups skip all other addresses.
    /// </summary>
    internal class TraceAddressCollection
    {
        public List<TraceAddress> m_AllTraceAddress = new List<TraceAddress>();     // all traceaddresses from all modules
        private Dictionary<System.Type, List<int>> m_LinkToAddressByTypes;   // assigned for better and faster search
        private TraceAnalyzerManager m_Tm;

        public TraceAddressCollection(TraceAnalyzerManager manager)
        {
            this.m_AllTraceAddress = new List<TraceAddress>();
            this.m_LinkToAddressByTypes = new Dictionary<System.Type, List<int>>();
            this.m_Tm = manager;
        }
        /// <summary>
        /// Two addresses are equal when their runtime types match and each element of x.Value
        /// equals the element at the same position of y.Value; only the length of x is walked, so
        /// y.Value must be at least as long.
        /// </summary>
        private bool CompareAddress(TraceAddress x, TraceAddress y)
        {
            if (x.GetType() == y.GetType()) // only same types
            {
                for (int i = 0; i < x.Value.Length; i++)
                {
                    if (!x.Value[i].Equals(y.Value[i]))
                    {
                        return false;
                    }
                }
                return true;
            }
            return false;
        }
        /// <summary>
        /// remove all traceaddresses
        /// </summary>
        public void Flush()
        {
            // Clearing both makes the next Add start Ids again at 0, so Ids kept from before a
            // Flush no longer point at the same address.
            m_AllTraceAddress.Clear();
            m_LinkToAddressByTypes.Clear();
        }
        /// <summary>
        /// Stamps the caller's object with the next Id and the manager's current ActFile, stores it
        /// and returns that same object; its Id also goes into its type's list, which is created
        /// for the first address of a type. Example: with 3 addresses stored, the new one gets Id
        /// 3.
        /// </summary>
        public TraceAddress Add(TraceAddress address)
        {
            address.Id = m_AllTraceAddress.Count;
            address.FileName = m_Tm.ActFile; // set this file
            m_AllTraceAddress.Add(address); // param is class, must copy struct
            List<int> ids = null;
            if (m_LinkToAddressByTypes.TryGetValue(address.GetType(), out ids) == true)
            {
                ids.Add(address.Id);
            }
            else
            {
                ids = new List<int>();
                ids.Add(address.Id);
                m_LinkToAddressByTypes.Add(address.GetType(), ids);
            }
            return address;
        }
        /// <summary>
        /// Get returns null for an index at or past the end instead of throwing; set ignores such
        /// an index, and a replacement it stores is not re-indexed by type and gets no new Id.
        /// </summary>
        public TraceAddress this[int idx]
        {
            get { return (idx >= m_AllTraceAddress.Count) ? null : m_AllTraceAddress[idx]; }
            set { if (idx < m_AllTraceAddress.Count) m_AllTraceAddress[idx] = value; }
        }
        /// <summary>
        /// Linear search by Id through the static TraceAddressFind key; for addresses added by Add
        /// and never replaced, this gives the same result as GetAddressById, which indexes
        /// directly.
        /// </summary>
        public TraceAddress Find(int m_Id)
        {
            TraceAddressFind.m_Id = m_Id;
            return m_AllTraceAddress.Find(TraceAddressFind.Find);
        }
        /// <summary>
        /// Searches only addresses of exactly this runtime type and returns the first one whose
        /// Value has the same length and equal elements at each position; when comparer is given,
        /// comparer.Compare must also return true. A value match that the comparer rejects does not
        /// stop the search. The result is null when the type has no addresses or nothing matches.
        /// </summary>
        public TraceAddress GetAddressByTypeAndValue(System.Type type, ITraceAddressComparer comparer, object[] value)
        {
            List<int> ids = GetAddressIdsByType(type);
            if (ids == null)
            {
                return null;
            }
            foreach (int id in ids)
            {
                TraceAddress address = this.m_AllTraceAddress[id];
                if (address.Value.Length == value.Length)
                {
                    bool isEqual = true;
                    for (int i = 0; i < address.Value.Length; i++)
                    {
                        if (!address.Value[i].Equals(value[i]))
                        {
                            isEqual = false;
                            break;
                        }
                    }
                    if (isEqual)
                    {
                        if (comparer == null)
                        {
                            return address;
                        }
                        else if (comparer.Compare(address))
                        {
                            return address;
                        }
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// Direct lookup by Id; null for an Id at or past the count.
        /// </summary>
        public TraceAddress GetAddressById(int id)
        {
            return (id >= this.m_AllTraceAddress.Count) ? null : this.m_AllTraceAddress[id];
        }
        public TraceAddress GetAddressById(int id, bool OnlyModified)
        {
            if (id >= this.m_AllTraceAddress.Count)
            {
                return null;
            }
            return this.m_AllTraceAddress[id];
        }
        /// <summary>
        /// Returns the stored per-type list itself, so changes the caller makes alter the index;
        /// null when no address of that type was added.
        /// </summary>
        public List<int> GetAddressIdsByType(System.Type type)
        {
            List<int> ids = null;
            if (this.m_LinkToAddressByTypes.TryGetValue(type, out ids) == false)
            {
                return null;
            }
            return ids;
        }
        /// <summary>
        /// Without OnlyModified this is the stored list, or null. With it, a new list holds only
        /// the Ids whose address has Modified set, and an empty result comes back as null, not as
        /// an empty list.
        /// </summary>
        public List<int> GetAddressIdsByType(System.Type type, bool OnlyModified)
        {
            List<int> ids = null;
            List<int> ids1 = new List<int>();
            this.m_LinkToAddressByTypes.TryGetValue(type, out ids);
            if (!OnlyModified)
            {
                return ids;
            }
            else
            {
                if (ids == null)
                {
                    return null;
                }
                else
                {
                    foreach (int id in ids)
                    {
                        if (this.m_AllTraceAddress[id].Modified)
                        {
                            ids1.Add(id);
                        }
                    }
                    return ids1.Count > 0 ? ids1 : null;
                }
            }
        }

    }
    #endregion
    #region Preferences
    /// <summary>
    /// Description of user preferences. This class is for serialization only.
    /// </summary>
    [System.Serializable]
    public class TraceAnalyzerManagerPref
    {
        public TraceAnalyzerManagerPref()
        {
            this.m_OfflineFiles = new List<string>();
            this.m_Actives = new List<ActiveDef>();
            this.m_Mode = TraceAnalyzerMode.OnTheFly;
            this.m_Interval = 5;
            m_LastCounter = 0;	// db always from beginning
            m_UseDb = false;
            m_ShowTimesForObjects = true;
            m_TimeActive = false;
            m_TimeType = Trace.TracePrintTimeFormat.DayTime;
            m_TimeFrom = 0;
            m_TimeTo = 0;
        }
        //
        public List<string> m_OfflineFiles;
        public TraceAnalyzerMode m_Mode;
        public int m_Interval;
        /// <summary>
        /// Checked state per type name, read through ActiveDef.GetState.
        /// </summary>
        public List<ActiveDef> m_Actives;
        public bool m_UseDb;
        /// <summary>
        /// Marked NonSerialized, so a serializer that honors that attribute leaves it out of saved
        /// preferences.
        /// </summary>
        [System.NonSerialized]
        public uint m_LastCounter;
        public bool m_TimeActive;
        public bool m_ShowTimesForObjects;
        public uint m_TimeFrom;
        public uint m_TimeTo;
        public Trace.TracePrintTimeFormat m_TimeType;
    }
    /// <summary>
    /// Record per tracerecord
    /// </summary>
    [System.Serializable]
    public class ActiveDef
    {
        public ActiveDef()
        {
            this.m_Type = "";
            this.m_Checked = true;
        }
        public ActiveDef(string type, bool state)
        {
            this.m_Type = type;
            this.m_Checked = state;
        }
        public string m_Type;
        public bool m_Checked;
        /// <summary>
        /// Checked status per name
        /// </summary>
        /// <param name="actives">List of all checked</param>
        /// <param name="type">Type of tracerecord</param>
        /// <returns>If not contain, returns true</returns>
        public static bool GetState(List<ActiveDef> actives, string type)
        {
            // Linear scan in which the first entry with exactly this type name decides; later
            // duplicates are ignored.
            foreach (ActiveDef ad in actives)
            {
                if (ad.m_Type == type)
                {
                    return ad.m_Checked;
                }
            }
            return true;
        }
    }
    #endregion
    // record
    internal class TraceAnalyzerRecord
    {
        public const int InvalidNum = -2;

        /// <summary>
        /// State of the record last passed to Begin: m_Lines and m_LinesCount hold its printed
        /// lines, m_OneLine holds the same lines each followed by '\n', and m_Elements holds the
        /// pieces collected by SetElement.
        /// </summary>
        private string[] m_Lines;
        private int m_LinesCount;
        private string[] m_EmptyLine;
        private string m_OneLine;
        private Trace.TraceRecordBase m_Record;
        private TraceAnalyzer m_Owner;
        private List<string> m_Elements;
        private Trace.TraceNumFormat m_NumFormat;

        public string[] Lines { get { return this.m_Lines; } }
        public int LinesCount { get { return this.m_LinesCount; } }

        public TraceAnalyzerRecord(TraceAnalyzer Owner)
        {
            this.m_Owner = Owner;
            this.m_EmptyLine = new string[1] { "" };
            this.m_OneLine = "";
            this.m_Elements = new List<string>();
        }
        /// <summary>
        /// Must run before any query, since the query methods throw while m_Record is null. Begin
        /// takes the number format from m_Tm for this record, prints the record, builds the joined
        /// text and drops the previous record's elements, so SetElement must be called again
        /// afterwards.
        /// </summary>
        public void Begin(Trace.TraceRecordBase record)
        {
            System.Diagnostics.Debug.Assert((record is Trace.TraceRecordBase) == true);
            this.m_Record = record;
            this.m_NumFormat = this.m_Owner.m_Tm.NumFormat;
            this.Print();
            this.PrintToOneLine();
            this.Clear();
        }

        void Clear()
        {
            m_Elements.Clear();
        }
        /// <summary>
        /// Print one record
        /// </summary>
        private string[] Print()
        {
            this.m_Owner.m_Tm.Print(this.m_Record, true, false);
            this.m_Lines = this.m_Owner.m_Tm.Lines;
            this.m_LinesCount = this.m_Owner.m_Tm.LinesCount;
            if (this.m_LinesCount == 0)	// test because empty struct
            {
                // Putting in one empty line keeps m_Lines[0] valid for IsMessage and the
                // line-based getters.
                this.m_LinesCount = 1;
                this.m_Lines = this.m_EmptyLine;
            }
            return this.m_Lines;
        }
        /// <summary>
        /// Example: lines "A" and "B" give "A\nB\n", so an offset in the joined text counts one
        /// extra character for each earlier line.
        /// </summary>
        void PrintToOneLine()
        {
            this.m_OneLine = "";
            for (int i = 0; i < this.m_LinesCount; i++)
            {
                this.m_OneLine += this.m_Lines[i] + '\n';
            }
        }
        /// <summary>
        /// ForceHex and ForceDecimal override the caller's hex flag; any other format leaves the
        /// flag as passed.
        /// </summary>
        private void GetNumFormat(ref bool hex)
        {
            if (this.m_NumFormat == Trace.TraceNumFormat.ForceHex)
            {
                hex = true;
            }
            else if (this.m_NumFormat == Trace.TraceNumFormat.ForceDecimal)
            {
                hex = false;
            }
        }
        /// <summary>
        /// Collects characters from index onward and parses them as an int. Hex mode takes hex
        /// digits and '-', skips each 'x' and stops at anything else; decimal mode takes digits and
        /// '-' and stops at anything else. The result is null when nothing was collected, when hex
        /// mode meets a '-' (the hex style allows no sign) or when the value is out of range.
        /// Examples: "0x1A)" in hex gives "01A" = 26; "-42 ms" in decimal gives -42; a full
        /// "FFFFFFFF" in hex gives -1.
        /// </summary>
        private int? GetNumber(string s, int index, bool hex)
        {
            // The record's forced format beats the caller's flag here, so every path into
            // GetNumber obeys it, ParseDest included.
            this.GetNumFormat(ref hex);
            string k = "";
            while (index < s.Length)
            {
                if (((hex == true) && ((s[index] >= 'a') && (s[index] <= 'f') || ((s[index] >= 'A') && (s[index] <= 'F')) || ((s[index] >= '0') && (s[index] <= '9')) || s[index] == '-')))
                {
                    k += s[index++];
                }
                else if (((hex == false) && ((s[index] >= '0') && (s[index] <= '9')) || s[index] == '-'))
                {
                    k += s[index++];
                }
                else if (hex == false)
                {
                    break;
                }
                else if ((hex == true) && (s[index] == 'x'))
                {
                    index++;
                }
                else if ((hex == true) && (s[index] == ' '))
                {
                    break;
                }
                else
                {
                    break;
                }
            }
            try
            {
                return hex ? int.Parse(k, System.Globalization.NumberStyles.AllowHexSpecifier) : int.Parse(k);
            }
            catch
            {
                return null;
            }
        }
        #region IDs for log only
        /// <summary>
        /// return true when 1. line is not null
        /// </summary>
        public bool IsMessage(string message)
        {
            if (this.m_Record == null)
            {
                throw new System.SystemException("First call begin function.");
            }
            // Searches only the first printed line, so text on later lines does not count.
            return (this.m_Lines[0].IndexOf(message) >= 0);
        }
        public bool IsTraceId(int TraceId)
        {
            if (this.m_Record == null)
            {
                throw new System.SystemException("First call begin function.");
            }
            // Compares the record's Id, cast to int, with the given number.
            return ((int)this.m_Record.Id == TraceId);
		}
        public bool IsTraceId(string TraceId)
        {
            if (this.m_Record == null)
            {
                throw new System.SystemException("First call begin function.");
            }
            // The name is resolved through m_Tm; an unknown name gives false, not an exception.
            int trace_num = this.m_Owner.m_Tm.GetTraceIdFromString(TraceId);
            if (trace_num == -1)
            {
                System.Diagnostics.Debug.Write("Unknown id '" + TraceId + "'");
                return false;
            }
            return ((int)this.m_Record.Id == trace_num);
        }
        #endregion
        #region tools
        /// <summary>
        /// Return time of beginning of record
        /// </summary>
        public uint GetTime()
        {
            if (this.m_Record == null)
            {
                throw new System.SystemException("First call begin function.");
            }
            return this.m_Record.Time;
        }
        /// <summary>
        /// Get position of string in specified line
        /// </summary>
        public int IndexOf(string str, int line)
        {
            if (this.m_Record == null)
            {
                throw new System.SystemException("First call begin function.");
            }
            // line must index m_Lines, or this throws; SubString and the line-based GetNum and
            // GetStr instead return null for a line past the end.
            return this.m_Lines[line].IndexOf(str);
        }
        /// <summary>
        /// Get position in all text
        /// </summary>
        public int IndexOf(string str)
        {
            if (this.m_Record == null)
            {
                throw new System.SystemException("First call begin function.");
            }
            return this.m_OneLine.IndexOf(str);
        }
        public string SubString(int index, int line)
        {
            if (this.m_Record == null)
            {
                throw new System.SystemException("First call begin function.");
            }
            // A line past the end gives null, but an index beyond the line's length still throws
            // from Substring.
            if (line >= this.m_Lines.Length)
            {
                return null;
            }
            return this.m_Lines[line].Substring(index);
        }
        /// <summary>
        /// Pick-up number from index position
        /// </summary>
        public int? GetNum(string s, int index, bool hex)
        {
            if (this.m_Record == null)
            {
                throw new System.SystemException("First call begin function.");
            }
            return this.GetNumber(s, index, hex);
        }
        /// <summary>
        /// Pick-up number from position of specified string
        /// </summary>
        public int? GetNum(string s, string index, bool hex)
        {
            // Works on any string and has no Begin check; the number starts right after the
            // marker. Example: s "Id=0x10", marker "Id=", hex true gives 16; a missing marker
            // gives null.
            int i = s.IndexOf(index);
            if (i < 0)
            {
                return null;
            }
            return this.GetNumber(s, i + index.Length, hex);
        }
        /// <summary>
        /// Pick-up number from index position
        /// </summary>
        public int? GetNum(int line, int index, bool hex)
        {
            if (this.m_Record == null)
            {
                throw new System.SystemException("First call begin function.");
            }
            if (line >= this.m_Lines.Length)
            {
                return null;
            }
            this.GetNumFormat(ref hex);
            string s = this.m_Lines[line];
            return this.GetNumber(s, index, hex);
        }
        /// <param name="element">Element name of is represen by first character</param>
        public int? GetNumOf(string element, bool hex)
        {
            if (this.m_Record == null)
            {
                throw new System.SystemException("First call begin function.");
            }
            this.GetNumFormat(ref hex);
            // The element must be followed by at least one character of the joined text, otherwise
            // the result is null; parsing starts right after it, so "Len=" in "Len=12\n" yields
            // 12.
            int m_Index = this.m_OneLine.IndexOf(element);
            if ((m_Index >= 0) && (m_Index + element.Length < this.m_OneLine.Length))
            {
                return this.GetNum(this.m_OneLine, m_Index + element.Length, hex);
            }
            else
            {
                return null;
            }
        }
        public int? GetNumOf(int idx, bool hex)
        {
            if (this.m_Record == null)
            {
                throw new System.SystemException("First call begin function.");
            }
            this.GetNumFormat(ref hex);
            if ((idx >= 0) && (idx < this.m_OneLine.Length))
            {
                return this.GetNum(this.m_OneLine, idx, hex);
            }
            else
            {
                return null;
            }
        }
        /// <summary>
        /// Pick-up string from 
        /// </summary>
        public string GetStr(int index, char sep)
        {
            if (this.m_Record == null)
            {
                throw new System.SystemException("First call begin function.");
            }
            return this.GetStr(this.m_OneLine, index, sep);
        }
        /// <summary>
        /// Returns the text from index up to, but not including, the first separator, or up to the
        /// end of s when no separator follows or none is given. Example: "abc[5]" from 0 with '['
        /// gives "abc".
        /// </summary>
        private string GetStr(string s, int index, params char[] sep)
        {
            int e = index;
            for (; e < s.Length; e++)
            {
                if (this.IsSep(s[e], sep))
                {
                    break;
                }
            }
            return s.Substring(index, e - index);
        }
        private bool IsSep(char Sep, char[] Seps)
        {
            if (Seps == null || Seps.Length == 0)
            {
                return false;
            }
            foreach (char s in Seps)
            {
                if (Sep == s)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Pick-up string from
        /// </summary>
        public string GetStr(int line, int index, char? sep)
        {
            if (this.m_Record == null)
            {
                throw new System.SystemException("First call begin function.");
            }
            int e = index;
            if (line >= this.m_Lines.Length)
            {
                return null;
            }
            string s = this.m_Lines[line];
            // A null sep means the rest of the line; otherwise the text runs up to the first sep
            // or the end of the line.
            if (sep == null)
            {
                return s.Substring(index, s.Length - index);
            }
            while (e < s.Length)
            {
                if (s[e] == sep)
                {
                    break;
                }
                e++;
            }
            return s.Substring(index, e - index);
        }
        /// <summary>
        /// Pick-up string from
        /// </summary>
        /// <param name="str">Pick-up string start from this string</param>
        /// <param name="sep">string end there</param>
        public string GetStr(int line, string str, char? sep)
        {
            if (this.m_Record == null)
            {
                throw new System.SystemException("First call begin function.");
            }
            // line must be within m_Lines, because it is indexed here before the overload's range
            // check; when str is not found the result is null.
            int index = this.m_Lines[line].IndexOf(str);
            if (index < 0)
            {
                return null;
            }
            return this.GetStr(line, index + str.Length, sep);
        }
        /// <summary>
        /// Takes the first line's text right after "Msg(" up to the next space, e.g. "Msg(Alpha
        /// SubSys ..." gives "Alpha"; null when "Msg(" is absent.
        /// </summary>
        string GetFrom()
        {
            return this.GetStr(0, "Msg(", ' ');
        }
        /// <summary>
        /// Convenience form that keeps only From.
        /// </summary>
        public void ParseMessage(out string From)
        {
            string To = null, Msg = null;
            this.ParseMessage(out From, out To, out Msg);
        }
        /// <summary>
        /// Fill information to first record from string 'Msg(From SubSys To ...) Text mssg. Optional(TSEM(To) RM(To) MPI(From))'
        /// and information in next elements from string 'TSEM (number) RM (text) MPI (text)'
        /// </summary>
        /// <param name="From">Sender</param>
        /// <param name="To">Destination</param>
        /// <param name="Msg">Text of message</param>
        public void ParseMessage(out string From, out string To, out string Msg)
        {
            if (this.m_Record == null)
            {
                throw new System.SystemException("First call begin function.");
            }
            // Only From is read from the record; To and Msg are returned as null.
            From = this.GetFrom();
            Msg = null;
            To = null;
        }
        /// <summary>
        /// Finds element (SetElement passes the name plus " (") in the joined text from start_index
        /// and returns -1 if it is absent. The character right after '(' is taken without checking;
        /// scanning starts after it at depth 1, each '(' raises the depth, each ')' lowers it, and
        /// the scan stops at the ')' that brings it to 0 or at the end of the text. The text
        /// between the parentheses is stored as one element, or as one trimmed, non-blank element
        /// per line if it spans lines. Returns where scanning stopped, which is where the next
        /// search resumes.
        /// </summary>
        private int GetElement(string element, int start_index)
        {
            int m_Index = start_index;
            if ((m_Index = this.m_OneLine.IndexOf(element, m_Index)) < 0)
            {
                return -1;
            }
            m_Index = m_Index + element.Length + 1;
            int i = m_Index;
            int br = 1;
            while (i < this.m_OneLine.Length)
            {
                if (this.m_OneLine[i] == '(')
                {
                    br++;
                }
                else if (this.m_OneLine[i] == ')')
                {
                    br--;
                }
                if ((br == 0) && ((this.m_OneLine[i] == ')') || (this.m_OneLine[i] == '\n')))
                {
                    break;
                }
                i++;
            }
            // Example: "TSEM (12)\n" searched for "TSEM (": the match is at 0, m_Index is 7, the
            // scan stops at once at the ')' at 7, and Substring(6, 1) stores "12".
            string s = this.m_OneLine.Substring(m_Index - 1, i - m_Index + 1);
            string[] all = s.Split(new char[1] { '\n' });
            if (all.Length > 1)
            {
                for (int j = 0; j < all.Length; j++)
                {
                    string s1 = all[j];
                    if (string.IsNullOrEmpty(s1))
                    {
                        continue;
                    }
                    s1 = s1.Trim();
                    if (string.IsNullOrEmpty(s1))
                    {
                        continue;
                    }
                    this.m_Elements.Add(s1);
                }
            }
            else
            {
                this.m_Elements.Add(s);
            }
            return i;
        }
        /// <summary>
        /// Plain substring test on the joined text, without the " (" that SetElement adds and
        /// without a Begin check; before any Begin the text is empty, so the result is false.
        /// </summary>
        public bool HasElement(string element)
        {
            return (this.m_OneLine.IndexOf(element) > -1);
        }
        /// <summary>
        /// Replaces the collected elements with those from every occurrence of "element (" in the
        /// joined text, each search starting where the previous parenthesised part ended. Returns
        /// how many were collected, which can exceed the number of occurrences when one spans
        /// lines.
        /// </summary>
        public int SetElement(string element)
        {
            if (this.m_Record == null)
            {
                throw new System.SystemException("First call begin function.");
            }
            this.m_Elements.Clear();
            int i = 0;
            while ((i = this.GetElement(element + " (", i)) < this.m_OneLine.Length)
            {
                if (i == -1)
                {
                    break;
                }
            }
            return this.m_Elements.Count;
        }
        /// <summary>
        /// Looks only in the elements from the last SetElement; the first element containing key
        /// wins, and the number is parsed right after key, e.g. key "id=" in "id=7, x" gives 7.
        /// </summary>
        public int? GetNumOfElement(string key, bool hex)
        {
            if (this.m_Record == null)
            {
                throw new System.SystemException("First call begin function.");
            }
            this.GetNumFormat(ref hex);
            foreach (string element in this.m_Elements)
            {
                int idx;
                if ((idx = element.IndexOf(key)) >= 0)
                {
                    return this.GetNum(element, idx + key.Length, hex);
                }
            }
            return null;
        }

        public string GetStrOfElement(string key)
        {
            return this.GetStrOfElement(key, ')');
        }
        /// <summary>
        /// Reads after key up to sep or the end of the element; stored elements exclude their own
        /// closing parenthesis, so with the default ')' this reads to the end unless an inner ')'
        /// follows.
        /// </summary>
        public string GetStrOfElement(string key, char sep)
        {
            if (this.m_Record == null)
            {
                throw new System.SystemException("First call begin function.");
            }
            foreach (string element in this.m_Elements)
            {
                int idx;
                if ((idx = element.IndexOf(key)) >= 0)
                {
                    return this.GetStr(element, idx + key.Length, sep);
                }
            }
            return null;
        }

        public string GetStrOfElement()
        {
            return this.GetStrOfElement(')');
        }
        /// <summary>
        /// Repeat
        /// </summary>
        public string GetStrOfElement(params char[] sep)
        {
            if (this.m_Record == null)
            {
                throw new System.SystemException("First call begin function.");
            }
            // Only the first element is read, from its start up to the first of the separators.
            if (this.m_Elements.Count > 0)
            {
                return this.GetStr(this.m_Elements[0], 0, sep);
            }
            return null;
        }
        /// <summary>
        /// Returns each element up to its first ')', or null, not an empty array, when no elements
        /// were collected.
        /// </summary>
        public string[] GetStrsOfElement()
        {
            if (this.m_Record == null)
            {
                throw new System.SystemException("First call begin function.");
            }
            string[] strs = new string[this.m_Elements.Count];
            for (int i = 0; i < this.m_Elements.Count; i++)
            {
                strs[i] = this.GetStr(this.m_Elements[i], 0, ')');
            }
            return strs.Length > 0 ? strs : null;
        }
        #endregion
        /// <summary>
        /// Helper function for parsing dest.
        /// </summary>
        /// <param name="Dest">'dest[id_or_descr]'</param>
        /// <param name="Id">Number</param>
        /// <returns>dest</returns>
        public string ParseDest(string Dest, out int? Id)
        {
            string res = null;
            res = this.GetStr(Dest, 0, '[');
            // Example: "dest[12]" gives "dest" and parses from index 5, giving 12; without '['
            // parsing starts past the end and Id is null. A forced format still applies, so under
            // ForceHex "dest[12]" gives 18.
            Id = this.GetNumber(Dest, res.Length + 1, false);
            return res;
        }
        /// <summary>
        /// Helper function for parsing dest.
        /// </summary>
        /// <param name="Dest">'dest[id_or_descr]'</param>
        /// <param name="Id">Name</param>
        /// <returns>dest</returns>
        public string ParseDest(string Dest, out string Id)
        {
            string res = null;
            res = this.GetStr(Dest, 0, '[');
            // The name between '[' and ']', or up to the end if no ']' follows; "" when Dest has
            // no '['. Example: "dest[abc]" gives "dest" and "abc".
            Id = res.Length < Dest.Length ? this.GetStr(Dest, res.Length + 1, ']') : "";
            return res;
        }
        /// <summary>
        /// Helper function for parsing dest. Returns
        /// 'Id' as name and 'Par' as a number from '...' specified by index
        /// </summary>
        /// <param name="Dest">'dest[id_or_descr]'</param>
        public string ParseDestEx(string Dest, string Index, out string Id, out int? Par)
        {
            string res = null;
            res = this.GetStr(Dest, 0, '[');
            Id = res.Length < Dest.Length ? this.GetStr(Dest, res.Length + 1, ']') : "";
            // Par is the number after the Index marker anywhere in Dest, e.g. Index "p=" in
            // "q[name p=3]" gives 3; it is null when the marker is missing.
            Par = this.GetNum(Dest, Index, false);
            return res;
        }
    }

}

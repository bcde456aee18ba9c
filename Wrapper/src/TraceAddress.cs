using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;

using Wrapper.Trace;

namespace Wrapper
{
    // represent all the addresses that can be session of a call. ie: station, user, port...
    // can be added easily by inheritance

    abstract class TraceAddress
    {       
        private const string m_CommonHexFormat = "{0} (0x{1:x})";
        private const string m_CommonDecFormat = "{0} ({1})";
        private const string m_CommonNameDecFormat = "{0} ({1})";
        private const string m_CommonNameHexFormat = "{0} (0x{1:x})";

        public int Id;            

        #region members

            // address values
            protected object[] m_Value;

            // optional status : for user up/down...
            protected string m_Status;
          
            // start_time and end_time are the first and last trace recording the 
            // address is mentioned. It allows address timeline management
            protected uint m_StartTime;
            protected uint m_Time;

            protected uint? m_EndTime;

            // we link other addresses to each other, ie: port > stations > . . . 
            // link from an address to another ensure that the linked datas
            // (those from inherited object) of this address
            // will also be linked to the db along with all the data 
            // from the link path : ie: link station to user then port
            // all those will be saved to the db
            // this list keep the list of directly linked addresses
            private List<int> m_Links;
            private List<int> m_TraceIds;

            private Dictionary<System.Type, List<int>> m_TypeLinks;

            protected string m_FileName;
            
            // help DBAccessor to link appropriately (insert if modified, track Id)
            protected bool m_Modified;
            public bool Modified { get { return m_Modified; } set { m_Modified = value; } }

            // I need a way to access my TraceAnalyzerManager object
            private TraceAnalyzerManager m_Mng;            
            public TraceAnalyzerManager m_Tm { get { return m_Mng; } }

            // I need a way to access my traceRecord
            private TraceRecordBase m_TraceRec;
            public TraceRecordBase TraceRec { get { return m_TraceRec; } }

            public DbAccessor m_Accessor;
        
        #endregion

        #region properties

            public object[] Value { get { return m_Value; } }

            public string Status { get { return m_Status; } set { m_Status = value; m_Modified = true; } }

            public uint StartTime { get { return m_StartTime; } set { m_StartTime = value; m_Modified = true; } }
            public uint Time { get { return m_Time; } set { m_Time = value; m_Modified = true; } }

            public uint? EndTime { get { return m_EndTime; } set { m_EndTime = value; m_Modified = true; } } 

            public string   FileName { get { return m_FileName;} set { m_FileName = value; m_Modified = true; } }

        #endregion

        #region ctor

            /// <summary>
            /// A null Value leaves m_Value null. Call SetValue before GetValue, PrintValue or any
            /// value comparison.
            /// </summary>
            public TraceAddress(TraceAnalyzerManager Mng, TraceRecordBase traceRec, uint StartTime, object[] Value)
            {
                m_Mng   = Mng;
    
                if(Value != null)
                    SetValue(Value);

                m_StartTime = StartTime;
                m_Time      = StartTime;
            
                m_Links     = new List<int>();
                m_TraceIds  = new List<int>();
                m_TypeLinks = new Dictionary<System.Type, List<int>>();

                Id          = -1;    
            
                // A new address starts as modified, so GetAddressIdsByType(type, true) reports it.
                m_Modified  = true;    

                m_Status    = null;            

                m_TraceRec = traceRec;
            }            
        #endregion

        #region public methods

            #region values

                public void SetValue(object[] value)
                {
                    // The elements are copied into a new array, so later changes to the caller's
                    // array are not seen here.
                    m_Value = new object[value.Length];
                    for(int i = 0; i < Value.Length; i++)
                        Value[i] = value[i];

                    m_Modified = true;
                }

                // setEndTime filters by status since user up/down can appear interlaced, ie: a user can go down before 
                // going up again
                public void SetEndTime(uint time, string status)
                {
                    // Plain string equality, so a null status matches only a null Status.
                    if (status == Status)
                        EndTime = time;
                }

                // updating endTime whatever the status
                public void SetEndTime(uint time)
                {
                    EndTime = time;
                }

                /// <summary>
                /// Only the first value, and only when it is a boxed int; any other type gives
                /// null.
                /// </summary>
                public virtual int? GetValue()
                {
                    if (m_Value.Length > 0)
                        return m_Value[0] as int?;

                    return null;
                }

            #endregion

            #region print

                // print the address as a string
                public string Print(string Table, object Member)
                {
                    return Print(Table, "Id", "Name", GetCommonFormat(), Member, null);
                }

                public string Print(string Table, string Format, object Member)
                {
                    return Print(Table, "Id", "Name", Format, Member, null);
                }

                public string Print(string Table, string Id, string Column, string Format, object Member, string Default)
                {
                    // Fallback text is Member in hex or decimal (255 gives "0xff" under ForceHex).
                    // It is returned when there is no db, no table, or not exactly one matching
                    // row.
                    string nFormat = (m_Tm.NumFormat == TraceNumFormat.ForceHex) ? "0x{0:x}" : "{0}";
                    Default  = (Default == null) ? String.Format(nFormat, Member) : Default;

                    if (Member == null) 
                        return Default;

                    if (m_Accessor == null) 
                        return Default;

                    if (!m_Tm.m_Preferences.m_UseDb) 
                        return Default;

                    DbDataTable t = m_Accessor.GetTable(Table);

                    if (t == null) 
                        return Default;

                    // Filter expression is Id + "=" + Member, for example "Id=12". Member's text
                    // must be a valid literal for DataTable.Select.
                    DataRow[] r = t.Select(Id + "=" + Member.ToString());
                    
                    if (r.Length != 1) 
                        return Default; 

                    // {0} is the column value and {1} is Member. Member 12 with the hex format
                    // gives "name (0xc)".
                    return String.Format(Format, r[0][Column], Member);
                }

                public string Print(string Table, string Id, string Column, string Format, object Member)
                {
                    return Print(Table, Id, Column, Format, Member, null);
                }

                public string PrintTime(AddressTime Time, TracePrintTimeFormat Type)
                {
                    // No EndTime means the address is still open, shown as "inf".
                    if (Time == AddressTime.End)                    
                        return (EndTime != null) ? m_Tm.FormatTraceTime((uint)EndTime, Type) : "inf";
                    else if (Time == AddressTime.Start)
                        return m_Tm.FormatTraceTime(StartTime, Type);

                    return m_Tm.FormatTraceTime(this.Time, Type);
                                        
                }

                public string PrintName(string Table, string idColName, object Member)
                {
                    return Print(Table, idColName, "Name", GetCommonNameFormat(), Member);
                }

                public string PrintName(string Table, object Member)
                {
                    return Print(Table, "Id", "Name", GetCommonNameFormat(), Member);
                }

                public string PrintValue(int Idx)
                {
                    string format = (m_Tm.NumFormat == TraceNumFormat.ForceHex) ? "0x{0:x}" : "{0}";

                    // An index past the end gives an empty string. A negative index still throws.
                    if (Idx >= Value.Length)
                        return "";

                    return string.Format(format, Value[Idx]);
                }
            #endregion

            #region get column

                protected string GetCommonFormat()
                {
                    return (m_Tm.NumFormat == TraceNumFormat.ForceHex) ? "{0} (0x{1:x})" : "{0} ({1})";
                }

                protected string GetCommonNameFormat()
                {
                    return (m_Tm.NumFormat == TraceNumFormat.ForceHex)  ? "{0} (0x{1:x})" : "{0} ({1})";
                }
           
                /// <summary>
                /// A missing table returns Member's text. Every other miss returns null.
                /// </summary>
                public object GetColumnVal(string Table, string Id, string Column, object Member)
                {
                    if (Member == null) 
                        return null;

                    if (m_Accessor == null) 
                        return null;

                    if (!m_Tm.m_Preferences.m_UseDb)
                        return null;                   

                    DbDataTable t = m_Accessor.GetTable(Table);

                    if (t == null) 
                        return Member.ToString();

                    DataRow[] r = t.Select(Id + "=" + Member.ToString());
                    if (r.Length != 1) 
                        return null; 

                    return r[0][Column];
                }
            #endregion

            #region link

                // link TraceAddress.cs between each other
                // we keep link of each type we link as a list
                public void Link(TraceAddress Addr)
                {   
                    if (Addr == null)
                        return;

                    // Exists reads this shared static field, so it must be set right before each
                    // Exists call.
                    TraceIntExists.m_Id = Addr.Id;

                    if (!m_Links.Exists(TraceIntExists.Exists))
                    {
                        m_Links.Add(Addr.Id);
                        LinkType(Addr);
                    }

                    // Reset to our own Id before checking the other side's list.
                    TraceIntExists.m_Id = Id;

                    if (!Addr.m_Links.Exists(TraceIntExists.Exists))
                    {
                        Addr.m_Links.Add(Id);
                        Addr.LinkType(this);
                    }

                    // Both sides are marked modified even when the link already existed.
                    m_Modified = true;
                    Addr.Modified = true;
                }

                /// <summary>
                /// Links only when no address of Addr's type is linked yet, so the first one of
                /// each type is kept.
                /// </summary>
                public void TryLinkFirst(TraceAddress Addr)
                {
                    if (Addr == null)
                        return;

                    List<int> l = null;
                   
                    m_TypeLinks.TryGetValue(Addr.GetType(), out l);
                    
                    if (l == null || l.Count == 0)
                        Link(Addr);
                   
                    return;
                }

                // return the linked address with this id
                public TraceAddress GetLinked(int Id)
                {
                    // Only direct links count. The collection indexer gives null for ids past its
                    // end.
                    if (m_Links.IndexOf(Id) > -1)
                        return m_Tm.m_AllAddress[Id];

                    return null;
                }

                // return the linked addresses of the type AddressType
                public TraceAddress[] GetLinked(System.Type AddressType)
                {
                    // Exact type match, so subclasses are not returned. Returns null rather than
                    // an empty array when nothing matches.
                    if (m_Links.Count == 0)
                        return null;

                    List<TraceAddress> l = new List<TraceAddress>();


                    foreach (int i in m_Links)
                    {
                        if (m_Tm.m_AllAddress[i].GetType() == AddressType)
                            l.Add(m_Tm.m_AllAddress[i]);
                    }

                    if (l.Count == 0)
                        return null;

                    return l.ToArray();
                }
            
                public TraceAddress[] GetLinked(System.Type AddressType, string Status)
                {
                    if (m_Links.Count == 0)
                        return null;

                    List<TraceAddress> l = new List<TraceAddress>();


                    foreach (int i in m_Links)
                    {
                        if (m_Tm.m_AllAddress[i].GetType() == AddressType)
                        {
                            // A null Status takes every address of the type. Otherwise addresses
                            // whose Status is null are skipped.
                            if (Status == null)
                                l.Add(m_Tm.m_AllAddress[i]);
                            else if (Status != null && m_Tm.m_AllAddress[i].Status != null)
                            {
                                if (m_Tm.m_AllAddress[i].Status == Status)
                                    l.Add(m_Tm.m_AllAddress[i]);

                            }
                        }
                    }

                    if (l.Count == 0)
                        return null;

                    return l.ToArray();
                }

                /// <summary>
                /// A candidate must also be directly linked to every given address. Called with no
                /// extra addresses, Addresses is an empty array and every candidate passes.
                /// </summary>
                public TraceAddress[] GetLinked(System.Type AddressType, string Status, params TraceAddress[] Addresses)
                {
                    if (m_Links.Count == 0)
                        return null;

                    List<TraceAddress> l = new List<TraceAddress>();

                    foreach (int i in m_Links)
                    {
                        if (m_Tm.m_AllAddress[i].GetType() == AddressType)
                        {
                            TraceAddress tmp = null;

                            if (Status == null)
                                tmp = m_Tm.m_AllAddress[i];
                            else if (Status != null && m_Tm.m_AllAddress[i].Status != null)
                                if (m_Tm.m_AllAddress[i].Status == Status)
                                    tmp = m_Tm.m_AllAddress[i];
                                
                            if (tmp != null)
                            {
                                // if no addresses specified, we take the first address with the type
                                // and the given status
                                if (Addresses == null)
                                    l.Add(tmp);
                                else
                                {
                                    // assuming that all the given addresses have the same type,
                                    // we need to check if the Addresses[j] has m_Links to the temp address 
                                    foreach (TraceAddress t in Addresses)
                                        if (t.GetLinked(tmp.Id) == null)
                                        {
                                            tmp = null;
                                            break;
                                        }
                                         

                                    // if the tmp is not null then all the conditions were correct
                                    // so we can add tmp to the list and break out
                                    if (tmp != null)
                                        l.Add(tmp);

                                    // else we keep iterating
                                }

                            }                           
                        }
                    }
                    
                    if (l.Count == 0)
                        return null;

                    return l.ToArray();
                }

                // typically removeLinked represent a complete shutdown : user, port whatever
                // we both remove them from the site's links and the site from our links
                public void RemoveLinked(System.Type AddressType)
                {
                    if (m_Links.Count == 0)
                        return;

                    List<int> l = null;

                    m_TypeLinks.TryGetValue(AddressType, out l);
                    if (l != null)
                        m_TypeLinks.Remove(AddressType);

                    // Walks backwards so RemoveAt does not shift entries that have not been
                    // visited yet.
                    for (int i = m_Links.Count - 1; i >= 0; i--)
                        if (m_Tm.m_AllAddress[m_Links[i]].GetType() == AddressType || m_Links[i] == Id)
                            m_Links.RemoveAt(i);
                }

                // return true if a link with AddressType type exist
                public bool IsLinked(System.Type AddressType)
                {
                    if (AddressType == null)
                        return false;

                    List<int> l = null;
                    m_TypeLinks.TryGetValue(AddressType, out l);

                    // The key is removed together with its links, so this turns false after
                    // RemoveLinked.
                    return (l != null) ? true : false;
                }

                // end time is set to all the link of a certain type
                // this is very useful for routers. because if we link the router with port, fw, user and so
                // we don't want to set endtime for each of them separatly
                // example:
                //              SetEndTime(typeof(CCRUser), EndTime);
                //
                public void SetEndTime(System.Type AddressType, uint EndTime)
                {
                    if (AddressType == null)
                        return;

                    List<int> l = null;
                    m_TypeLinks.TryGetValue(AddressType, out l);

                    if (l == null)
                        return;

                    // Only the linked addresses get the end time, through the overload that
                    // ignores status; this address's own EndTime is unchanged.
                    foreach (int j in l)
                        m_Tm.m_AllAddress[j].SetEndTime(EndTime);
                }

                // GetAllLinked retreive linked TraceAddresses.cs of a certain Type
                // use if you need to retreive a lot of them but you can better look at
                // GetOldestAddress which retreive you the oldest one linked
                public List<TraceAddress> GetAllLinked(System.Type AddressType)
                {
                    // Never returns null, only an empty list.
                    return  Linked( this,
                                    AddressType,
                                    null,
                                    -1);
                }

                // overload which provided some values for the account
                // longest memory processing, use if needed
                public List<TraceAddress> GetAllLinked(System.Type AddressType, params object[] Values)
                {
                    return Linked(  this,
                                    AddressType, 
                                    null, 
                                    -1,
                                    Values);
                }

                /// <summary>
                /// The whole chain is collected first, because removing links as we go would cut
                /// the walk short.
                /// </summary>
                public void RemoveAllLinked(System.Type AddressType)
                {
                    List<TraceAddress> l = Linked(this, AddressType, null, -1);

                    foreach(TraceAddress o in l)
                        o.RemoveLinked(AddressType);

                    RemoveLinked(AddressType);
                }

                private void RemoveLinked(TraceAddress Address, System.Type AddressType)
                {
                    if (Address.m_TypeLinks.Count == 0)
                        return;

                    List<int> l = null;
                    Address.m_TypeLinks.TryGetValue(AddressType, out l);

                    
                }

                // return the oldest address of a certain type which is linked
                public TraceAddress GetOldestAddress(System.Type AddressType)
                {
                    // Ties keep this address. It is also returned when nothing of the type is
                    // linked.
                    List<TraceAddress> l = GetAllLinked(AddressType);

                    if (l.Count == 0)
                        return this;

                    TraceAddress t = GetOldestAddress(l.ToArray());

                    if (t.StartTime < StartTime)
                        return t;

                    return this;
                }

                /// <summary>
                /// Depth-first walk that only passes through addresses of AddressType. A different
                /// type in between ends that branch. Parent skips the address we came from, and the
                /// IndexOf check stops cycles.
                /// </summary>
                private List<TraceAddress> Linked(TraceAddress Address, System.Type AddressType, List<TraceAddress> List, int Parent)
                {
                    List<TraceAddress> l;

                    if (List == null)
                        l = new List<TraceAddress>();
                    else
                        l = List;

                    if (Address.m_Links.Count == 0)
                        return l;

                    foreach (int i in Address.m_Links)
                    {
                        if (i != Parent && l.IndexOf(m_Tm.m_AllAddress[i]) < 0 && m_Tm.m_AllAddress[i].GetType() == AddressType)
                        {
                            l.Add(m_Tm.m_AllAddress[i]);
                            l = Linked(m_Tm.m_AllAddress[i], AddressType, l, Address.Id);
                        }
                    }

                    return l;
                }

                private List<TraceAddress> Linked(TraceAddress Address, System.Type AddressType, List<TraceAddress> List, int Parent, object[] Values)
                {
                    List<TraceAddress> l;

                    if (List == null)
                        l = new List<TraceAddress>();
                    else
                        l = List;

                    if (Address.m_Links.Count == 0)
                        return l;

                    foreach (int i in Address.m_Links)
                    {
                        if (i != Parent && l.IndexOf(m_Tm.m_AllAddress[i]) < 0 && m_Tm.m_AllAddress[i].GetType() == AddressType)
                        {
                            // Values are compared only up to the shorter of the two lengths. A
                            // null entry in Values throws.
                            bool b = true;
                            if (Values != null)
                                for (int j = 0; j < Values.Length && j < m_Tm.m_AllAddress[i].m_Value.Length; j++)
                                    if (Values[j].Equals(m_Tm.m_AllAddress[i].m_Value[j]) == false)
                                    {
                                        b = false;
                                        break;
                                    }

                            if (b == true)
                                l.Add(m_Tm.m_AllAddress[i]);

                            // The walk continues past an address whose values did not match, so
                            // matching addresses behind it are still found.
                            l = Linked(m_Tm.m_AllAddress[i], AddressType, l, Address.Id, Values);
                        }
                    }

                    return l;
                }

                /// <summary>
                /// The per-type id list is created on the first link of that type.
                /// </summary>
                private void LinkType(TraceAddress Addr)
                {
                    List<int> l = null;

                    if (m_TypeLinks.TryGetValue(Addr.GetType(), out l) == false)
                    {
                        l  = new List<int>();
                        m_TypeLinks.Add(Addr.GetType(), l);
                    }

                    l.Add(Addr.Id);
                }
            #endregion

            public TraceAddress GetAddress(System.Type AddressType, params object[] Values)
            {
                // Searches every address in the manager, not just linked ones: exact type and
                // element-wise Equals.
                return m_Tm.m_AllAddress.GetAddressByTypeAndValue(AddressType, null, Values); 
            }

            // put the trace atached to the rec also into the traceaddress so all addresses 
            // at the end of links see that they were touched by this trace
            public void LinkTraceRecord(TraceRecordBase Rec)
            {
                if (m_Tm.m_Preferences.m_Mode == TraceAnalyzerMode.FromFile)
                    return;

                // Each record id is kept only once.
                if (m_TraceIds.IndexOf(Rec.Id) > -1)
                    return;

                m_TraceIds.Add(Rec.Id);
            }

            public static TraceAddress GetOldestAddress(TraceAddress[] Addresses)
            {
                if (Addresses == null)
                    return null;

                // Starting at the maximum lets any real start time win. An empty array gives null.
                uint OldestTime = UInt32.MaxValue;
                TraceAddress OldestT = null;

                foreach (TraceAddress t in Addresses)
                    if (t.StartTime < OldestTime)
                    {
                        OldestTime = t.StartTime;
                        OldestT = t;
                    }

                return OldestT;
            }

        #endregion
    }   
}

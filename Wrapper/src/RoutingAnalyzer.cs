/*
 * Builds a per-call routing picture from trace records and shows it as a call list and a routing
 * tree. The CP, CCR, CC and CPM handlers registered in Init read each record through the shared
 * m_Tar reader. They turn call references (CRs) into Stp addresses, chains of CCRDest destination
 * addresses, virtual addresses and forwarding entries, and keep per-CR bookkeeping in dictionaries
 * keyed by call reference. CP_SETUP_IND must be seen for a CR before its CCR route confirmations,
 * because it creates those dictionary entries. Display filters the Stp addresses by the
 * preferences and fills the list view, and CreateRoutingTree starts from one CR and follows
 * SETUP_REQ legs and virtual addresses into further calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Wrapper;
using Wrapper.Trace;
using System.Drawing;

namespace Wrapper
{
    /// <summary>
    /// Each handler looks its Stp up by CR and then extends that call's graph of linked addresses.
    /// The row map and the per-CR dictionaries are emptied in Start, so state from one run does not
    /// leak into the next.
    /// </summary>
    class RoutingAnalyzer : TraceAnalyzer
    {                
        /// <summary>
        /// Assigned in Start from the RoutingDisplay control; Display passes it to
        /// RefreshStpListView, so Start has to run first.
        /// </summary>
        private ListView m_List;
        /// <summary>
        /// Shared record reader. Each handler calls Begin with the current record before any
        /// IsMessage, SetElement or Get call. Element reads apply to the element chosen by the last
        /// SetElement, so a Get call must come after the SetElement that selected its element.
        /// </summary>
        private TraceAnalyzerRecord m_Tar;
        /// <summary>
        /// Maps each Stp already shown to its row, so RefreshStpListView updates that row in place
        /// instead of adding a second row for the same call.
        /// </summary>
        private Dictionary<Stp, StpListViewItem> m_ListItems;
        /// <summary>
        /// Per CR, the next sequence position for a new CCRDest. Each creation uses m_LastTo[cr]++,
        /// so positions run 0, 1, 2 and m_LastTo[cr] - 1 names the newest one. CP_SETUP_IND sets it
        /// to 0 and a not-enough confirmation resets it.
        /// </summary>
        private Dictionary<int, int> m_LastTo;
        /// <summary>
        /// Per CR, the ids of CCRDest addresses bound by route confirmations. ParseDestination
        /// searches this list to tell whether a confirmation refers to a destination that is
        /// already bound. Entries are removed when matched or replaced.
        /// </summary>
        private Dictionary<int, List<int>> m_LastBinded;
        /// <summary>
        /// Per CR, the id of a CCRDest that new destinations hang from when present;
        /// ParseDestination checks it before any other choice of parent.
        /// </summary>
        private Dictionary<int, int> m_MultiRouting;
        /// <summary>
        /// Per CR counter, set to 0 on CP_SETUP_IND and emptied in Start.
        /// </summary>
        private Dictionary<int, int> m_LastRouting;
        /// <summary>
        /// Keyed by the call's value, the 'IN calling:...~IN called:...' text taken from
        /// CCR_ROUTE_REQ. It is attached to the next ROUTER destination of that call and then set
        /// to null.
        /// </summary>
        private Dictionary<int, string> m_LastStpRouterExtra;
        /// <summary>
        /// Per CR, the forwardings recorded from user forwarding info; each holds the source type
        /// and id and the target type and id.
        /// </summary>
        private Dictionary<int, List<CCRForw>> m_Forwardings;
        /// <summary>
        /// Set by LoadSettings; read by the list filters and by the CR filter in CP_SETUP_IND.
        /// </summary>
        public RoutingPref m_Preferences;
        /// <summary>
        /// Remembers the selected tree node by position, because the tree is cleared and rebuilt
        /// and the old node object is gone afterwards.
        /// </summary>
        private class SelectedNode
        {
            /// <summary>
            /// m_Level is the node's TreeNode.Level and m_Index its index among its siblings; -1 in
            /// both means nothing was selected.
            /// </summary>
            public int m_Level;
            public int m_Index;

            public SelectedNode(int index, int level)
            {
                this.m_Index = index;
                this.m_Level = level;
            }
        }
        /// <summary>
        /// Registers the display, settings and preference types under the analyzer key and creates
        /// the dictionaries once; Start empties them for each run.
        /// </summary>
        public RoutingAnalyzer() : base("WRAPPER_TRACE_ANALYZER_ROUTING")
        {
            AddDisplayControl(typeof(RoutingDisplay));
            AddSettingsControl(typeof(RoutingSettings));
            AddPreferences(typeof(RoutingPref));
            m_Tar = new TraceAnalyzerRecord(this);
            m_ListItems = new Dictionary<Stp, StpListViewItem>();
            m_LastTo = new Dictionary<int, int>();
            m_LastBinded = new Dictionary<int, List<int>>();
            m_LastRouting = new Dictionary<int, int>();
            m_LastStpRouterExtra = new Dictionary<int, string>();
            m_MultiRouting = new Dictionary<int, int>();
            m_Forwardings = new Dictionary<int, List<CCRForw>>();
          
        }
        
               
        /// <summary>
        /// Binds each trace id to the handler that parses it, and names the database tables and
        /// columns the analyzer asks for.
        /// </summary>
        public override void Init()
        {
            AddTraceId("CP_MESS", new Trace.OnTraceRecord(AnalyzeCpMess));
            AddTraceId("CCR_MESS", new Trace.OnTraceRecord(AnalyzeCcrMess));
            AddTraceId("CC_MESS", new Trace.OnTraceRecord(AnalyzeCcMess));
            AddTraceId("CPM_MESS", new Trace.OnTraceRecord(AnalyzeCpmMess));
                     
            AddNeededDbColumns("CCT_PORTS", "Name,StackId");
            AddNeededDbColumns("CCT_ROUTERS", "Name,RouterType");
            AddNeededDbColumns("CCT_USERS", "Name");
            AddNeededDbColumns("CCT_STATIONS", "Name");
            AddNeededDbColumns("CCT_PORT_TYPES", "Name");
            AddNeededDbColumns("CCT_BUNDLES", "Name");
            AddNeededDbColumns("SST_DISAS", "Name");
            AddNeededDbColumns("CCT_RING_GROUPS", "Name");
            AddNeededDbColumns("CCT_RING_TABS", "Name");
            AddNeededDbColumns("SST_MODEMS", "Name");
            AddNeededDbColumns("CCT_SETS", "Name");
            AddNeededDbColumns("SST_BIOS", "Name");
            AddNeededDbColumns("SST_AUXS", "Name");
            AddNeededDbColumns("SST_OBJCALLBACKS", "Name");
            AddNeededDbColumns("CCT_COMPLEX_ROUTERS", "Name");
            AddNeededDbColumns("SST_HTTPSMS_CALLBACKS", "Name");

            AddPreferences(typeof(RoutingPref));
          
        }

        /// <summary>
        /// Takes the list from the display. For file input it adds a FileName column, which
        /// RefreshStpListView fills as sub-item 9. Clearing the maps drops rows and per-CR counters
        /// from any earlier run.
        /// </summary>
        public override void Start()
        {
            m_List = ((RoutingDisplay)DisplayControl).m_List;            
            if (this.m_Tm.Mode == TraceAnalyzerMode.FromFile)
            {
                ColumnHeader col = new ColumnHeader();
                col.Width = 150;
                col.Text = "FileName";
                m_List.Columns.Add(col);
            }
            m_ListItems.Clear();
            m_LastTo.Clear();
            m_LastBinded.Clear();
            m_LastRouting.Clear();
            m_MultiRouting.Clear();
            m_Forwardings.Clear();
        }

        /// <summary>
        /// Keeps the loaded RoutingPref and turns m_VirtAddrActive off every time settings are
        /// loaded, whatever value was stored.
        /// </summary>
        public override void LoadSettings(Object Pref)
        {
            m_Preferences = Pref as RoutingPref;
            m_Preferences.m_VirtAddrActive = false;
        }
        /// <summary>
        /// Stores the current preferences object through the base SaveSettings overload.
        /// </summary>
        public void SaveSettings()
        {
            SaveSettings(m_Preferences);
        }
        /// <summary>
        /// Picks the Stp addresses to show from the preferences, then adds or updates one row per
        /// call. Without the call filter, it gathers the Stps linked to the chosen ports, stations
        /// and users, or takes all Stps when none of those filters is on. With the call filter, a
        /// single numeric CR of 0 or more and CR-only off, it uses the listed CRs. Any other
        /// call-filter setting falls back to all Stps.
        /// </summary>
        static void RefreshStpListView(RoutingAnalyzer Analyzer, ListView List, Dictionary<Stp, StpListViewItem> Items, TracePrintTimeFormat TimeType)
        {
            TraceAddress[] stps = null;
            List<TraceAddress> stpsInCr = new List<TraceAddress>();
            int crValue = 0;
            // crIsNumber holds only when the whole CR text parses as one int. "42" gives true and
            // 42; "-1" gives true but fails the crValue > -1 tests below; text that is not a
            // single integer gives false.
            bool crIsNumber = int.TryParse(Analyzer.m_Preferences.m_Cr, out crValue);

            if (!Analyzer.m_Preferences.m_CallFilter)
            {
                // Only addresses marked Modified add their linked Stps; an id whose address is
                // missing or unmodified adds nothing. The same steps repeat for stations and
                // users. A Stp linked to several chosen objects appears more than once, which only
                // updates its row again.
                if (Analyzer.m_Preferences.m_PortActive)
                {
                    int[] ports = RoutingSettings.GetIds(Analyzer.m_Preferences.m_Port);

                    if (ports != null)
                    {
                        foreach (int i in ports)
                        {
                            TraceAddress tadr = Analyzer.GetAddress(typeof(CCPort), i);
                            if (tadr != null && tadr.Modified)
                            {
                                stps = tadr.GetLinked(typeof(Stp));
                                if (stps != null)
                                    stpsInCr.AddRange(stps);
                            }
                        }
                    }
                }
                if (Analyzer.m_Preferences.m_StationActive)
                {
                    int[] station = RoutingSettings.GetIds(Analyzer.m_Preferences.m_Station);

                    if (station != null)
                    {
                        foreach (int i in station)
                        {
                            TraceAddress tadr = Analyzer.GetAddress(typeof(CCStation), i);
                            if (tadr != null && tadr.Modified)
                            {
                                stps = tadr.GetLinked(typeof(Stp));
                                if (stps != null)
                                    stpsInCr.AddRange(stps);
                            }
                        }
                    }
                }
          
                if (Analyzer.m_Preferences.m_UserActive)
                {
                    int[] usr = RoutingSettings.GetIds(Analyzer.m_Preferences.m_User);

                    if (usr != null)
                    {
                        foreach (int i in usr)
                        {
                            TraceAddress tadr = Analyzer.GetAddress(typeof(CCUser), i);
                            if (tadr != null && tadr.Modified)
                            {
                                stps = tadr.GetLinked(typeof(Stp));
                                if (stps != null)
                                    stpsInCr.AddRange(stps);
                            }
                        }
                    }
                }
                
                
                // With no object filter on, all Stps are taken. Otherwise the gathered list is
                // used even when it is empty, which gives no rows.
                if (!Analyzer.m_Preferences.m_UserActive && !Analyzer.m_Preferences.m_PortActive
                    && !Analyzer.m_Preferences.m_StationActive)
                {
                    stps = Analyzer.GetAddress(typeof(Stp), true, true);
                }
                else
                {
                    stps = stpsInCr.ToArray();
                }
            }
            else if (Analyzer.m_Preferences.m_CrActive && !Analyzer.m_Preferences.m_CrOnly && crIsNumber && crValue > -1)
            {
                // Resolves each id in the CR text to its Stp. One unknown CR ends the whole
                // refresh and leaves the rows as they were.
                int[] Crs = RoutingSettings.GetIds(Analyzer.m_Preferences.m_Cr);
                List<TraceAddress> sts = new List<TraceAddress>();
                foreach (int crid in Crs)
                {
                    TraceAddress addr = Analyzer.GetAddress(typeof(Stp), crid);

                    if (addr == null)
                        return;

                    sts.Add(addr);
                }
                stps = sts.ToArray();
            }
            else  
            {                
                stps = Analyzer.GetAddress(typeof(Stp), true, true);
            }

            // With no Stps at all, the list stays unchanged.
            if (stps == null)                            
                return;            

            for (int stpIndex = 0;stpIndex < stps.Length;stpIndex++ )
            {
                Stp st = stps[stpIndex] as Stp;
               
                    //hide proccessed sessions with cr filter                            
                    if (Analyzer.m_Preferences.m_CrActive && !Analyzer.m_Preferences.m_CrOnly && crIsNumber && crValue > -1)
                    {
                        if (RoutingSettings.IsInIds(Analyzer.m_Preferences.m_Cr, st.GetValue().Value))
                        {
                            st = st.GetOldestAddress(typeof(Stp)) as Stp;
                        }                        
                    }
                    else
                    {
                        if (st.Status != "SETUP_IND")
                            continue;
                    }
                    {
                        // Only the first linked virtual address is shown, in sub-item 2.
                        TraceAddress[] virts = st.GetLinked(typeof(VirtAddr));
                        TraceAddress[] lstVirt = st.GetLinked(typeof(VirtAddr));
                        StpListViewItem item = null;
                        Items.TryGetValue(st, out item);
                        // New rows are built in a fixed sub-item order that the update branch
                        // relies on: 0 time, 1 CR, 2 virtual address, 3 port, 4 port type, 5 user,
                        // 6 station, 7 Clip, 8 Cpn, 9 file name.
                        if (item == null)
                        {

                            item = new StpListViewItem();
                            item.m_Stp = st.GetValue().Value;
                            // WinForms honours sub-item colours, such as the port fore colour in
                            // sub-item 3, only when per-item style is off.
                            item.UseItemStyleForSubItems = false;
                            item.Text = st.PrintTime(TimeType);
                            // Calls without an end time are tinted light green; ended calls use
                            // the window colour.
                            Color c = (st.EndTime == null) ? Color.FromArgb(218, 241, 218) : SystemColors.Window;
                            item.BackColor = c;

                            item.SubItems.Add(st.GetCR());
                            if (lstVirt != null && lstVirt.Length > 0)
                                item.SubItems.Add(lstVirt[0].PrintValue(0));
                            else
                                item.SubItems.Add("");
                            item.SubItems.Add(st.PrintPort());

                            Color forecolor = st.GetPortColor();;
                            item.SubItems[3].ForeColor = forecolor;
                            item.SubItems.Add(st.PrintPortType());
                            item.SubItems.Add(st.PrintUser());
                            item.SubItems.Add(st.PrintStation());
                            item.SubItems.Add(st.Clip);
                            item.SubItems.Add(st.Cpn);
                            item.SubItems.Add((st.FileName == null) ? "" : st.FileName);
                     
                            List.Items.Add(item);
                            Items.Add(st, item);
                            
                            // With item style off, each sub-item keeps its own back colour, so the
                            // row colour is copied onto every sub-item.
                            SetBackColor(c, item);
                        }
                        else
                        {
                            // An update never turns a row green again; the row changes from green
                            // to the window colour once the call gets an end time. The file name
                            // and the port colour are not rewritten here.
                            item.Text = st.PrintTime(TimeType);
                            if(st.EndTime != null)
                            {
                                item.BackColor = SystemColors.Window;
                                SetBackColor(SystemColors.Window, item);
                            }
                            item.SubItems[1].Text = st.GetCR();
                            if (lstVirt != null && lstVirt.Length > 0)
                                item.SubItems[2].Text = lstVirt[0].PrintValue(0);
                            else
                                item.SubItems[2].Text = "";
                            item.SubItems[3].Text = st.PrintPort();

                            item.SubItems[4].Text = st.PrintPortType();
                            item.SubItems[5].Text = st.PrintUser();
                            item.SubItems[6].Text = st.PrintStation();
                            item.SubItems[7].Text = st.Clip;
                            item.SubItems[8].Text = st.Cpn;                            
                        }                      
                    }
            }
        }

  
        /// <summary>
        /// The loop includes sub-item 0, which WinForms keeps as the item's own text cell.
        /// </summary>
        static void SetBackColor(Color color, ListViewItem item)
        {
            foreach (ListViewItem.ListViewSubItem subitem in item.SubItems)
                subitem.BackColor = color;
        }
        /// <summary>
        /// Rebuilds the tree for one CR. It saves the old selection as index and level, clears the
        /// nodes inside BeginUpdate/EndUpdate, adds a SETUP_IND root labelled with the CR, and lets
        /// CreateWholeTree hang destinations and connected calls below it. An unknown CR leaves an
        /// empty tree.
        /// </summary>
        public static void CreateRoutingTree(TraceAnalyzer Analyzer, TreeView Tree, int CR)
        {
            // -1/-1 never equals a real node position, so no node is reselected when nothing was
            // selected.
            SelectedNode selNode = new SelectedNode(-1, -1);

            if (Tree.SelectedNode != null)
            {               
                selNode = new SelectedNode(Tree.SelectedNode.Index, Tree.SelectedNode.Level);                
            }
            Tree.BeginUpdate();
            Tree.Nodes.Clear();
            TraceAddress stp = Analyzer.GetAddress(typeof(Stp), CR);
            
            List<RoutingNode> allNodes = new List<RoutingNode>();
            if (stp != null)
            {
                // ids collects visited Stp ids for the whole recursion; it guards against loops
                // between calls.
                List<int> ids = new List<int>();
                Stp[] stps = new Stp[]{stp as Stp};
                RoutingNode mainIndNode = CreateStpIndNode("SETUP_IND",Analyzer, Tree.Nodes, stp);                
                CreateWholeTree(Analyzer,Tree,stps,mainIndNode,ids,selNode, allNodes);
                Tree.ExpandAll();
            }
            Tree.EndUpdate();
        }

        /// <summary>
        /// The label is '[CR : n]'; when the global show-times preference is on, the formatted
        /// start time is added, e.g. '[CR : 17, &lt;time&gt;]'.
        /// </summary>
        private static RoutingNode CreateStpIndNode(string type, TraceAnalyzer Analyzer, TreeNodeCollection nodes, TraceAddress stp)
        {
            string text = "";
            if (Analyzer.m_Tm.m_Preferences.m_ShowTimesForObjects)           
                text = string.Format("[CR : {0}, {1}]", stp.Value[0], Analyzer.m_Tm.FormatTraceTime(stp.StartTime,Analyzer.m_Tm.m_Preferences.m_TimeType));            
            else
                text = string.Format("[CR : {0}]", stp.Value[0]);
            
            RoutingNode node = new RoutingNode(stp.TraceRec, type, text);
            nodes.Add(node);
            return node;
        }
    
        /// <summary>
        /// Depth-first walk over calls. For each Stp not yet visited, CreateTree adds its
        /// destination chain under Start. Then the linked Stps are followed. A SETUP_REQ leg
        /// continues with its SETUP_IND calls under the node whose m_NextCr equals the leg's CR. A
        /// linked SETUP_IND continues under the last node whose m_Cr equals this call's CR. Ids
        /// carries visited Stp ids through every level and is returned so the caller keeps it.
        /// </summary>
        private static List<int> CreateWholeTree(TraceAnalyzer Owner, TreeView Tree, TraceAddress[] Stp, RoutingNode Start, List<int> Ids, SelectedNode SelNode, List<RoutingNode> allNodes)
        {
            List<RoutingNode> lastnodes = new List<RoutingNode>();
            foreach(TraceAddress stp in Stp)
            {                
                Stp nstp = (Stp)stp;
                // A visited Stp ends this level at once and skips any later Stps in the array;
                // this stops loops between calls that link each other.
                if (Ids.IndexOf(nstp.Id) > -1)
                    return Ids;
                
                List<int> ids = new List<int>();
                Ids.Add(nstp.Id);
                // CreateTree returns the collected nodes that lead to another call through a
                // virtual address. It returns null when the Stp has no destinations, and that also
                // ends this level.
                lastnodes = CreateTree(Owner, Tree, nstp, Start, ids, lastnodes, SelNode);

                if (lastnodes != null)
                {
                    allNodes.AddRange(lastnodes);
                }

                TraceAddress[] linked = nstp.GetLinked(typeof(Stp));               

                if (linked == null || lastnodes == null)
                    return Ids;
                foreach (TraceAddress linkstp in linked)
                {
                    Stp lStp = (Stp)linkstp;
                    if (lStp.Status == "SETUP_REQ")
                    {
                      
                        // Only SETUP_IND calls not yet visited are passed on, so each incoming
                        // call appears once.
                        TraceAddress[] indStops = lStp.GetLinked(typeof(Stp), "SETUP_IND");
                        List<TraceAddress> indStp = new List<TraceAddress>();
                        for (int i = 0; i < indStops.Length; i++)
                        {
                            if (Ids.IndexOf(indStops[i].Id) == -1)
                                indStp.Add(indStops[i]);
                        }
                        RoutingNode node=null;
                        // The parent is the first node whose m_NextCr is the SETUP_REQ's CR.
                        // Collected nodes are searched first, then the whole tree. When nothing
                        // matches, node stays null and CreateTree adds the calls at the top level
                        // of the tree.
                        foreach (RoutingNode tNode in allNodes)
                        {
                            if (tNode.m_NextCr == (int)lStp.Value[0])                            
                            {
                                node = tNode;
                                break;
                            }
                        }
                        if (node == null)
                        {
                            node = FindAnyNodeWithNextCr(Tree.Nodes, (int)lStp.Value[0]);
                        }                        
                        Ids = CreateWholeTree(Owner,Tree,indStp.ToArray(),node,Ids, SelNode, allNodes);
                    }
                    else if (lStp.Status == "SETUP_IND")
                    {
                        // A linked SETUP_IND call goes under the last node, in tree order, that
                        // carries this call's CR.
                        RoutingNode node = null;
                        node = GetLastCrNode(Tree, nstp);
                        TraceAddress[] add = new TraceAddress[1] { lStp };
                        Ids = CreateWholeTree(Owner, Tree, add, node, Ids, SelNode, allNodes);                        
                    }
                }
            }
            return Ids;
        }

        /// <summary>
        /// Depth-first, pre-order search that returns the first RoutingNode with the given
        /// m_NextCr, or null. Plain TreeNodes, such as the grey extra lines, are skipped along with
        /// their children.
        /// </summary>
        private static RoutingNode FindAnyNodeWithNextCr(TreeNodeCollection nodes, int nextCr)
        {
            RoutingNode ret = null;
            foreach (var treenode in nodes)
            {
                var tr = treenode as RoutingNode;
                if (tr != null)
                {
                    if (tr.m_NextCr == nextCr)
                    {
                        return tr;
                    }
                    else
                    {
                        ret = FindAnyNodeWithNextCr(tr.Nodes, nextCr);
                        if (ret != null)
                            return ret;
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Recursively adds one RoutingNode under Node for each CCRDest linked to Adr, or at the
        /// top of the tree when Node is null, then descends into that destination's own links.
        /// Destinations already in ids, or of type ORIGIN, are skipped, so a chain that links back
        /// on itself ends. A destination whose virtual address leads to a Stp gets m_NextCr and is
        /// added to nodes, so CreateWholeTree can attach the next call there. Returns null when Adr
        /// has no CCRDest links.
        /// </summary>
        private static List<RoutingNode> CreateTree(TraceAnalyzer Owner, TreeView Tree, TraceAddress Adr, TreeNode Node, List<int> ids, List<RoutingNode> nodes, SelectedNode SelNode)
        {
            TraceAddress[] dest = Adr.GetLinked(typeof(CCRDest));
            if (dest == null)
                return null;
            RoutingNode destN = null;
            for (int i = 0; i < dest.Length; i++)
            {
                CCRDest id = (CCRDest)dest[i];

                if (ids.IndexOf(id.Id) > -1)
                {
                    continue;
                }

                if (id.PrintType() == "ORIGIN")
                {
                    continue;
                }
                    

                // The ' <- CR:x' part names the first SETUP_IND call linked to this destination.
                TraceAddress[] lastVirt = id.GetLinked(typeof(Stp), "SETUP_IND");
                string cr_from = "";
                TraceAddress[] virtStp = null;
                if (lastVirt != null)
                {
                    cr_from += string.Format(" <- CR:{0}", Owner.m_Tm.PrintNum(lastVirt[0].GetValue().Value));
                }
                TraceAddress[] linkedVirt = id.GetLinked(typeof(VirtAddr));
                TraceAddress rAddr = id.GetAddress(typeof(Stp), id.Value[0]);
                int index = 0;
                // With a linked virtual address and a non-empty port text, the label part becomes
                // ', VPort:v'; the plain assignment drops any ' <- CR' text. ' -> CR:y' is then
                // added for the call reached through that address.
                if (linkedVirt != null)
                {
                    string vport = Owner.m_Tm.PrintNum(linkedVirt[0].GetValue().Value);
                    if (!string.IsNullOrEmpty(vport))
                    {
                        cr_from = string.Format(", VPort:{0}", vport);
                    }
                 
                    // A Stp of the virtual address that is linked together with rAddr is
                    // preferred; without one, any Stp linked to the virtual address is used.
                    virtStp = linkedVirt[0].GetLinked(typeof(Stp), null, rAddr);
                    if (virtStp == null)
                        virtStp = linkedVirt[0].GetLinked(typeof(Stp), null);
                    if (virtStp != null)
                    {
                        // Among several Stps, the first one whose Value has one element is chosen;
                        // if none does, index runs to Length and is clamped back to the last one.
                        // With Value lengths 2, 1, 2, index is 1. With lengths 2, 2, 2, the loop
                        // ends at 3 and index becomes 2.
                        if (virtStp.Length > 1)
                        {
                            for (; index < virtStp.Length; index++)
                            {
                                if (virtStp[index].Value.Length == 1)
                                    break;
                            }
                        }
                        index = index == virtStp.Length ? index - 1 : index;                        
                        cr_from += string.Format(" -> CR:{0}", Owner.m_Tm.PrintNum(virtStp[index].GetValue().Value));
                    }
                }
               
                    // Marking the destination visited before the recursion stops it being drawn
                    // again if the chain comes back to it.
                    ids.Add(id.Id);

                    destN = new RoutingNode(id.TraceRec, id.PrintType(), id.PrintText() + cr_from);
                    destN.m_Cr = (int)id.Value[0];
                    destN.m_ForeBrush = id.GetBrush();
                    if (virtStp != null)
                    {
                        nodes.Add(destN);
                        // m_NextCr is the value of the call reached through the virtual address;
                        // CreateWholeTree compares it with a SETUP_REQ's CR.
                        destN.m_NextCr = virtStp[index].GetValue().Value;
                    }
                    if (Node != null)
                        Node.Nodes.Add(destN);
                    else
                        Tree.Nodes.Add(destN);
                    // A newly added node takes the selection when its index and level equal the
                    // saved ones; a later match in the same build replaces an earlier one.
                    if (destN.Index == SelNode.m_Index && destN.Level == SelNode.m_Level)
                        Tree.SelectedNode = destN;
                    
                    // Extra strings become grey plain TreeNodes under the destination. They are
                    // not RoutingNodes, so the node searches ignore them.
                    string[] extra = id.PrintExtra();
                    if (extra != null)
                    {
                        TreeNode extraNode;
                       
                        foreach (string s in extra)
                        {
                            extraNode = destN.Nodes.Add(s);
                            extraNode.ForeColor = Color.Gray;
                            if (extraNode.Index == SelNode.m_Index && extraNode.Level == SelNode.m_Level)
                                Tree.SelectedNode = extraNode;
                        }
                    }
                    nodes = CreateTree(Owner, Tree, dest[i], destN, ids, nodes, SelNode);                
            }
            return nodes;
        }

        /// <summary>
        /// Flattens RoutingNodes in pre-order; children of nodes that are not RoutingNodes are not
        /// visited.
        /// </summary>
        static void GetAllNodesLinear(List<RoutingNode> allNodes, TreeNodeCollection treeNodes)
        {
            if (treeNodes == null || treeNodes.Count == 0)
                return;
            foreach (TreeNode node in treeNodes)
            {
                if (node is RoutingNode)
                {
                    allNodes.Add(node as RoutingNode);
                    GetAllNodesLinear(allNodes, node.Nodes);
                }
            }
        }
        /// <summary>
        /// Returns the last RoutingNode, in pre-order, whose m_Cr equals the Stp's first value, or
        /// null when none does.
        /// </summary>
        static RoutingNode GetLastCrNode(TreeView tree, Stp s)
        {
            List<RoutingNode> allNodes = new List<RoutingNode>();
            GetAllNodesLinear(allNodes, tree.Nodes);
            RoutingNode crNode = null;
            foreach(var r in allNodes)
            {
                if (r.m_Cr == (int)s.Value[0])
                    crNode = r;
            }
            return crNode;
        }       
       
        /// <summary>
        /// Handles CCR records. An accept confirmation builds the call's first PORT, STATION and
        /// USER destination chain. A route request stores the incoming addresses for the router
        /// node, and for a USER target with type -1 links the STATION destination to a user entry.
        /// A route confirmation adds routed destinations. A not-enough confirmation drops the
        /// routed destinations and resets the CR's binding state.
        /// </summary>
        public void AnalyzeCcrMess(Trace.TraceRecordBase Rec)
        {
            
            m_Tar.Begin(Rec);
            
            if (m_Tar.IsMessage("CCR_PORT_IN_CALL_ACCEPT_CONF"))
            {
                int? cr = m_Tar.GetNumOf("CCR_IE_ADR (Cr:", false);
                if (cr != null)
                {
                    TraceAddress adr = GetAddress(typeof(Stp), cr.Value);
                    if (adr != null)
                    {
                        Stp st = (Stp)adr;
                        if (m_Tar.SetElement("CP_IE_CALLING_ADDRESS") > 0)
                        {
                            string cpn = null;
                            // Clip is replaced only when a value is found; otherwise the old value
                            // stays.
                            st.Clip = (cpn = m_Tar.GetStrOfElement(":", ']')) == null ? st.Clip : cpn;
                        }

                        if (m_Tar.SetElement("CC_IE_DEST_INFO") > 0)
                        {
                            int? ws = null;
                            st.Port = (ws = m_Tar.GetNumOfElement("Port:", false)) == null ? st.Port : ws.Value;

                            CCRDest id = null, sid = null, rid = null;
                            int last_id = -1, sw = -1;
                            // was_linked is true when the call has no linked Stp; only then is the
                            // PORT, STATION, USER chain of CCRDest addresses created, each at
                            // position 0 and linked under the element before it. With port 3,
                            // station 8 and user 12 the chain is Stp -> PORT 3 -> STATION 8 ->
                            // USER 12, m_FirstLink is the PORT id and m_LastLink is the USER id.
                            bool was_linked = !st.IsLinked(typeof(Stp));
                          
                            if (st.Port != null)
                            {
                                TraceAddress add = GetAddress(typeof(CCPort), Rec, st.Port);
                                st.Link(add);
                                if (was_linked)
                                {
                                    if (st.Port != null)
                                    {
                                        id = GetAddress(typeof(CCRDest), Rec, st.GetValue(Rec.Time).Value, st.Port, "PORT", 0) as CCRDest;
                                        id.SetEndTime(m_Tar.GetTime());
                                        st.Link(id);
                                        st.m_FirstLink = id.Id;
                                        last_id = id.Id;
                                    }
                                }
                            }
                            st.St = (ws = m_Tar.GetNumOfElement("Station:", false)) == null ? st.St : ws.Value;
                            if (st.St != null)
                            {
                                sw = (st.St != null) ? (int)st.St : -1;
                                TraceAddress add = GetAddress(typeof(CCStation), Rec, sw);

                                st.Link(add);
                                if (sw > -1)
                                {
                                    if (was_linked)
                                    {
                                        sid = GetAddress(typeof(CCRDest), Rec, st.GetValue(Rec.Time).Value, sw, "STATION", 0) as CCRDest;
                                        sid.SetEndTime(m_Tar.GetTime());
                                        ((last_id == -1) ? st : GetAddress(last_id)).Link(sid);
                                        last_id = sid.Id;
                                    }
                                }
                            }
                            st.Usr = (ws = m_Tar.GetNumOfElement("User:", false)) == null ? st.Usr : ws.Value;
                            if (st.Usr != null)
                            {
                                sw = (st.Usr != null) ? (int)st.Usr : -1;
                                TraceAddress add = GetAddress(typeof(CCUser), Rec, sw);

                                st.Link(add);
                                if (sw > -1)
                                {
                                    if (was_linked)
                                    {
                                        rid = GetAddress(typeof(CCRDest), Rec, st.GetValue(Rec.Time).Value, sw, "USER", 0) as CCRDest;
                                        rid.SetEndTime(m_Tar.GetTime());
                                        ((last_id == -1) ? st : GetAddress(last_id)).Link(rid);
                                        last_id = rid.Id;
                                    }
                                }
                            }
                            // m_LastLink is -1 when this confirmation made no chain element;
                            // ParseDestination then creates a new first destination instead of
                            // extending a chain.
                            st.m_LastLink = last_id;

                            st.PortType = (ws = m_Tar.GetNumOfElement("PortType:", false)) == null ? st.PortType : ws.Value;
                            st.StType = (ws = m_Tar.GetNumOfElement("StatioType:", false)) == null ? st.StType : ws.Value;
                        }
                    }
                }
            }//cr_mess
            else
                if (m_Tar.IsMessage("CCR_ROUTE_REQ"))
                {
                    if (m_Tar.SetElement("CCR_IE_ADR") > 0)
                    {
                        int? cr = m_Tar.GetNumOfElement("Cr:", false);
                        if (cr != null)
                        {
                            TraceAddress adr = GetAddress(typeof(Stp), cr.Value);
                            if (adr != null)
                            {
                                Stp st = (Stp)adr;
                                int? type = null;
                                string last_type = null;
                                if (m_Tar.SetElement("CCR_IE_ADR") > 0)
                                {
                                    string frm = m_Tar.GetStrOfElement("Dest:");
                                    if (frm != null)
                                    {
                                        //parsing dest address_type and type_id
                                        last_type = m_Tar.ParseDest(frm, out type);
                                        string calling = "", called = "";
                                        if (last_type != null && type != null)
                                        {
                                            if (m_Tar.SetElement("CP_IE_CALLING_ADDRESS") > 0)
                                                calling = m_Tar.GetStrOfElement(' ', ')');
                                            if (m_Tar.SetElement("CP_IE_CALLED_ADDRESS") > 0)
                                                called = m_Tar.GetStrOfElement(' ', ')');
                                            string ext = "IN calling:" + calling + "~" + "IN called:" + called;
                                            // Stored under the call's value at this record's time,
                                            // the key ParseDest uses when it attaches these lines
                                            // to the next ROUTER destination; the '~' splits the
                                            // two parts there.
                                            m_LastStpRouterExtra[st.GetValue(Rec.Time).Value] = ext;
                                        }
                                    }
                                }
                                // For a USER target with id -1, the STATION destination at the
                                // newest position is linked to a CCRUser of the same call, using
                                // the id from CC_IE_STATION_ID. m_LastTo must already hold this
                                // CR, which CP_SETUP_IND provides; the dictionary indexer throws
                                // KeyNotFoundException otherwise.
                                if (last_type == "USER" && type == -1)
                                {
                                    int? stid = m_Tar.GetNumOf("CC_IE_STATION_ID(ID:", true);
                                    if (stid != null)
                                    {
                                        CCRDest first = GetAddress(typeof(CCRDest), Rec, (int)cr, stid.Value, "STATION", m_LastTo[cr.Value] - 1) as CCRDest;                                       
                                        if (first != null)
                                        {                                          
                                            CCRUser last = GetAddress(typeof(CCRUser), Rec, (int)st.GetValue(Rec.Time), -1, last_type, m_LastTo[cr.Value] - 1) as CCRUser;
                                            first.Link(last);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }//cr_req
                else
                    if (m_Tar.IsMessage("CCR_ROUTE_CONF"))
                    {
                        if (m_Tar.SetElement("CCR_IE_ADR") > 0)
                        {
                            int? cr = m_Tar.GetNumOfElement("Cr:",false);
                            if (cr != null)
                            {
                                TraceAddress adr = GetAddress(typeof(Stp), cr.Value);
                                if (adr != null)
                                {
                                    Stp st = (Stp)adr;
                                    // cr is replaced by the Stp's value at the record time, which
                                    // is the key for the per-CR dictionaries used below.
                                    cr = st.GetValue(Rec.Time);
                                    int? handler = m_Tar.GetNumOfElement("Hnd:", true);

                                    if (handler != null)                                    
                                    {
                                        string dest_full = m_Tar.GetStrOfElement("Dest:");
                                        // dest_val is the number after 'Dest:PORT[';
                                        // ParseDestination turns it into a virtual address linked
                                        // to the parent destination.
                                        int? dest_val = m_Tar.GetNumOfElement("Dest:PORT[", false);
                                        if (dest_full != null)
                                        {
                                            int? id = null;
                                            string sid = null;
                                            string type = null;

                                            // Both ParseDest calls read the same text: the first
                                            // gives the type and a numeric id, the second the raw
                                            // id text used for SERVICE destinations.
                                            type = m_Tar.ParseDest(dest_full, out id);                                            
                                            m_Tar.ParseDest(dest_full, out sid);

                                            if (type != null)
                                            {
                                                // A USER target with forwarding info goes through
                                                // ParseUserForFw; any other target goes through
                                                // ParseDestination. Exceptions from ParseDestination
                                                // are discarded, so handling goes on and any links
                                                // made before the failure stay.
                                                if (type == "USER" && m_Tar.HasElement("CP_IE_FORWARDING_INFO"))
                                                {
                                                    ParseUserForFw(Rec, cr, st, ref id, ref type);
                                                }
                                                else
                                                {
                                                    try
                                                    {
                                                        ParseDestination(Rec, cr, st, dest_full, dest_val, ref id, sid, ref type);
                                                    }
                                                    catch { }
                                                }
                                            }

                                        }
                                    }
                                }
                            }
                        }
                    }
                    else //error conf
                        if (m_Tar.IsMessage("CCR_ROUTE_NOT_ENOUGHT_CONF"))
                        {
                            // Undoes the routed part of the call. All CCRDest links are removed
                            // from the Stp, the first chain element is linked back when there was
                            // one, m_WasLinked is cleared, and the CR's bound list and position
                            // counter restart. The next route confirmation therefore hangs under
                            // m_LastLink again.
                            if (m_Tar.SetElement("CCR_IE_ADR") > 0)
                            {
                                int? cr = m_Tar.GetNumOfElement("Cr:", false);
                                if (cr != null)
                                {
                                    Stp add = GetAddress(typeof(Stp), cr.Value) as Stp;
                                    if (add != null)
                                    {
                                        TraceAddress[] linked = add.GetLinked(typeof(CCRDest));
                                        if (linked != null)
                                        {
                                            add.RemoveLinked(typeof(CCRDest));
                                            add.m_WasLinked = false;
                                            if (add.m_FirstLink != -1)
                                            {
                                                CCRDest dest = GetAddress(add.m_FirstLink) as CCRDest;
                                                add.Link(dest);
                                            }
                                        }
                                        m_LastBinded[cr.Value].Clear();
                                        m_LastTo[cr.Value] = 0;
                                    }
                                }
                            }
                        }            
            
        }
        //transaction join(child->first) for local routing logic        
        private void AnalyzeCpmMess(Trace.TraceRecordBase Rec)
        {
            // For a transaction join request, records that child transaction CP_IE_TID joins
            // parent CP_IE_JOIN_TRANS_ID at this record's time, in the static Stp.m_StpJoins map;
            // a later request for the same child replaces the entry.
            m_Tar.Begin(Rec);
            //transaction join request
            if (m_Tar.IsMessage("CPM_TRANSACTION_JOIN_REQ"))
            {
                if (m_Tar.SetElement("CP_IE_TID") > 0)
                {
                    int? ctid = m_Tar.GetNumOfElement("", true);
                    if (ctid != null)
                    {
                        if (m_Tar.SetElement("CP_IE_JOIN_TRANS_ID") > 0)
                        {
                            int? ptid = m_Tar.GetNumOfElement("", true);
                            if (ptid != null)
                            {
                                Stp.m_StpJoins[ctid.Value] = new StpJoin(ptid.Value, Rec.Time);
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Applies one route confirmation to a call. It first searches the CR's bound destinations
        /// for one with the same type and id, or the same id text for SERVICE. A match ends the
        /// work: a non-SERVICE match gets its end time moved to this record, and it leaves the
        /// bound list unless it is a RING_TAB. With no match, the method picks a parent, links any
        /// virtual address, and parses the record's destination elements into children of that
        /// parent.
        /// </summary>
        void ParseDestination(Trace.TraceRecordBase Rec, int? tid, Stp stp, string frm, int? va, ref int? id, string tex_tid, ref string type)
        {
            CCRDest before = null;
            string parsed_tid = "";
            // parsed_tid is only needed when the numeric id is missing, as for SERVICE targets.
            if (id == null)
                m_Tar.ParseDest(frm, out parsed_tid);

            // Every Remove inside the foreach is followed at once by break, so the enumeration
            // never goes on over the changed list. before is non-null after the loop only when a
            // pass broke on a match.
            foreach (int val in m_LastBinded[tid.Value])
            {
                before = GetAddress(val) as CCRDest;
                if (before.Value[2].Equals(type) && before.Value[1].Equals(id))
                {
                    before.SetEndTime(m_Tar.GetTime());
                }
                if (type != "SERVICE" && ((int)before.Value[1] == id)
                    && id != null && (string)before.Value[2] == type)
                {
                    if (type == "RING_TAB")
                    {
                        break;
                    }
                    else
                    {
                        m_LastBinded[tid.Value].Remove(val);
                        break;
                    }
                }
                if (type == "SERVICE" && before.Value[1].Equals(parsed_tid) && before.Value[2].Equals(type))
                {
                    m_LastBinded[tid.Value].Remove(val);
                    break;
                }
                before = null;
            }

            if (before == null)
            {
                CCRDest from = null;
                // Choice of parent: a multi-routing entry for the CR comes first. Otherwise, when
                // the call has no chain (m_LastLink -1) or the chain was already used, a new
                // destination for this target is made at the next position; with no chain it is
                // offered to the Stp as its first link. Otherwise the chain's tail becomes parent
                // of a new destination, which then serves as the parent, and m_WasLinked marks the
                // chain as used.
                if (m_MultiRouting.ContainsKey(tid.Value))
                {
                    from = GetAddress(m_MultiRouting[tid.Value]) as CCRDest;
                }
                else if (stp.m_LastLink == -1 || stp.m_WasLinked)
                {
                    
                    object o = null;

                    // SERVICE destinations are keyed by id text, all others by the numeric id,
                    // which must be present here.
                    if (type == "SERVICE")
                        o = tex_tid;
                    else
                        o = id.Value;
                   
                        from = GetAddress(typeof(CCRDest), Rec, tid.Value, o, type, m_LastTo[tid.Value]++) as CCRDest;
                        from.SetEndTime(m_Tar.GetTime());
                        if (stp.m_LastLink == -1)
                            stp.TryLinkFirst(from);
                    
                }
                else
                {
                    stp.m_WasLinked = true;
                    from = GetAddress(stp.m_LastLink) as CCRDest;                    

                    before = GetAddress(typeof(CCRDest), Rec, tid.Value, id.Value, type, m_LastTo[tid.Value]++) as CCRDest;
                    before.SetEndTime(m_Tar.GetTime());
                    from.Link(before);
                    from = before;                
                }

                // The port number from 'Dest:PORT[' becomes a VirtAddr linked to the parent;
                // CreateTree later shows it as VPort and follows it to the next call.
                if (va != null)
                {
                    VirtAddr v = GetAddress(typeof(VirtAddr), Rec, va.Value) as VirtAddr;
                    from.Link(v);
                }

                int cont = -1;
                //linking dest_id and forwarding if exist
                if ((cont = m_Tar.SetElement("CC_IE_DESTINATION_ID_EX")) > 0)
                {
                    ParseDestEx(m_Tar, type, id, Rec, from, stp, tid);
                }
                //parsing dest_id only
                if (m_Tar.SetElement("CC_IE_DESTINATION_ID") > 0)
                {
                    ParseDest(m_Tar, type, id, Rec, from, stp, tid);                    
                }
                else
                    //parsing complex dest_id
                    if (m_Tar.SetElement("CC_IE_DESTINATION_ID_AC") > 0)
                    {
                        string[] s = m_Tar.GetStrsOfElement();
                        foreach (string s1 in s)
                        {
                            // 'Dest: (' is seven characters long, so Substring(7) keeps only the
                            // text after it for ParseDest. The parsed id text may be decimal or 0x
                            // hex.
                            id = null;
                            if (s1.StartsWith("Dest: ("))
                            {
                                string s1_ = s1.Substring(7, s1.Length - 7);
                                type = m_Tar.ParseDest(s1_, out parsed_tid);
                                int pid = -1;
                                ParseMayBeHex(parsed_tid, ref pid);
                                id = (pid != -1) ? pid : (int?)null;
                                ParseDest(id, type, null, s1_, Rec, from, stp, tid.Value, parsed_tid);
                            }
                        }
                    }
                    else
                        //parsing timer
                        if (m_Tar.SetElement("CC_IE_DESTINATION_TIMER") > 0)
                        {
                            // A timer destination creates no child. The parent is bound instead,
                            // so the next confirmation for the same target finds it and ends it
                            // rather than making a new node.
                            m_LastBinded[tid.Value].Add(from.Id);
                        }
                        else //station dest
                            if (m_Tar.SetElement("CC_IE_STATION_DEST") > 0)
                            {
                                // Each station entry becomes a STATION child keyed by its
                                // StationId value.
                                string[] s = m_Tar.GetStrsOfElement();
                                foreach (string s1 in s)
                                {

                                    id = m_Tar.GetNum(s1, "StationId:", true);
                                    type = "STATION";
                                    ParseDest(id, type, null, s1, Rec, from, stp, tid.Value, parsed_tid);
                                }
                            }
            }
        }      
        /// <summary>
        /// Handles a USER confirmation that carries forwarding info. It takes the USER destination
        /// at the newest position and updates its id from CC_IE_USER_ID, then reads the active
        /// forwarding type. That type's target in CC_IE_PROP_FORWARD becomes a child of an FW
        /// destination linked under the user's destination, and the user-to-target pair is recorded
        /// in m_Forwardings.
        /// </summary>
        private void ParseUserForFw(Trace.TraceRecordBase Rec, int? tid, Stp stp, ref int? id, ref string type)
        {            
            CCRUser user = GetAddress(typeof(CCRUser), Rec, (int)tid, id, "USER", m_LastTo[tid.Value] - 1) as CCRUser;
            

            if (user != null)
            {
                int? tmp_user_id = m_Tar.GetNumOf("CC_IE_USER_ID(ID:", true);
                if (tmp_user_id != null)
                {
                    user.Value[1] = tmp_user_id.Value;
                }
            }
            
            // Nothing is recorded when there is no USER destination at that position.
            if (user == null)
                return;
            int user_val = (int)user.Value[1];
            string user_type = type;

            if (m_Tar.SetElement("CP_IE_FORWARDING_INFO") > 0)
            {
                // frw_type is the ActiveTypes text up to the first space; the forwarding target is
                // then read from the entry labelled with that type followed by ':'.
                string frw_type = m_Tar.GetStrOfElement("ActiveTypes:", ' ');
                if (m_Tar.SetElement("CC_IE_PROP_FORWARD") > 0)
                {
                    string dest_full = null;
                    if ((dest_full = m_Tar.GetStrOfElement(frw_type + ":")) != null)
                    {
                        id = null;
                        string sid = null; 
                        type = m_Tar.ParseDest(dest_full, out sid);
                        int pid = -1;
                        ParseMayBeHex(sid, ref pid);
                        id = (pid != -1) ? pid : (int?)null;
                        TraceAddress[] lstDest = user.GetLinked(typeof(CCRDest));

                        // When the user entry has no destination links, a bound USER destination
                        // with the same id is used instead. Every USER entry is then cleared from
                        // the bound list, walking backward so RemoveAt keeps the remaining indices
                        // valid. Cast errors on entries of other shapes are caught, and the search
                        // moves on.
                        if (lstDest == null)
                        {
                            foreach (int target in m_LastBinded[tid.Value])
                            {
                                CCRDest dest = GetAddress(target) as CCRDest;
                                if (dest.Value.Length > 2)
                                {
                                    try
                                    {
                                        if ((int)dest.Value[1] == user_val && (string)dest.Value[2] == "USER")                                        
                                        {
                                            lstDest = new TraceAddress[1] { dest };
                                            for (int i = m_LastBinded[tid.Value].Count - 1; i > -1; i--)
                                            {

                                                CCRDest a_dest = GetAddress(m_LastBinded[tid.Value][i]) as CCRDest;
                                                if (a_dest.Value[2].Equals("USER"))
                                                {
                                                    m_LastBinded[tid.Value].RemoveAt(i);
                                                }
                                            }
                                            break;
                                        }
                                    }
                                    catch { }
                                }
                            }
                        }
                        if (lstDest != null && lstDest.Length > 0)
                        {                            
                            // The FW destination is keyed by CR, forwarding type and 'FW' rather
                            // than by a position; a missing forward target id is stored as -1.
                            CCRDest fwDest = GetAddress(typeof(CCRDest), Rec, tid, frw_type, "FW") as CCRDest;
                            m_Forwardings[tid.Value].Add(
                            new CCRForw(user_type, user_val, type, id == null ? -1 : id.Value));
                            
                            fwDest.SetEndTime(m_Tar.GetTime());                              
                                lstDest[0].Link(fwDest); //dest for parsed user id dest handler
                                ParseDest(id, type, null, dest_full, Rec, fwDest, stp, tid.Value, sid);                      
                        }
                    }
                }
            }
        }
        /// <summary>
        /// For each string of the current element, parses type and id (decimal or 0x hex) and
        /// passes them to the central overload together with the confirmed type and id. A repeat of
        /// the same target can then replace earlier bound entries of that type.
        /// </summary>
        private void ParseDest(TraceAnalyzerRecord m_Tar, string type, int? id, Trace.TraceRecordBase rec, CCRDest from, Stp stp, int? tid)
        {
            string[] s = m_Tar.GetStrsOfElement();
            string par = null;
            foreach (string s1 in s)
            {
                par = null;
                string stype = type;
                int? sid = id;
                type = m_Tar.ParseDest(s1, out par);
                int pid = -1;
                ParseMayBeHex(par, ref pid);
                id = (pid != -1) ? pid : (int?)null;
                List<CCRForw> fw = m_Forwardings[tid.Value];
                foreach (CCRForw frw in fw)
                {
                    if (sid != null && id != null && frw.Equals(stype, sid.Value, type, id.Value))
                    {
                        break;
                    }
                }
                ParseDest(m_Tar, ref type, ref id, rec, ref from, stp, tid, s1, null, stype, sid, ref par, ref pid);
            }
        }
        /// <summary>
        /// Used for ADDRESS targets once CC_IE_DESTINATION_ADDRESS_PAR is selected: for each
        /// string, the element's Dest: text is parsed again and added as a child of from.
        /// </summary>
        void ParseDest(TraceAnalyzerRecord m_Tar, ref string type, ref int? id, Trace.TraceRecordBase rec, CCRDest from, Stp stp, int? tid, ref string sid, ref int pid)
        {
            string[] s = m_Tar.GetStrsOfElement();
            foreach (string s1 in s)
            {
                string full = m_Tar.GetStrOfElement("Dest:");
                type = m_Tar.ParseDest(full, out sid);
                pid = -1;
                ParseMayBeHex(sid, ref pid);
                id = (pid != -1) ? pid : (int?)null;
                ParseDest(id, type, null, full, rec, from, stp, tid.Value, sid);

            }
        }
        /// <summary>
        /// Same as the plain overload, but each string is read with ParseDestEx, which also gives a
        /// numeric Par value; ParseDest uses it for bundle and ring-tab extras.
        /// </summary>
        void ParseDestEx(TraceAnalyzerRecord m_Tar, string type, int? id, Trace.TraceRecordBase rec, CCRDest from, Stp stp, int? tid)
        {
            string[] s = m_Tar.GetStrsOfElement();
            foreach (string s1 in s)
            {
                int? par = null;
                string last_type = type;
                int? last_id = id;
                string sid = null;
               
                type = m_Tar.ParseDestEx(s1, "Par:", out sid, out par);
                int pid = -1;
                ParseMayBeHex(sid, ref pid);
                id = (pid != -1) ? pid : (int?)null;
                ParseDest(m_Tar, ref type, ref id, rec, ref from, stp, tid, s1, par, last_type, last_id, ref sid, ref pid);
            }
        }
        /// <summary>
        /// ADDRESS targets are resolved through the address-parameter element; every other type
        /// becomes a child of from. When the new child has the same type and id as the confirmed
        /// target, all bound entries of that type are removed and the child becomes the only bound
        /// one. For example, USER 7 confirmed to USER 7 leaves one bound USER entry, the new child.
        /// </summary>
        void ParseDest(TraceAnalyzerRecord m_Tar, ref string type, ref int? id, Trace.TraceRecordBase rec, ref CCRDest from, Stp stp, int? tid, string s, int? par, string last_type, int? last_id, ref string sid, ref int pid)
        {
            if (type == "ADDRESS")
            {
                if (m_Tar.SetElement("CC_IE_DESTINATION_ADDRESS_PAR") > 0)
                {
                    ParseDest(m_Tar, ref type, ref id, rec, from, stp, tid, ref sid, ref pid);
                }
            }
            else
            {
                CCRDest lstDest = ParseDest(id, type, par, s, rec, from, stp, tid.Value, sid);
                if (last_id == id && last_type == type)
                {
                    for (int i = m_LastBinded[tid.Value].Count - 1; i > -1; i--)
                    {
                        CCRDest bound = GetAddress(m_LastBinded[tid.Value][i]) as CCRDest;
                        if (bound.Value[2].Equals(last_type))
                        {
                            m_LastBinded[tid.Value].RemoveAt(i);
                        }
                    }
                    m_LastBinded[tid.Value].Add(lstDest.Id);
                }
            }
        }
        /// <summary>
        /// Creates one child destination under from at the call's next position, binds it, and adds
        /// detail to from. A ROUTER parent gets its database key or 'Default', the stored incoming
        /// addresses and the outgoing calling and called numbers as extras. A BUNDLE or RING_TAB
        /// parent gets the Par number or 'Default dest'. Returns the child, or null when type is
        /// null.
        /// </summary>
        private CCRDest ParseDest(int? id, string type, int? par, string s, Trace.TraceRecordBase Rec, CCRDest from, Stp stp, int tid, string sid)
        {
            if (type != null)
            {
                // A missing id is stored as -1.
                id = id == null ? -1 : id;
                CCRDest cr = null;
                
                // The tid argument is replaced by the call's value at the record time; this is the
                // key for m_LastTo, m_LastBinded and m_LastStpRouterExtra.
                tid =  stp.GetValue(Rec.Time).Value;

                if (type == "SERVICE")
                {
                    sid = "";
                    m_Tar.ParseDest(s, out sid);
                    cr = GetAddress(typeof(CCRDest), Rec, stp.GetValue(Rec.Time).Value, sid, type, m_LastTo[tid]++) as CCRDest;
                }
                else
                {
                    
                    cr = GetAddress(typeof(CCRDest), Rec, stp.GetValue(Rec.Time).Value, id.Value, type, m_LastTo[tid]++) as CCRDest;
                }
                cr.SetEndTime(m_Tar.GetTime());
                    from.Link(cr);
                    // Binding the child lets a later confirmation that names the same target find
                    // it in ParseDestination.
                    m_LastBinded[tid].Add(cr.Id);
                    if ((string)from.Value[2] == "ROUTER")
                    {
                        if (m_Tar.SetElement("CC_IE_DB_KEY_ID") > 0)
                        {
                            // The database key id is written as a plain number; a missing number
                            // gives 'Default'.
                            int? db_id = m_Tar.GetNumOfElement("", false);
                            string db = (db_id == null) ? "Default" : db_id.ToString();

                            from.SetExtra(String.Format("{0}", db), 0);
                        }
                        else
                        {
                            from.SetExtra("Default", 0);
                        }

                        string ext = null;

                        m_LastStpRouterExtra.TryGetValue(stp.GetValue(Rec.Time).Value, out ext);
                        if (ext != null)
                        {
                            // Each '~' part becomes an extra keyed by its first eight characters,
                            // so 'IN calling:...' and 'IN called:...' get the keys 'IN calli' and
                            // 'IN calle'.
                            string[] exs = ext.Split('~');
                            if (exs != null)
                            {
                                foreach (string src in exs)
                                {
                                    if (!String.IsNullOrEmpty(src))
                                    {
                                        from.AddExtra(src, src.Substring(0, 8));
                                    }
                                }
                            }
                            // Cleared after use, so only the first ROUTER destination receives the
                            // incoming addresses until the next route request stores new ones.
                            m_LastStpRouterExtra[tid] = null;
                        }

                        if (m_Tar.SetElement("CP_IE_CALLING_ADDRESS") > 0)
                        {                            
                            string cpn = null;
                            if ((cpn = m_Tar.GetStrOfElement(' ', ')')) != null)
                                from.AddExtra("OUT calling:" + cpn, "OUT calling:");
                        }

                        if (m_Tar.SetElement("CP_IE_CALLED_ADDRESS") > 0)
                        {                            
                            string cpn = null;
                            if ((cpn = m_Tar.GetStrOfElement(' ', ')')) != null)
                                from.AddExtra("OUT called:" + cpn, "OUT called:");
                        }
                    }

                    string fromText = from.Value[2] as string;
                    if (fromText != null)
                    {
                        // Further destinations under the same bundle or ring tab extend its first
                        // extra. For example, Par 2 followed by no Par gives an extra of
                        // PrintNum(2) with ', Default dest' appended.
                        if (fromText == "BUNDLE" || fromText == "RING_TAB")
                        {
                            if (par != null)
                            {
                                AppendExtraToBundleAndRingTab(from, m_Tm.PrintNum(par.Value), "," + m_Tm.PrintNum(par.Value));                               
                            }
                            else
                            {
                                AppendExtraToBundleAndRingTab(from, "Default dest", ", Default dest");
                            }                            
                        }
                    }

                    return cr;                           
            }
            return null;
        }
        /// <summary>
        /// Handles call-control records. SETUP_IND creates the call's Stp and resets its per-CR
        /// state. The two release messages set end times on calls in a set-up state and on their
        /// virtual addresses. SETUP_REQ creates an outgoing leg and links it under the Stp named by
        /// CP_IE_TID.
        /// </summary>
        public void AnalyzeCpMess(Trace.TraceRecordBase Rec)
        {
            m_Tar.Begin(Rec);
            if (m_Tar.IsMessage("CP_SETUP_IND"))
            {
                int? cr = m_Tar.GetNumOf("CP_IE_CR (", true);
                int? virt = m_Tar.GetNumOf("IE_PS_VIRT_ADDR (", true);
                int? rel = m_Tar.GetNumOf("CP_IE_RELATED_CR (", true);
                int ind = m_Tar.IndexOf("->");
                              
                if (cr != null)
                {
                    // With the call filter and CR-only mode on, a parsable CR of 0 or more that
                    // does not list this call's CR drops the whole setup, so no Stp and no per-CR
                    // state is created for it.
                    if (m_Preferences.m_CallFilter && m_Preferences.m_CrActive)
                    {
                        int crValue = 0;
                        if (int.TryParse(m_Preferences.m_Cr, out crValue))
                        {
                            if (m_Preferences.m_CrOnly && crValue > -1
                                && !RoutingSettings.IsInIds(m_Preferences.m_Cr, cr.Value))
                            {
                                return;
                            }
                        }
                    }
                    TraceAddress add = (Stp)GetAddress(typeof(Stp), Rec, cr.Value);                        
                    if (add != null)
                    {
                        Stp st = (Stp)add;
                        
                        if (virt != null)
                        {
                            VirtAddr vt = (VirtAddr)GetAddress(typeof(VirtAddr), Rec, virt.Value);                               
                            st.Link(vt);
                        }
                        // A related CR links this call to the Stp of that call when it is known.
                        if (rel != null)
                        {                                
                            TraceAddress adr = GetAddress(typeof(Stp), rel.Value) as Stp;
                            if (adr != null)
                            {                                                              
                                st.Link((Stp)adr);
                            }
                        }
                        
                        st.Status = "SETUP_IND";
                        string type = null;
                        m_Tar.ParseMessage(out type);
                        st.m_From = type;
                        // The per-CR containers must exist before any CCR handling of this CR,
                        // because ParseDestination, ParseDest and ParseUserForFw index these
                        // dictionaries directly and a missing key throws KeyNotFoundException. A
                        // repeated SETUP_IND for the same CR starts them afresh.
                        m_LastBinded[cr.Value] = new List<int>();
                        m_Forwardings[cr.Value] = new List<CCRForw>();
                        m_LastTo[cr.Value] = 0;
                        m_LastRouting[cr.Value] = 0;

                        if (m_Tar.SetElement("CP_IE_CALLED_ADDRESS") > 0)
                        {
                            string cpn = null;
                            st.Cpn = (cpn = m_Tar.GetStrOfElement(":",']')) == null ? st.Cpn : cpn;
                        }
                    }
                }
            }
            else if (m_Tar.IsMessage("CP_RELEASE_CONF"))
            {
                int? cr = m_Tar.GetNumOf("CP_IE_CR (", true);
                if (cr != null)
                {
                    TraceAddress adr = GetAddress(typeof(Stp), cr.Value);
                    if (adr != null)
                    {                        
                        Stp st = (Stp)adr;

                        // Only calls in a set-up state get end times. The Stp and its linked
                        // virtual addresses end at this record's time, which turns the list row
                        // from green to the window colour on the next refresh.
                        if (st.Status == "SETUP_IND" || st.Status == "SETUP_REQ")
                        {
                            st.SetEndTime(m_Tar.GetTime());                            
                            st.SetEndTime(typeof(VirtAddr), m_Tar.GetTime());                            
                        }
                    }
                }
            }
            else if (m_Tar.IsMessage("CP_RELEASE_RESP"))
            {
                int? cr = m_Tar.GetNumOf("CP_IE_CR (", true);
                if (cr != null)
                {
                    TraceAddress adr = GetAddress(typeof(Stp), cr.Value);
                    if (adr != null)
                    {
                        Stp st = (Stp)adr;

                        if (st.Status == "SETUP_IND" || st.Status == "SETUP_REQ")
                        {
                          
                            st.SetEndTime(m_Tar.GetTime());
                            st.SetEndTime(typeof(VirtAddr), m_Tar.GetTime());
                        }
                    }
                }
            }
            else if (m_Tar.IsMessage("CP_SETUP_REQ"))
            {
                int? cr = m_Tar.GetNumOf("CP_IE_CR (", true);
                int? ctid = m_Tar.GetNumOf("CP_IE_TID (", true);
                if (cr != null)
                {
                    Stp st = GetAddress(typeof(Stp), Rec, cr.Value) as Stp;
                    // The outgoing leg is marked SETUP_REQ, which keeps it out of the list view
                    // and lets CreateWholeTree continue from it to its SETUP_IND calls.
                    st.Status = "SETUP_REQ";
                    int? virt = m_Tar.GetNumOf("IE_PS_VIRT_ADDR (", true);
                    if (virt != null)
                    {
                        VirtAddr vt = GetAddress(typeof(VirtAddr), Rec, virt.Value) as VirtAddr;
                        
                        st.Link(vt);
                    }
                    // CP_IE_TID names the call this leg belongs to; CreateWholeTree walks from
                    // that parent through this link.
                    if (ctid != null)
                    {                        
                        Stp stp = GetAddress(typeof(Stp), ctid.Value) as Stp;
                        if (stp != null)
                        {                            
                            stp.Link(st);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Fills a call's called number from CC records. A destination indication replaces Cpn with
        /// the origin address when one is found. An info indication appends its called digits, e.g.
        /// Cpn '12' plus '34' becomes '1234'.
        /// </summary>
        public void AnalyzeCcMess(Trace.TraceRecordBase Rec)
        {
            m_Tar.Begin(Rec);
            if (m_Tar.IsMessage("CC_DESTINATION_IND"))
            {
                if (m_Tar.SetElement("CC_IE_ADR") > 0)
                {

                    int? cr = m_Tar.GetNumOfElement("Tid:", true);
                    if (cr != null)
                    {
                        TraceAddress add = GetAddress(typeof(Stp), cr.Value);                        
                        if (add != null)
                        {
                            Stp st = (Stp)add;
                            if (m_Tar.SetElement("CP_IE_ORIGIN_ADDRESS") > 0)
                            {
                                string cpn = null;
                                st.Cpn = (cpn = m_Tar.GetStrOfElement(":", ']')) == null ? st.Cpn : cpn;                
                            }
                        }
                    }
                }
            }
            else if (m_Tar.IsMessage("CC_INFO_IND"))
            {
                if (m_Tar.SetElement("CC_IE_ADR") > 0)
                {
                    // Here the CR is the number read from CC_IE_ADR with an empty label, while the
                    // destination indication reads it after 'Tid:'.
                    int? cr = m_Tar.GetNumOfElement("", true);
                    if (cr != null)
                    {
                        TraceAddress add = GetAddress(typeof(Stp), cr.Value);
                        if (add != null)
                        {
                            Stp st = (Stp)add;

                            if (m_Tar.SetElement("CP_IE_CALLED_ADDRESS") > 0)
                            {
                                string cpn = null;
                                st.Cpn += (cpn = m_Tar.GetStrOfElement(":", ']')) == null ? "" : cpn;
                            }
                        }
                    }
                }
            }
        }

        
        /// <summary>
        /// Refreshes the call list using the current preferences and the global time format.
        /// </summary>
        public override void Display()
        {            
            RoutingAnalyzer.RefreshStpListView(this, m_List, m_ListItems, m_Tm.m_Preferences.m_TimeType);
        }
        /// <summary>
        /// Parses text starting with '0x' as hex and other text as decimal into pid, e.g. '0x1F'
        /// gives 31 and '42' gives 42. Bad hex text leaves pid unchanged, and callers pass -1,
        /// meaning no id. Bad decimal text sets pid to 0 through TryParse, so callers then see id
        /// 0. sid must not be null.
        /// </summary>
        void ParseMayBeHex(string sid, ref int pid)
        {
            if (sid.StartsWith("0x"))
            {
                string val = sid.Substring(2, sid.Length - 2);
                try { pid = int.Parse(val, System.Globalization.NumberStyles.AllowHexSpecifier); }
                catch { }
            }
            else
                int.TryParse(sid, out pid);
        }
        /// <summary>
        /// On an empty extra, the first call adds add as a new entry; later calls append text to
        /// entry 0, so one line lists every Par of the bundle or ring tab.
        /// </summary>
        static void AppendExtraToBundleAndRingTab(CCRDest from, string add, string append)
        {
            if (from.IsNullExtra())
            {
                from.AddExtra(add);             
            }
            else
            {
                from.AppendExtra(append, 0);                
            }
        }       
    }
}

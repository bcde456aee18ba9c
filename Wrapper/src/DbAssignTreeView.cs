/*
 * Builds and refreshes a WinForms TreeView from one or more DataTables that are linked as parent
 * and child relations, and remembers which nodes were expanded. A RelationBuilder first collects
 * the relations and the provided-parameter templates. The tree view constructor then orders the
 * relations with RatioSortList so that parent tables come first, gives each relation a type id,
 * and registers the table parameters with the view. SetData reads each relation's rows and stores
 * each row in m_items under a 64-bit hash of type id and row id. It hangs each row under the tree
 * node of its parent and retries rows whose parent is not placed yet; expansion is restored on the
 * next idle. Selecting a node pushes column values into the view's provided parameters, and a drag
 * and drop writes the new parent id into the child's row.
 */
using System;
using System.Collections.Generic;
using CommonUtils;
using System.Data;
using System.Windows.Forms;
using System.Text;

namespace Wrapper
{
    /// <summary>
    ///     Abstraktna klasa ostvaruje mogucnost
    ///     ugradnje User kontrole - treeView 
    ///     na formi.Cesto se koristi u kontrolama za 1:n relacije u podatcima.
    /// </summary>
    /// <typeparam name="T">
    /// Klasa za ispis podataka u user kontrolu(trenutno ne koriste se generike!)
    /// </typeparam>
    public class DbAssignTreeView<T> : DbAssignCommon where T : TreeView
    {
        /// <summary>
        /// Ocuvani indeks i informacija za svaki cvor posebno: da li je bio open ili close, da bi to automatski bilo isto pri sleedecem refreshu
        /// </summary>
		static Dictionary<int, Dictionary<ulong, bool>> ms_collapsed = new Dictionary<int, Dictionary<ulong, bool>>();

        /// <summary>
        /// The control the tree is built into; the constructor attaches its collapse, expand,
        /// select and drag handlers to this instance.
        /// </summary>
        private T m_treeView;
        /// <summary>
        /// Relations in the order produced by RatioSortList; a relation's index here equals its
        /// m_typeId and the relationId used when hashing its rows in SetData.
        /// </summary>
        private NodeDbRelation[] m_dbRelations;
        private bool m_singleTable;

        /// <summary>
        /// Maps every table name used as node, parent or data table to its view parameter handle
        /// and to the type id of the relation that uses it as node table; it is the
        /// RelationBuilder's own dictionary object, so writes here change the builder's entries.
        /// </summary>
        private Dictionary<string, TableDictionaryValue> m_tableDictionary;

        /// <summary>
        /// Every placed data row, keyed by HashNode.GetHash(type id, converted row id); cleared and
        /// refilled on each SetData and used for selection, lookup and expansion restore.
        /// </summary>
        private Dictionary<ulong, HelperDbNode> m_items;
        /// <summary>
        /// Expanded (true) or collapsed (false) flags keyed by the same hashes as m_items; it is
        /// the ms_collapsed entry for m_hash, so its contents outlive this instance.
        /// </summary>
        private Dictionary<ulong, bool> m_expanded;
        /// <summary>
        /// Key into ms_collapsed, taken from RelationBuilder.GetHashCode.
        /// </summary>
        private int m_hash;

        #region parameter around tree status

        /// <summary>
        /// Entry count of m_items at the end of the previous SetData; because it starts at -1,
        /// NodeCountChanged fires after the first fill whenever a handler is set.
        /// </summary>
        private int m_oldTreeviewNodesCount = -1;
        public delegate void DbAssignTreeViewNodesCountChanged(T treeView);

        /// <summary>
        /// Invoked at the end of SetData only when the number of entries in m_items changed;
        /// non-related nodes and nodes chained through m_next are not counted.
        /// </summary>
        public DbAssignTreeViewNodesCountChanged NodeCountChanged;

        #endregion


        /// <summary>
        /// Dodatni cvorovi koji se automatski dodaju prije formiranja irarhije
        /// </summary>
        private LinkedList<DbAssignTreeNode> m_nonRelatedNodes = new LinkedList<DbAssignTreeNode>();
        /// <summary>
        /// Nodes in this list are added at top level on every SetData before any relation is
        /// processed; the same node objects are reused each time, which works because the tree is
        /// cleared first.
        /// </summary>
        public LinkedList<DbAssignTreeNode> NonRelatedNodes
        {
            get { return m_nonRelatedNodes; }
        }


        /// <summary>
        /// Optional; only selectedNode is read, in SetData, to reselect a node by its hash, with
        /// UInt64.MaxValue meaning none.
        /// </summary>
        private DbAssignTreeViewCfg m_cfg;

        /// <summary>
        /// All provided-parameter templates in the order the relations added them; each relation
        /// owns the slice [m_ppStart, m_ppEnd) of this list.
        /// </summary>
        private LinkedList<ProvidedParTemplate> m_providedParsTemplates;

        /// <summary>
        /// Kad se expandiraju svi cvorovi, zabranjujemo evente
        /// </summary>
        private bool m_expandingNodes;

        #region Automatic selected node

        /// <summary>
        /// Decides what SetData selects when the config holds no node: FirstNode picks the first
        /// child of the first root, or the root itself, once, and the mode then drops back to None.
        /// </summary>
        public enum SelectionMode 
        {
            None,
            FirstNode,
        }

        private SelectionMode m_selectionMode;
        #endregion

        /// <summary>
        /// tree view will be populatet here
        /// </summary>
        /// <param name="view">parent form</param>
        /// <param name="tView">user eleuent - treeView</param>
        /// <param name="relations">helper class PUBLIC for populating predefined relations</param>
        /// <param name="cfg">store previous state token: collapsed/expanded node indexes</param>
        /// <param name="defaultDragAndDrop">basic drag and drop of nodes</param>
        public DbAssignTreeView(DbBasicView view, T tView, 
            RelationBuilder relations, DbAssignTreeViewCfg cfg, bool defaultDragAndDrop) : this(view, tView, relations, cfg, defaultDragAndDrop, SelectionMode.None)
        { }

        /// <summary>
        /// Sets up everything that does not depend on row data: relation order, type ids, table
        /// parameters, remembered expansion state and event handlers. Column indexes and index
        /// converters are only resolved in SetData, so AddTreeNode, ChangeParent and selection need
        /// a SetData first.
        /// </summary>
        public DbAssignTreeView(DbBasicView view, T tView,
            RelationBuilder relations, DbAssignTreeViewCfg cfg, bool defaultDragAndDrop, SelectionMode selectionMode): base(view)
        {
            m_expandingNodes = false;
            m_selectionMode = selectionMode;

            m_cfg = cfg;
            // Dictionary and template list are taken over as references, so later writes to m_par
            // and m_relationTypeId change the builder's objects.
            m_tableDictionary = relations.m_tableDictionary;
            m_providedParsTemplates = relations.m_providedParsTemplates;

            // Weights each table by how often it is named; a parent mention adds weight, so parent
            // tables sort ahead of the tables that point at them.
            RatioSortList ratioList = new RatioSortList();

            // add all table names with modified ratios: data table shold be higher on the list than parent because it places more constraints 
            // on data sequence and can be called only when parent query is done!
            foreach (NodeDbRelation relation in relations.m_relations)
            {
                // The builder's array is sized by its capacity, so unfilled slots are null and are
                // skipped.
                if (relation == null) continue;
                ratioList.AddRatio(relation.m_tableName4Nodes, relation);

                // A relation whose parent table differs from its node table also mentions that
                // parent table, without a relation, which raises the parent table's weight.
                if ((relation.forkType & NodeDbRelation.TableForkType.ParentTable) == NodeDbRelation.TableForkType.ParentTable)
                {
                    ratioList.AddRatio(relation.m_tableName4ParentNodes, null);
                }
            }

            // get original relation array list sorted
            m_dbRelations = ratioList.GetSortedRelations();
            
            m_treeView = tView;

            AddControl(m_treeView);

            m_singleTable = m_dbRelations.Length == 1;

            // Drag and drop reparenting is wired only when the control is an ExtendedTreeView and
            // defaultDragAndDrop is true; a plain TreeView gets no drop handling from this class.
            ExtendedTreeView extendedTreeView = m_treeView as ExtendedTreeView;
            if (extendedTreeView != null)
            {
                if (defaultDragAndDrop)
                {
                    // embedd basic defodr nodes
                    extendedTreeView.DragDropDone += new ExtendedTreeView.DragDropDoneHandler(defaultTreeView_DragDropDone);
                }
            }

            // Every table name first gets a parameter handle from the view; the loop below extends
            // the handles of node, parent and data tables through AddPar.
            foreach (string tableName in m_tableDictionary.Keys)
            {
                m_tableDictionary[tableName].m_par = ((DbBasicView)m_View).AddNeededPar(tableName, "", "");
            }

            // Type ids follow the sorted order, so relation 0 is the heaviest one; these ids
            // become the upper 32 bits of every node hash.
            Int32 relationTypeId = 0;
            foreach (NodeDbRelation relation in m_dbRelations)
            {
                relation.m_typeId = relationTypeId++;

                // for each data table we have a filter! table.simpleColumnName==parameteredValue
                m_tableDictionary[relation.m_tableName4Nodes].m_par = AddPar(m_tableDictionary[relation.m_tableName4Nodes].m_par, true, new DbAssignColumn[] { relation.m_idColumn, relation.m_parentIdColumn });
                // When several relations share a node table, the one that comes last in sorted
                // order sets this id, which AddTreeNode uses to hash parent references into that
                // table.
                m_tableDictionary[relation.m_tableName4Nodes].m_relationTypeId  = relation.m_typeId;

                if ((relation.forkType & NodeDbRelation.TableForkType.ParentTable) == NodeDbRelation.TableForkType.ParentTable)
                {
                    // Parent and data tables keep the handle from AddNeededPar; the value AddPar
                    // returns here and below is not stored.
                    AddPar(m_tableDictionary[relation.m_tableName4ParentNodes].m_par, true, new DbAssignColumn[] { relation.m_idColumnParentTable });
                }

                if ((relation.forkType & NodeDbRelation.TableForkType.DataTable) == NodeDbRelation.TableForkType.DataTable)
                {
                    // The data table gets the columns that the relation's NodeNameFormat names
                    // with the "Data." prefix.
                    AddPar(m_tableDictionary[relation.m_tableName4Data].m_par, true, relation.m_nodeNameDataFormat.m_dataTableCols);
                }
            }

            // Relation setups with the same id and parent column names and node and parent table
            // names give the same hash, so they share one expansion map.
            m_hash = relations.GetHashCode();

            // The first instance for a hash creates the map; later instances with that hash reuse
            // it, so expanded nodes stay expanded when the view is recreated.
            if (!ms_collapsed.TryGetValue(m_hash, out m_expanded))
            {
                m_expanded = new Dictionary<ulong, bool>(16);
                ms_collapsed[m_hash] = m_expanded;
            }

            // These handlers stay on this control; assigning the TreeView property later does not
            // move them.
            m_treeView.AfterCollapse += new TreeViewEventHandler(defaultTreeView_AfterColapse);
            m_treeView.AfterExpand += new TreeViewEventHandler(defaultTreeView_AfterExpand);
            m_treeView.AfterSelect += new TreeViewEventHandler(defaultTreeView_AfterSelect);
            m_items = new Dictionary<ulong, HelperDbNode>(64);
        }

        #region click selected node

        /// <summary>
        /// Pushes the selected node's values into the view's provided parameters inside one
        /// ProvidedUpdateBegin/End bracket. Each template index i inside the node's relation range
        /// [m_ppStart, m_ppEnd) reads its column from the node table row, and every other template
        /// gets its default. Example: relation A added with two templates owns [0,2) and relation B
        /// with one owns [2,3), so selecting a B node sets templates 0 and 1 to defaults and
        /// template 2 from the row. A selection that is not a DbAssignTreeNode, null included,
        /// resets every template.
        /// </summary>
        public void defaultTreeView_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // The enumerator is advanced exactly count times, in step with i, so qe.Current is
            // always template i.
            var qe = m_providedParsTemplates.GetEnumerator();

            int count = m_providedParsTemplates.Count;

            if (m_treeView.SelectedNode is DbAssignTreeNode)
            {
                DbAssignTreeNode node = ((DbAssignTreeNode)m_treeView.SelectedNode);
                ((DbBasicView)m_View).ProvidedUpdateBegin();

                for (int i = 0; i < count; ++i)
                {
                    qe.MoveNext();

                    // Dummy and non-related nodes have no data node and take the default branch; a
                    // relation with no templates has range [-1,-1), which no i satisfies.
                    if (node.m_associatedDataNode != null && node.m_associatedDataNode.m_relatedRelation.m_ppStart <= i && i < node.m_associatedDataNode.m_relatedRelation.m_ppEnd)
                    {
                        ((DbBasicView)m_View).SetProvidedPar(qe.Current.m_providedParName, node.m_associatedDataNode.m_rows[0][qe.Current.m_columnName]);
                    }
                    else
                    {
                        ((DbBasicView)m_View).SetProvidedPar(qe.Current.m_providedParName, qe.Current.m_defaultValue);
                    }
                }
                ((DbBasicView)m_View).ProvidedUpdateEnd();
            }
            else
            {
                ((DbBasicView)m_View).ProvidedUpdateBegin();
                for (int i = 0; i < count; ++i)
                {
                    qe.MoveNext();
                    ((DbBasicView)m_View).SetProvidedPar(qe.Current.m_providedParName, qe.Current.m_defaultValue);
                }
                ((DbBasicView)m_View).ProvidedUpdateEnd();
            }
        }

        #endregion

        #region remember collapsed items
        /// <summary>
        /// Stores the collapse under the node's hash so the next idle restore leaves the node
        /// unexpanded; nodes without a data node are not tracked.
        /// </summary>
        private void defaultTreeView_AfterColapse(object sender, TreeViewEventArgs e)
        {
            if (m_expanded != null && e.Node is DbAssignTreeNode && ((DbAssignTreeNode)e.Node).m_associatedDataNode != null)
            {
                m_expanded[((DbAssignTreeNode)e.Node).m_associatedDataNode.m_hash] = false;
            }
        }

        private void defaultTreeView_AfterExpand(object sender, TreeViewEventArgs e)
        {
            // Skipped while Application_Idle restores state, because EnsureVisible expands
            // ancestors and those expansions would otherwise be recorded as user choices.
            if (!m_expandingNodes && m_expanded != null && e.Node is DbAssignTreeNode && ((DbAssignTreeNode)e.Node).m_associatedDataNode!=null)
            {
                m_expanded[((DbAssignTreeNode)e.Node).m_associatedDataNode.m_hash] = true;
            }
        }

        #endregion

        #region standard Drag and ddrop

        #region check parent-child relation between nodes

        /// <summary>
        /// Accepts the pair when the dragged node's parent table is the drop node's node table,
        /// that is, when the drop node is of the kind the dragged row can point to. A null on
        /// either side gives false, which also covers a drop parent that is not a DbAssignTreeNode.
        /// </summary>
        private bool CheckRelation(DbAssignTreeNode aDrag, DbAssignTreeNode aDrop)
        {
            if (aDrag == null || aDrop == null)
            {
                return false;
            }
            return aDrag.m_associatedDataNode.m_relatedRelation.m_tableName4ParentNodes == aDrop.m_associatedDataNode.m_relatedRelation.m_tableName4Nodes;
        }

        /// <summary>
        /// Walks up from the drop target through its DbAssignTreeNode ancestors and returns true
        /// when the dragged node is the target itself or one of its ancestors. The walk ends at the
        /// first parent that is not a DbAssignTreeNode.
        /// </summary>
        private bool IsDropToOwnBranch(DbAssignTreeNode drag, DbAssignTreeNode drop)
        {
            for (DbAssignTreeNode node = drop; node != null; node = node.Parent as DbAssignTreeNode)
            {
                if (drag == node)
                {
                    return true;
                }
            }
            return false;
        }

        #endregion
        /// <summary>
        /// Only rewrites the parent id cell in the child's node table row; this method moves no
        /// TreeNode itself. Dropping on a valid parent makes that node the parent. Otherwise, if
        /// the target's own parent is valid, the child becomes the target's sibling under it; in
        /// every other case nothing changes. It relies on the column indexes that SetData fills.
        /// </summary>
        public void ChangeParent(TreeNode child, TreeNode newParent)
        {
             DbAssignTreeNode parent = child as DbAssignTreeNode;
            DbAssignTreeNode newParentCast = newParent as DbAssignTreeNode;

            if (parent != null && newParentCast != null)
            {
                // Refusing drops into the dragged node's own subtree keeps the parent ids free of
                // cycles.
                if (IsDropToOwnBranch(parent, newParentCast))
                {
                    return;
                }

                if (CheckRelation(parent, newParentCast))
                {
                    // store new parentId
                    HelperDbNode hchild = parent.m_associatedDataNode;
                    HelperDbNode hnewparent = newParentCast.m_associatedDataNode;
                    // Example: dragging a row whose parent id is 3 onto a parent node whose id
                    // cell holds 8 sets the child's parent cell to 8; the raw cell object is
                    // copied, not a value converted through m_dGetIndex.
                    hchild.m_rows[0][hchild.m_relatedRelation.m_parentIdColumnIndex] = hnewparent.m_rows[0][hnewparent.m_relatedRelation.m_idColumnIndex];
                }
                else 
                if (CheckRelation(parent, newParentCast.Parent as DbAssignTreeNode))
                {
                    // insert between
                    HelperDbNode hchild = parent.m_associatedDataNode;
                    HelperDbNode hnewParent = (newParentCast.Parent as DbAssignTreeNode).m_associatedDataNode;
                    hchild.m_rows[0][hchild.m_relatedRelation.m_parentIdColumnIndex] = hnewParent.m_rows[0][hnewParent.m_relatedRelation.m_idColumnIndex];
                }
            }
        }

        /// <summary>
        /// Only the first dragged node is reparented; any further nodes in the array are ignored.
        /// </summary>
        private void defaultTreeView_DragDropDone(TreeNode[] drag, TreeNode drop)
        {
            ChangeParent(drag[0], drop);
        }

        
        #endregion

        #region Selection

        /// <summary>
        /// Identifies the selected node by its hash. UInt64.MaxValue means no data node is
        /// selected, and the config uses the same value for no selection. Setting a hash that is
        /// not in m_items clears the selection; setting SelectedNode can raise AfterSelect and so
        /// update the provided parameters.
        /// </summary>
        public UInt64 Selected
        {
            get
            {
                DbAssignTreeNode treeNode = m_treeView.SelectedNode as DbAssignTreeNode;
                if (treeNode == null || treeNode.m_associatedDataNode == null)
                {
                    return UInt64.MaxValue;
                }
                return treeNode.m_associatedDataNode.m_hash;
            }
            set 
            {
                HelperDbNode id;
                if (m_items.TryGetValue(value, out id))
                {
                    m_treeView.SelectedNode = id.m_treeNode;
                }
                else
                {
                    m_treeView.SelectedNode = null;
                }
            }
        }

        #endregion

        #region public methods and properties : creating dummy nodes, populating the tree

        #region Create dummy nodes

        /// <summary>
        /// Signature of a handler that a relation can store in place of a fixed parent table name.
        /// </summary>
        public delegate string FetchParentIdTableName(decimal nodeId, string columnName);
        /// <summary>
        /// Turns a cell value into the Int32 row id used in hashes; SetData picks one of the three
        /// methods below for each relation.
        /// </summary>
        internal delegate Int32 GetIndexDelegate(object obj);

        /// <summary>
        /// Convert.ToInt32 accepts any integer width but throws OverflowException for Int64 values
        /// outside the Int32 range.
        /// </summary>
        private Int32 CastInt(object obj)
        {
            return Convert.ToInt32(obj);
        }

        /// <summary>
        /// Unboxes a decimal and truncates toward zero, so 12.7m gives 12; the cell must hold a
        /// boxed decimal or the cast throws.
        /// </summary>
        private Int32 CastDecimalToInt(object obj)
        {
            return (Int32)((Decimal)obj);
        }

        /// <summary>
        /// Used for other column types: the text form is parsed, so "42" gives 42. Text that is not
        /// an integer gives the value's GetHashCode instead, so distinct values can map to the same
        /// id; the -1 start value is overwritten by TryParse in both cases.
        /// </summary>
        private Int32 TryParse(object obj)
        {
            Int32 id = -1;
            if (!Int32.TryParse(obj.ToString(), out id)) id = obj.GetHashCode();
            return id;
        }

        /// <summary>
        /// Builds a node without a data node, suitable for NonRelatedNodes; it is not in m_items,
        /// so Selected, GetTreeNode and the expansion map ignore it. If several relations carry
        /// relationName, the image of the last one wins, and no match gives image 0.
        /// </summary>
        public DbAssignTreeNode CreateDummyNode(string relationName, string nodeName)
        {
            NodeDbRelation rel = null;

            foreach(var r in m_dbRelations)
            {
                if (r.m_type == relationName)
                {
                    rel = r;
                }
            }

            DbAssignTreeNode node = new DbAssignTreeNode(nodeName, rel != null ? rel.m_imageIndex : 0, rel != null ? rel.m_imageIndex : 0, null);
            return node;
        }

        #endregion

        

        /// <summary>
        /// Places one data node and returns true, or returns false after parking it in
        /// postponedItems when its parent has no tree node yet. A converted parent id of -1 makes
        /// it a root. The text is the relation's format applied to its format columns, or "Id" when
        /// there is no data row; format "{0} ({1})" with Node.Code "A1" and Data.Name "Pump" gives
        /// "A1 (Pump)". Exceptions are shown in a message box and reported as true, so the retry
        /// loop drops the row instead of retrying it.
        /// </summary>
        private bool AddTreeNode(HelperDbNode dataNode, Dictionary<UInt64, HelperDbNode> allItems, Dictionary<UInt64, HelperDbNode> postponedItems)
        {
            try
            {
                NodeDbRelation dbRel = dataNode.m_relatedRelation;

                string dispText = "Id";

                int ft = 0;
                if (dataNode.m_rows[(int)TableType.Data] != null)
                {
                    object[] b = new object[dbRel.m_nodeNameDataFormat.m_columns.Length];
                    foreach ( var f in dbRel.m_nodeNameDataFormat.m_columns)
                    {
                        // f.Second selects the node or data row, and f.First.Second is the column
                        // index that SetData resolved for it.
                        b[ft++] = dataNode.m_rows[(int)f.Second][f.First.Second];
                    }
                    dispText = String.Format(dbRel.m_nodeNameDataFormat.m_format, b);
                }
                
                Int32 nodeId = dbRel.m_dGetIndex(dataNode.m_rows[0][dbRel.m_idColumnIndex]);
				Int32 nodeParentId = dbRel.m_dGetIndex(dataNode.m_rows[0][dbRel.m_parentIdColumnIndex]);

                // Example: type id 1 and row id 5 give 0x0000000100000005; the parent hash uses
                // the type id recorded for the parent table, so in a self-referencing table with
                // that id also 1, parent id 2 is looked up as 0x0000000100000002.
                ulong nodeHash = HashNode.GetHash(dbRel.m_typeId, nodeId);
                ulong parentHash = HashNode.GetHash(m_tableDictionary[dbRel.m_tableName4ParentNodes].m_relationTypeId, nodeParentId);

                // Parent ids pass through the same converter as ids, so the -1 test applies to the
                // converted value.
                if (nodeParentId == -1)
                {
                    DbAssignTreeNode treeNode = new DbAssignTreeNode(dispText, dbRel.m_imageIndex, dbRel.m_imageIndex, dataNode);
                    m_treeView.Nodes.Add(treeNode);
                    dataNode.m_treeNode = treeNode;
                }
                else
                {
                    HelperDbNode pNode;
                    // A parent hash can already be in allItems without a tree node when the parent
                    // row itself is still postponed.
                    if (allItems.TryGetValue(parentHash, out pNode))
                    {
                        if (pNode.m_treeNode != null)
                        {
                            DbAssignTreeNode treeNode = new DbAssignTreeNode(dispText, dbRel.m_imageIndex, dbRel.m_imageIndex, dataNode);
                            pNode.m_treeNode.Nodes.Add(treeNode);
                            dataNode.m_treeNode = treeNode;
                        }
                        else
                        {
                            // not-yet-filled-tree-node can not fit
                            if (postponedItems != null)
                            {
                                postponedItems[nodeHash] = dataNode;
                            }

                            return false;
                        }
                    }
                    else
                    {
                        // not-yet-filled-tree-node can not fit
                        if (postponedItems != null)
                        {
                            postponedItems[nodeHash] = dataNode;
                        }
                        return false;
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                // Returning true removes the row from the retry loop, so a row that throws is
                // dropped instead of being retried on every pass.
                MessageBox.Show(ex.ToString());
                return true;
            }
		}

        #region Set data

        /// <summary>
        /// Rebuilds the tree with a null SetDataEvent, which the Before and After handlers see in
        /// setDataEvent.
        /// </summary>
        public void UpdateData()
        {
            this.SetData(null);
        }
        
        /// <summary>
        /// The arguments are passed by ref so that a BeforeSetData handler can set cancel.
        /// </summary>
        public delegate void SetDataEventHandler(object sender,ref SetDataEventArgs e);

        /// <summary>
        /// cancel is read only after BeforeSetData; AfterSetData receives a fresh instance whose
        /// cancel is never read.
        /// </summary>
        public class SetDataEventArgs: EventArgs
        {
            public bool cancel;
            public SetDataEvent setDataEvent;

            public SetDataEventArgs(SetDataEvent setDataEvent, bool cancel)
            {
                this.cancel = cancel;
                this.setDataEvent = setDataEvent;
            }
        }

        public event SetDataEventHandler BeforeSetData;
        public event SetDataEventHandler AfterSetData;

        /// <summary>
        /// Rebuilds the whole tree from the current table contents, relation by relation in sorted
        /// order. Each relation's rows are read sorted by parent id, and each row that is not
        /// deleted gets a HelperDbNode stored under hash(relationId, id) and placed through
        /// AddTreeNode. Rows whose parent is not placed yet are retried afterwards. After drawing
        /// ends, expansion is restored on the next idle, the selection is restored or chosen, and
        /// the count and after events fire.
        /// </summary>
        public override void SetData(SetDataEvent e)
        {
            SetDataEventArgs args = new SetDataEventArgs(e, false);
            if (BeforeSetData != null)
            {
                BeforeSetData(this, ref args);
            }

            if (args.cancel)
            {
                return;
            }


            // Rows whose parent tree node does not exist yet, keyed by their own hash.
            Dictionary<UInt64, HelperDbNode> postponedItems = new Dictionary<ulong, HelperDbNode>(32);
            
            // memory organisation start, making sure that no memory migration will occur during the next piece of code
            m_items.Clear();

            // Clearing also detaches the reused non-related nodes, which could not be added again
            // while still in a tree.
            m_treeView.Nodes.Clear();
            // Repainting is suspended until EndUpdate below, so the many Nodes.Add calls redraw
            // once.
            m_treeView.BeginUpdate();

            foreach (DbAssignTreeNode node in m_nonRelatedNodes)
            {
                m_treeView.Nodes.Add(node);
            }

            HelperDbNode dbNode;
            DataRow dataRow;
            StringBuilder sb;
            DataRow[] dataRowArr;

            ulong nodeHashRelation;
            HelperDbNode rootNode;

            for (int relationId = 0; relationId < m_dbRelations.Length; ++relationId)
            {
                NodeDbRelation dbRelation = m_dbRelations[relationId];
                // Indexed by TableType; the Parent slot stays null.
                DataView[] dv = new DataView[(int)TableType.Count];

                dv[(int)TableType.Node] = GetPar(m_tableDictionary[dbRelation.m_tableName4Nodes].m_par);

                // Adding unique constraint
                if (dbRelation.m_uniqueConstraint != null)
                {
                    DataTable table = dv[(int)TableType.Node].Table;
                    DataColumn[] col = new DataColumn[dbRelation.m_uniqueConstraint.Length];
                    StringBuilder sbuc = new StringBuilder(dbRelation.m_uniqueConstraint.Length);
                    for (int columnIndex = 0; columnIndex < dbRelation.m_uniqueConstraint.Length; columnIndex++)
                    {
                        col[columnIndex] = table.Columns[dbRelation.m_uniqueConstraint[columnIndex]];
                        sbuc.Append(col[columnIndex]);
                    }

                    string constraintName = "unique" + sbuc.ToString();
                    if (!table.Constraints.Contains(constraintName))
                    {
                        UniqueConstraint unConstraint = new UniqueConstraint(constraintName, col);
                        table.Constraints.Add(unConstraint);
                        table.DataSet.EnforceConstraints = true;
                    }
                }

                // filter node data
                DataRow[] selRows = dv[(int)TableType.Node].Table.Select("", dbRelation.m_parentIdColumn.m_Column + " ASC");

                // Column indexes are cached on the relation so that AddTreeNode, ChangeParent and
                // selection avoid name lookups.
                dbRelation.m_idColumnIndex = dv[(int)TableType.Node].Table.Columns.IndexOf(dbRelation.m_idColumn.m_Column);
                dbRelation.m_parentIdColumnIndex = dv[(int)TableType.Node].Table.Columns.IndexOf(dbRelation.m_parentIdColumn.m_Column);

                // With a separate data table, the foreign key sits in the node table and is
                // matched against a data table column of the same name.
                if ((dbRelation.forkType & NodeDbRelation.TableForkType.DataTable) == NodeDbRelation.TableForkType.DataTable)
                {
                    dv[(int)TableType.Data] = GetNeededPar(m_tableDictionary[dbRelation.m_tableName4Data].m_par);
                    dbRelation.m_dataTableFKColumnIndex = dv[(int)TableType.Node].Table.Columns.IndexOf(dbRelation.m_dataTableFKColumn.m_Column);
                }
                else
                {
                    // Without a separate data table, the node row is its own data row and the id
                    // column also serves as the foreign key.
                    dv[(int)TableType.Data] = dv[(int)TableType.Node];
                    dbRelation.m_dataTableFKColumnIndex = dbRelation.m_idColumnIndex;
                }

                // Writes each format column's index into its Pair; this works through the foreach
                // variable only because Pair is a class.
                foreach (var f in dbRelation.m_nodeNameDataFormat.m_columns)
                {
                    f.First.Second = dv[(int)f.Second].Table.Columns.IndexOf(f.First.First);
                }

                // prepare function to extract Int32 from node PARENT
                switch (dbRelation.m_parentIdColumn.m_Type.Name)
                {
                    case "Int16":
                    case "Int32":
                    case "Int64":
                        {
                            dbRelation.m_dGetIndex = CastInt;
                            break;
                        }
                    case "Decimal":
                        {
                            dbRelation.m_dGetIndex = CastDecimalToInt;
                            break;
                        }
                    default:
                        {
                            dbRelation.m_dGetIndex = TryParse;
                            break;
                        }
                }

                foreach (DataRow nodeDataRow in selRows)
                {
                    // Deleted rows stay in the table until AcceptChanges; skipping them removes
                    // the records from the tree right away.
                    if (nodeDataRow.RowState != DataRowState.Deleted)
                    {
                        Int32 id = dbRelation.m_dGetIndex(nodeDataRow[dbRelation.m_idColumnIndex]);
                        Int32 dataTableFK = dbRelation.m_dGetIndex(nodeDataRow[dbRelation.m_dataTableFKColumnIndex]);

                        if ((dbRelation.forkType & NodeDbRelation.TableForkType.DataTable) == NodeDbRelation.TableForkType.DataTable)
                        {
                            // The filter text has the form column=value, so foreign key column
                            // DeviceId with value 17 gives "DeviceId=17". Exactly one match is
                            // required; zero or several matches leave the data row null, and the
                            // node then shows "Id".
                            sb = new StringBuilder();
                            sb.Append(dbRelation.m_dataTableFKColumn.m_Column);
                            sb.Append("=");
                            sb.Append(dataTableFK.ToString());
                            dataRowArr = dv[(int)TableType.Data].Table.Select(sb.ToString());

                            if (dataRowArr.Length == 1)
                            {
                                dataRow = dataRowArr[0];
                            }
                            else
                            {
                                dataRow = null;
                            }
                        }
                        else
                        {
                            dataRow = nodeDataRow;
                        }

                        // build new node ranch
                        nodeHashRelation = HashNode.GetHash(relationId, id);
                        // A repeated hash keeps the first HelperDbNode in m_items and hangs the
                        // new one off its m_next, replacing any node hung there before; the new
                        // node is still placed in the tree but cannot be found through m_items.
                        if (m_items.TryGetValue(nodeHashRelation, out dbNode))
                        {
                            rootNode = dbNode.CreateNext(nodeDataRow, dataRow, dbRelation);
                        }
                        else
                        {
                            rootNode = m_items[nodeHashRelation] = new HelperDbNode(nodeDataRow, dataRow, dbRelation);
                        }

                        // Selected, the expansion map and the collapse and expand handlers
                        // identify this node by this hash.
                        rootNode.m_hash = nodeHashRelation;

                        AddTreeNode(rootNode, m_items, postponedItems);
                    }
                }
            }

            int c = m_items.Count;

            // Each pass walks postponedItems from the start. A success removes the item and starts
            // a fresh enumerator, because removing an entry invalidates the old one. A pass that
            // reaches the end without a success drops everything left, such as rows whose parent
            // id matches no placed row.
            var enumerator = postponedItems.GetEnumerator();
            while (postponedItems.Count > 0)
            {
                if (!enumerator.MoveNext() && c == m_items.Count)
                {
                    postponedItems.Clear();
                    break;
                }

                var curr = enumerator.Current;
                HelperDbNode hdbNode = curr.Value;
                ulong hHash = enumerator.Current.Key;

                if (AddTreeNode(hdbNode, m_items, null))
                {
                    postponedItems.Remove(hHash);
                    enumerator = postponedItems.GetEnumerator();
                }
            }

            // Paired with BeginUpdate above.
            m_treeView.EndUpdate();

            // Expansion is restored once the message queue is idle, after the control has taken in
            // the new nodes.
            Application.Idle += new EventHandler(Application_Idle);
         
            // A selection saved in the config takes precedence over automatic selection.
            if (m_cfg != null && m_cfg.selectedNode != UInt64.MaxValue)
            {
                Selected = m_cfg.selectedNode;
            }
            else
            // Automatic selection of first node
            if (m_selectionMode == SelectionMode.FirstNode)
            {
                if (m_treeView.Nodes.Count > 0)
                {
                    if (m_treeView.Nodes[0].Nodes.Count > 0)
                    {
                        m_treeView.SelectedNode = m_treeView.Nodes[0].Nodes[0];
                    }
                    else
                    {
                        m_treeView.SelectedNode = m_treeView.Nodes[0];
                    }
                }
                // Reset so that automatic selection happens only on this instance's first fill.
                m_selectionMode = SelectionMode.None;
            }

            if (m_treeView.SelectedNode != null)
            {
                m_treeView.SelectedNode.EnsureVisible();
            }

            // Comparing with the previous count fires the event on the first fill and whenever a
            // refresh gains or loses rows.
            if (m_items.Count != m_oldTreeviewNodesCount && NodeCountChanged != null)
            {
                NodeCountChanged(m_treeView);
            }

            m_oldTreeviewNodesCount = m_items.Count;

            SetDataEventArgs args2 = new SetDataEventArgs(e, false);
            if (AfterSetData != null)
            {
                AfterSetData(this, ref args2);
            }
        }

        /// <summary>
        /// Runs once per SetData: it unsubscribes itself, then for each remembered hash still in
        /// m_items makes the node visible and expands it when its flag is true. EnsureVisible
        /// expands the ancestors even of nodes marked collapsed. m_expandingNodes keeps these
        /// programmatic expansions from being recorded, and exceptions are swallowed.
        /// </summary>
        private void Application_Idle(object sender, EventArgs e)
        {
            // Removing through a new delegate works because delegates with the same target and
            // method compare equal.
            Application.Idle -= new EventHandler(Application_Idle);

            try
            {
                m_expandingNodes = true;
                HelperDbNode node;
                foreach (var key in m_expanded)
                {
                    m_items.TryGetValue(key.Key, out node);
                    // Nodes whose control has been disposed are skipped, since the idle callback
                    // can arrive after the form has closed.
                    if (node != null && !node.m_treeNode.TreeView.IsDisposed)
                    {
                        node.m_treeNode.EnsureVisible();
                        if (key.Value)
                        {
                            node.m_treeNode.Expand();
                        }
                    }
                }
                m_expandingNodes = false;
            }
            catch
            {

            }
        }

        #endregion
        #endregion

        #region helper methods of MyTreeView
        /// <summary>
        /// Returns index of relation with given type name, or -1 if there is none.
        /// </summary>
        /// <param name="relationTypeName">relation type</param>
        /// <returns></returns>
        public int GetRelationId(string relationTypeName)
        {
            // Returns the first match; the index equals the relation's m_typeId, so it can be
            // passed to GetTreeNode.
            for (int i = 0; i < m_dbRelations.Length; ++i)
            {
                NodeDbRelation dbRelation = m_dbRelations[i];
                
                if (dbRelation.m_type == relationTypeName)
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Returns ooriginal tree node. Can be used for selecting or event handlers modification.
        /// </summary>
        /// <param name="relationTypeId">int</param>
        /// <param name="nodeId">int</param>
        /// <returns></returns>
        public TreeNode GetTreeNode(int relationTypeId, int nodeId)
        {
            // -1 is what GetRelationId returns for an unknown type name.
            if (relationTypeId == -1)
                return null;
            // nodeId is the converted id that m_dGetIndex produces, for example 42 for a cell
            // holding "42".
            ulong nodeHash = HashNode.GetHash(relationTypeId, nodeId);
            HelperDbNode hn;
            m_items.TryGetValue(nodeHash, out hn);
            if (hn != null)
                return hn.m_treeNode;
            return null;
        }

        /// <summary>
        /// Returns ooriginal tree node. Can be used for selecting or event handlers modification.
        /// </summary>
        /// <param name="relationTypeName">string</param>
        /// <param name="nodeId">int</param>
        /// <returns></returns>
        public TreeNode GetTreeNode(string relationTypeName, int nodeId)
        {
            return GetTreeNode(GetRelationId(relationTypeName), nodeId);
        }

        /// <summary>
        /// Replacing the control here does not move the handlers the constructor attached; the next
        /// SetData fills the new control.
        /// </summary>
        public T TreeView
        {
            get
            {
                return m_treeView;
            }
            set
            {
                m_treeView = value;
            }
        }
        #endregion


        #region internal helper objects: HelperDbNode, NodeDbRelation, TableDictionaryValue, TreeNode with additional DataRow, hash functions

        #region Node change helper
        /// <summary>
        /// One placed data row: m_rows holds the node table row at index 0 and the data table row
        /// at index 2, which is null when no single match was found. AddTreeNode sets m_treeNode
        /// once the row is placed, and SetData sets m_hash.
        /// </summary>
        internal class HelperDbNode
        {
            public HelperDbNode m_next; // if more than one table have the same parent
            public DataRow[] m_rows = new DataRow[(int)TableType.Count];
            public NodeDbRelation m_relatedRelation;
            public TreeNode m_treeNode;
            internal UInt64 m_hash;

            public HelperDbNode(DataRow nodeRow, DataRow dataRow, NodeDbRelation relatedRelation)
            {
                m_next = null;
                m_rows[(int)TableType.Node] = nodeRow;
                m_rows[(int)TableType.Data] = dataRow;
                m_relatedRelation = relatedRelation;
                m_treeNode = null;
                m_hash = 0;
            }

            /// <summary>
            /// Overwrites any existing m_next, so only the latest chained node stays reachable from
            /// this one.
            /// </summary>
            public HelperDbNode CreateNext(DataRow nodeRow, DataRow dataRow, NodeDbRelation relatedRelation)
            {
                m_next = new HelperDbNode(nodeRow, dataRow, relatedRelation);
                return m_next;
            }

        }

        /// <summary>
        /// A mutable class, so SetData can store resolved column indexes into the pairs held by
        /// NodeNameFormat.
        /// </summary>
        internal class Pair<T1, T2>
        {
            public Pair()
            {
                
            }

            public Pair(T1 first, T2 second)
            {
                t1 = first;
                t2 = second;
            }

            T1 t1;
            T2 t2;

            public T1 First
            {
                get
                {
                    return t1;
                }

                set
                {
                    t1 = value;
                }
            }

            public T2 Second
            {
                get
                {
                    return t2;
                }

                set
                {
                    t2 = value;
                }
            }
        }

        #region Relation ratio - help us order relations so tables used as data tables are seleted last!
        /// <summary>
        /// Orders relations so that parent tables come before their child tables. A table seen for
        /// the first time gets weight 0 at the tail, and each later mention raises its weight and
        /// bubbles it toward the head. Example: relation Device with parent Site is added before
        /// relation Site without a parent. Device becomes head with 0, its parent mention appends
        /// Site with 0 and no relation, then Site's own relation raises it to 1 and it moves above
        /// Device. Tables named only as parents are left out of the result.
        /// </summary>
        internal class RatioSortList
        {
            private class Node
            {
                internal Node m_prev;
                internal Node m_next;
                internal string m_tableName;

                /// <summary>
                /// Giving a relation to a node that had none lowers invalidRelationCounter, so
                /// counter minus invalidRelationCounter stays the number of nodes with a relation.
                /// </summary>
                private NodeDbRelation m_relation;
                internal NodeDbRelation Relation
                {
                    get
                    {
                        return m_relation;
                    }

                    set
                    {
                        if (m_relation==null && value != null)
                        {
                            m_list.invalidRelationCounter--;
                        }
                        m_relation = value;
                    }
                }

                /// <summary>
                /// Starts at 0 for every new node; higher values sort nearer the head.
                /// </summary>
                internal uint m_ratio;

                private RatioSortList m_list;
                
                internal Node(string tableName, uint ratio, NodeDbRelation relation, RatioSortList list)
                {
                    m_tableName = tableName;
                    m_ratio = ratio;
                    m_next = null;
                    m_prev = null;
                    m_relation = relation;
                    m_list = list;
                    m_list.counter++;

                    if (m_relation == null)
                    {
                        m_list.invalidRelationCounter++;
                    }
                }
            }

            /// <summary>
            /// Number of nodes created; each table name gets exactly one node.
            /// </summary>
            internal int counter;
            internal int invalidRelationCounter;

            private Node head;

            /// <summary>
            /// Pending weight for parent tables: entries are added at the front and consumed from
            /// the back, so they are applied in the order they were queued.
            /// </summary>
            LinkedList<Pair<string,uint>> passthruRatios;

            

            public int Count
            {
                get
                {
                    return counter;
                }
            }

            public RatioSortList()
            {
                head = null;
                counter = 0;
                invalidRelationCounter = 0;

                passthruRatios = new LinkedList<Pair<string, uint>>();
            }

            /// <summary>
            /// Queues weight for the relation's parent table only when that table is separate,
            /// which is how weight flows from a table up to its parent's parent.
            /// </summary>
            private void CheckPassthrouRatio(uint ratioToPass, NodeDbRelation relation)
            {
                if ((relation.forkType & NodeDbRelation.TableForkType.ParentTable) == NodeDbRelation.TableForkType.ParentTable)
                {
                    passthruRatios.AddFirst(new Pair<string, uint>(relation.m_tableName4ParentNodes, ratioToPass));
                }
            }

            // apply passtrough ratios to nodes that were created after passtrough was activated
            private void ApplyPassthruRatios()
            {
                
                // Each entry is removed before AddRatio runs, because AddRatio calls this method
                // again; the nested call drains the remaining entries.
                while(passthruRatios.Count > 0)
                {
                    Pair<string, uint> p = passthruRatios.Last.Value;
                    passthruRatios.RemoveLast();
                    this.AddRatio(p.First, null,p.Second);
                }
            }

            // add new items, or update counter if tablename is the same to sort it accordingly
            public void AddRatio(String tableName, NodeDbRelation relation)
            {
                // One mention adds a weight of 1.
                AddRatio(tableName, relation, 1);
            }

          

            public void AddRatio(String tableName, NodeDbRelation relation, uint ratio)
            {
                // Pending weight is applied before every new mention and again in
                // GetSortedRelations, so none of it is left unapplied.
                ApplyPassthruRatios();

                // head node
                if (this.head == null)
                {
                    // The first node becomes head with weight 0; the ratio argument is not added
                    // to a newly created node.
                    this.head = new RatioSortList.Node(tableName, 0, relation, this);
                    return;
                }

                // search for table name and update ratio
                Node node = head;
                while (true)
                {
                    if (node.m_tableName == tableName)
                    {
                        // Example: a table with weight 1 that is named as a parent again reaches
                        // 2.
                        node.m_ratio += ratio;

                        // The first time a table gets its relation, its whole current weight is
                        // queued for its parent table; once it has one, each further mention
                        // queues 1.
                        if (node.Relation == null)
                        {
                            node.Relation = relation;
                            if (node.Relation != null)
                            {
                                CheckPassthrouRatio(node.m_ratio, relation);
                            }
                        }
                        else
                        {
                            CheckPassthrouRatio(1, node.Relation);
                        }

                        // if item weight is higher then upper item switch it
                        while (node.m_prev != null && node.m_ratio > node.m_prev.m_ratio)
                        {
                            Node tmpPrev = node.m_prev;

                            if (tmpPrev.m_prev != null)
                            {
                                tmpPrev.m_prev.m_next = node;
                            }
                            node.m_prev = tmpPrev.m_prev;

                            tmpPrev.m_prev = node;

                            tmpPrev.m_next = node.m_next;
                            node.m_next = tmpPrev;

                            if (tmpPrev.m_next != null)
                            {
                                tmpPrev.m_next.m_prev = tmpPrev;
                            }

                            // The node reached the front, so it becomes the new head.
                            if (node.m_prev == null)
                            {
                                head = node;
                            }
                        }

                        return;
                    }

                    if (node.m_next == null)
                    {
                        // add new node
                        node.m_next = new RatioSortList.Node(tableName, 0, relation, this);
                        node.m_next.m_prev = node;
                        return;
                    }

                    node = node.m_next;
                }
            }

            public NodeDbRelation[] GetSortedRelations()
            {
                ApplyPassthruRatios();
                // Sized to the nodes that carry a relation; relation-less, parent-only tables are
                // skipped below.
                NodeDbRelation[] result = new NodeDbRelation[this.counter - this.invalidRelationCounter];
                Node node = head;
                uint ci = 0;

                for (; node != null; node = node.m_next)
                {
                    if (node.Relation != null)
                    {
                         result[ci++] = node.Relation;
                    }
                }

                return result;
            }
        }
        #endregion

        /// <summary>
        /// Hash function for node, used with nodehhash dictionary
        /// </summary>
        internal struct HashNode
        {
            /// <summary>
            /// Relation type id, stored in the upper 32 bits of the hash.
            /// </summary>
            public Int32 m_type;
            public Int32 m_id;

            public HashNode(Int32 type, Int32 id)
            {
                m_type = type;
                m_id = id;
            }

            /// <summary>
            /// Splits a hash back into its parts; 0x0000000100000005 gives type 1 and id 5.
            /// </summary>
            public HashNode(UInt64 hash)
            {
                m_type = (Int32)((hash >> 32) & 0xffffffff);
                m_id = (Int32)(hash & 0xffffffff);
            }

            public static UInt64 GetHash(Int32 type, Int32 id)
            {
                // The type is masked to 32 bits and shifted up, and the id is reinterpreted as
                // unsigned in the low half, so id -1 gives 0xFFFFFFFF; the halves never overlap,
                // so the addition joins them bitwise.
                return ((((UInt64)type) & 0xffffffff) << 32) + (UInt32)id;
            }

            public override string ToString()
            {
                return String.Format("parent {0} id {1}", m_type, m_id);
            }

            public UInt64 GetHash()
            {
                return GetHash(m_type, m_id);
            }
        } // hash node

        #region Provided parameters
        /// <summary>
        /// One provided parameter: on selection m_providedParName receives the node row's
        /// m_columnName value, or m_defaultValue when the selected node's relation does not own
        /// this template.
        /// </summary>
        public class ProvidedParTemplate
        {
            public string m_providedParName;
            public string m_columnName;
            public object m_defaultValue;

            public ProvidedParTemplate(string providedParName, string columnName, object defaultValue)
            {
                m_columnName = columnName;
                m_providedParName = providedParName;
                m_defaultValue = defaultValue;
            }
        }

        #endregion

        #region helper objects of MyTreeView

        #region node representation column name format (column name and table from [from which table node takes inf]
        /// <summary>
        /// Parses "Table.Column" entries for node display text; each entry needs exactly one dot
        /// and a table part that matches a TableType name, ignoring case, or the constructor
        /// throws. Example: format "{0} - {1}" with "Node.Code" and "Data.Name" gives the columns
        /// (Code, Node) and (Name, Data), each with index -1 until SetData resolves it, and
        /// m_dataTableCols holding Name.
        /// </summary>
        public class NodeNameFormat
        {
            /// <summary>
            /// String.Format pattern whose placeholders follow the order of the column names.
            /// </summary>
            internal string m_format;

            /// <summary>
            /// For each column: its name with its resolved index, -1 until SetData, and the
            /// HelperDbNode row it is read from.
            /// </summary>
            internal Pair<Pair<string, Int32>, TableType>[] m_columns;
            /// <summary>
            /// Data table columns, registered on that table's parameter by the tree view
            /// constructor.
            /// </summary>
            internal DbAssignColumn[] m_dataTableCols;


            public NodeNameFormat(string format, params string[] columnNames)
            {
                m_format = format;
                m_columns = new Pair<Pair<string, Int32>, TableType>[columnNames.Length];

                List<DbAssignColumn> dbaNodeData = new List<DbAssignColumn>(columnNames.Length);
                
                int colIndex = 0;
                foreach (string name in columnNames)
                {
                    // "Data.Name" splits into "Data" and "Name"; a column name that itself
                    // contains a dot gives three parts and is rejected.
                    var splittedName = name.Split('.');   // Data.Name
                    if (splittedName.Length != 2)
                    {
                        throw new Exception(String.Format("Bad node name format! ({0})", name));
                    }
                    // The entry starts as a Node column and is overwritten with the parsed table
                    // type below.
                    m_columns[colIndex] = new Pair<Pair<string, Int32>, TableType>(new Pair<string, int>(splittedName[1], -1), TableType.Node);

                    try
                    {
                        TableType type = (TableType)Enum.Parse(typeof(TableType), splittedName[0], true);
                        m_columns[colIndex].Second = type;

                        if (type == TableType.Data)
                        {

                            // Data columns are declared with type object.
                            dbaNodeData.Add(new DbAssignColumn(splittedName[1], typeof(object)));
                        }

                        colIndex++;
                    }
                    catch
                    {
                        // Any failure while parsing the table part is reported as this exception,
                        // and the original exception is not passed on.
                        throw new Exception(String.Format("Unknown table type! ({0})", name));
                    }
                }

                m_dataTableCols = dbaNodeData.ToArray();
            }
        } // NodeNameFormat
        #endregion
        
        /// <summary>
        /// Per table: m_par is the handle from AddNeededPar or AddPar, -1 until the tree view
        /// constructor assigns it, and m_relationTypeId is the type id of the relation that uses
        /// the table as node table, 0 otherwise.
        /// </summary>
        internal class TableDictionaryValue
        {
            public DataView m_dv;
            public Int32 m_par;
            public int m_relationTypeId;

            public TableDictionaryValue(Int32 par, DataView dataView, int relationTypeId)
            {
                m_dv = dataView;
                m_par = par;
                m_relationTypeId = relationTypeId;
            }
        }

        /// <summary>
        /// Relationships in parental tree
        /// </summary>
        internal class NodeDbRelation
        {
            /// <summary>
            /// Flags: DataTable is set when the data table differs from the node table, and
            /// ParentTable when the parent table differs; ParentAndDataTable combines both.
            /// </summary>
            internal enum TableForkType
            {
                NodeTable = 0,
                ParentTable = 1,
                DataTable = 2,
                ParentAndDataTable = 3,
            }
        

            /// <summary>
            /// For performance reasons
            /// </summary>

            internal Int32 m_idColumnIndex;
            /// <summary>
            /// Column indexes in the node table, filled by SetData and 0 before it.
            /// </summary>
            internal Int32 m_parentIdColumnIndex;
            internal Int32 m_dataTableFKColumnIndex;

            /// <summary>
            /// SetData sets this according to the parent id column's type; it is null before.
            /// </summary>
            internal GetIndexDelegate m_dGetIndex;

            /// <summary>
            /// Tree value - automatically computed
            /// </summary>
            internal Int32 m_typeId;

            /// <summary>
            /// Self-referencing relation: parent and data table both default to the node table, so
            /// forkType is NodeTable.
            /// </summary>
            internal NodeDbRelation(ref Dictionary<string, TableDictionaryValue> relationDictionary,
                                 string type, string tableName4Nodes,
                                 DbAssignColumn idColumn, DbAssignColumn parentIdColumn,
                                 DbAssignTreeView<T>.NodeNameFormat nodeNameDataFormatString,
                                 ProvidedParTemplate[] propagateData, int imageIndex)
            {
                FeedTheBeast(ref relationDictionary, type, tableName4Nodes, idColumn, parentIdColumn, null, null, null, null, null,
                                nodeNameDataFormatString, propagateData, imageIndex, null, null);
            }

            /// <summary>
            /// Relation with separate parent and data tables and an optional comma-separated unique
            /// constraint.
            /// </summary>
            internal NodeDbRelation(ref Dictionary<string, TableDictionaryValue> relationDictionary, 
                                 string type, string tableName4Nodes, 
                                 DbAssignColumn idColumn, DbAssignColumn parentIdColumn,
                                 string tableName4ParentNodes, DbAssignColumn idColumnParentTable,
                                 string tableName4Data, DbAssignColumn dataTableFKColumn,
                                 DbAssignTreeView<T>.NodeNameFormat nodeNameDataFormatString, ProvidedParTemplate[] propagateData, int imageIndex,
                                 string uniqueConstraint, string unparentedNodesParentName)
            {
                FeedTheBeast(ref relationDictionary, type, tableName4Nodes, idColumn, parentIdColumn, tableName4ParentNodes, idColumnParentTable, null,
                             tableName4Data, dataTableFKColumn, nodeNameDataFormatString,
                                propagateData, imageIndex, uniqueConstraint, unparentedNodesParentName);
            }

            /// <summary>
            /// The parent table comes from a handler instead of a name, and the parent table name
            /// becomes "".
            /// </summary>
            internal NodeDbRelation(ref Dictionary<string, TableDictionaryValue> relationDictionary, 
                                 string type, string tableName4Nodes, 
                                 DbAssignColumn idColumn, DbAssignColumn parentIdColumn, 
                                 FetchParentIdTableName fetchParentTableNameHandler,
                                 string tableName4Data, DbAssignColumn dataTableFKColumn,
                                 DbAssignTreeView<T>.NodeNameFormat nodeNameDataFormatString, ProvidedParTemplate[] propagateData, int imageIndex)
            {
                FeedTheBeast(ref relationDictionary, type, tableName4Nodes, idColumn, parentIdColumn, null, null, fetchParentTableNameHandler,
                                tableName4Data, dataTableFKColumn, nodeNameDataFormatString, propagateData, imageIndex, null, null);
            }

            public string m_type;

            public string m_tableName4Nodes;
            public DbAssignColumn m_idColumn;
            public DbAssignColumn m_parentIdColumn;

            public NodeNameFormat m_nodeNameDataFormat;
            public ProvidedParTemplate[] m_propagateData;

            /// <summary>
            /// Half-open range of this relation's templates in the builder's shared list; both are
            /// -1 when it has none.
            /// </summary>
            internal int m_ppStart;
            internal int m_ppEnd;

            public string m_tableName4ParentNodes;
            public DbAssignColumn m_idColumnParentTable;
            public FetchParentIdTableName m_fetchParentTableNameHandler;

            public string m_tableName4Data;
            public DbAssignColumn m_dataTableFKColumn;

            public int m_imageIndex;

            internal string[] m_uniqueConstraint;

            public string m_parentNodeName4Unparented;

            internal TableForkType forkType;

            /// <summary>
            /// Shared body of the three constructors: it fills the fields, registers the node,
            /// parent and data table names in the dictionary, and derives forkType. Example: node
            /// table Device, parent table Site and data table DeviceInfo give ParentAndDataTable,
            /// while Device used for all three gives NodeTable.
            /// </summary>
            private void FeedTheBeast(ref Dictionary<string, TableDictionaryValue> tableDictionary, 
                                        string type, string tableName4Nodes,
                                       DbAssignColumn idColumn, DbAssignColumn parentIdColumn,
                                       string tableName4ParentNodes, DbAssignColumn idColumnParentTable, FetchParentIdTableName fetchParentTableNameHandler,
                                       string tableName4Data, DbAssignColumn dataTableFKColumn,
                                       DbAssignTreeView<T>.NodeNameFormat nodeNameDataFormatString, ProvidedParTemplate[] propagateData,
                                       int imageIndex, string uniqueConstraint, string unparentedNodesParentName)
            {
                m_ppStart = -1;
                m_ppEnd = -1;
                m_imageIndex = imageIndex;

                m_dGetIndex = null;

                m_type = type;
                m_tableName4Nodes = tableName4Nodes;
                m_parentNodeName4Unparented = unparentedNodesParentName;

                // "Code,SiteId" splits into two column names; spaces are kept, so names must be
                // listed without them.
                if (!String.IsNullOrEmpty(uniqueConstraint))
                {
                    m_uniqueConstraint = uniqueConstraint.Split(',');
                }
                else
                {
                    m_uniqueConstraint = null;
                }

                // Because the dictionary is passed by ref, the caller's variable receives the new
                // instance.
                if (tableDictionary == null)
                {
                    tableDictionary = new Dictionary<string, TableDictionaryValue>(6);
                }

                if (String.IsNullOrEmpty(tableName4Nodes))
                {
                    throw new Exception("parameter 'tableName4Nodes' is invalid (null or empty)");
                }

                m_idColumn = idColumn;

                m_parentIdColumn = parentIdColumn;

                m_idColumnParentTable = idColumnParentTable;

                // With neither a parent name nor a handler, the table references itself.
                if (String.IsNullOrEmpty(tableName4ParentNodes) && fetchParentTableNameHandler == null)
                {
                    m_tableName4ParentNodes = tableName4Nodes;
                }
                else
                {
                    m_tableName4ParentNodes = tableName4ParentNodes == null ? "" : tableName4ParentNodes;
                    m_fetchParentTableNameHandler = fetchParentTableNameHandler;
                }

                if (String.IsNullOrEmpty(tableName4Data))
                {
                    m_tableName4Data = tableName4Nodes;
                    m_dataTableFKColumn = null;
                }
                else
                {
                    m_tableName4Data = tableName4Data;
                    m_dataTableFKColumn = dataTableFKColumn;
                }

                m_nodeNameDataFormat = nodeNameDataFormatString;

                m_propagateData = propagateData;

                // Assigning by key replaces earlier entries of the same name and resets m_par to
                // -1; the tree view constructor assigns the handles afterwards, so all relations
                // must be added before it runs.
                tableDictionary[m_tableName4Nodes] = new TableDictionaryValue(-1, null, 0);
                tableDictionary[m_tableName4ParentNodes] = new TableDictionaryValue(-1, null, 0);
                tableDictionary[m_tableName4Data] = new TableDictionaryValue(-1, null, 0);

                forkType = TableForkType.NodeTable;

                if (m_tableName4Nodes != m_tableName4Data)
                {
                    forkType |= TableForkType.DataTable;
                }

                if (m_tableName4Nodes != m_tableName4ParentNodes)
                {
                    forkType |= TableForkType.ParentTable;
                }
            }
        }
        
        /// <summary>
        /// Tree node tied to a HelperDbNode; nodes from CreateDummyNode have none, so Rows returns
        /// null and NodeType returns "".
        /// </summary>
        public class DbAssignTreeNode : TreeNode
        {

            internal HelperDbNode m_associatedDataNode;
            /// <summary>
            /// Index with TableType: Node and Data hold rows, the Parent slot is null.
            /// </summary>
            public DataRow[] Rows
            {
                get
                {
                    if (m_associatedDataNode == null)
                    {
                        return null;
                    }
                    return m_associatedDataNode.m_rows;
                }
            }

            public string NodeType
            {
                get
                {
                    if (m_associatedDataNode == null)
                    {
                        return "";
                    }
                    return m_associatedDataNode.m_relatedRelation.m_type;
                }
            }
            internal DbAssignTreeNode(string text, int imageIndex, int selectedImageIndex, HelperDbNode associatedDataNode):base(text,imageIndex,selectedImageIndex)
            {
                m_associatedDataNode = associatedDataNode;
            }
            /// <summary>
            /// Hides TreeNode.Text instead of overriding it, so calls through a TreeNode reference
            /// bypass this setter. The value becomes argument {0} of the relation's format, so a
            /// format using {1} or higher throws FormatException. Nodes without a data node ignore
            /// the assignment.
            /// </summary>
            public string Text
            {
                get
                {
                    return base.Text;
                }
                set
                {
                    if (m_associatedDataNode != null)
                    {
                        base.Text = String.Format(m_associatedDataNode.m_relatedRelation.m_nodeNameDataFormat.m_format, value);
                    }
                }
            }
        }
        #endregion
        #endregion

        #region Active state of tree - automatic trigger control

        /// <summary>
        /// Slot numbers of HelperDbNode.m_rows and the table prefixes accepted by NodeNameFormat.
        /// </summary>
        public enum TableType
        {
            Node = 0,           // uses rows[0]
            Parent = 1,         // uses rows[1]
            Data = 2,          // uses rows[2]
            Count = 3,        // for boundary checking
        }

        #endregion

        #endregion

        /// <summary>
        /// Collects relations and provided-parameter templates before the tree view is constructed;
        /// the tree view takes over its dictionary, array and template list as references.
        /// </summary>
        public class RelationBuilder
        {

            internal Dictionary<string, TableDictionaryValue> m_tableDictionary;
            internal NodeDbRelation[] m_relations;
            internal LinkedList<ProvidedParTemplate> m_providedParsTemplates;
            /// <summary>
            /// Number of relations added; an AddRelation call beyond the capacity given to the
            /// constructor throws IndexOutOfRangeException.
            /// </summary>
            private Int32 counter;
            /// <summary>
            /// Running count of non-null templates across all relations; a relation's range starts
            /// at the value this has when its first template is added.
            /// </summary>
            private Int32 providedParsCounter;


            public RelationBuilder(Int32 capacity)
            {
                m_tableDictionary = new Dictionary<string, TableDictionaryValue>(capacity);
                m_relations = new NodeDbRelation[capacity];
                counter = 0;
                providedParsCounter = 0;
                m_providedParsTemplates = new LinkedList<ProvidedParTemplate>();
            }

            /// <summary>
            /// XOR of the hash codes of every relation's id column, parent id column, node table
            /// and parent table names, with empty slots skipped. It keys ms_collapsed, so setups
            /// that give equal hashes share expansion state; data tables and formats have no effect
            /// on it.
            /// </summary>
            public override int GetHashCode()
            {
                int hash = 0;
                foreach (var k in m_relations)
                {
                    if (k == null) continue;
                    hash ^= k.m_idColumn.m_Column.GetHashCode() ^
                            k.m_parentIdColumn.m_Column.GetHashCode() ^
                            k.m_tableName4Nodes.GetHashCode() ^
                            k.m_tableName4ParentNodes.GetHashCode();
                }
                return hash;
            }

            /// <summary>
            /// Stores a relation in the next slot and appends its non-null templates to the shared
            /// list, recording their positions. Example: a first relation with two templates gets
            /// [0,2) and a second with one gets [2,3); a relation that passes only nulls keeps -1
            /// and -1.
            /// </summary>
            public void AddRelation(string type, string tableName4Nodes, DbAssignColumn idColumn, DbAssignColumn parentIdColumn,
               string tableName4ParentNodes, DbAssignColumn idColumnParentTable,
               string tableName4Data, DbAssignColumn dataTableFKColumn,
               DbAssignTreeView<T>.NodeNameFormat nodeNameDataFormatString,
               string unparentedNodesParentName, int imageIndex, string uniqueConstraint, params ProvidedParTemplate[] propagateData)
            {
                m_relations[counter++] = new NodeDbRelation(ref m_tableDictionary, type, tableName4Nodes, idColumn, parentIdColumn, tableName4ParentNodes,
                    idColumnParentTable, tableName4Data, dataTableFKColumn, nodeNameDataFormatString, propagateData, imageIndex, uniqueConstraint, unparentedNodesParentName);

                if (propagateData != null)
                {
                    foreach (ProvidedParTemplate ppt in propagateData)
                    {
                        if (ppt != null)
                        {
                            // form-concatenator
                            if (m_relations[counter - 1].m_ppStart == -1)
                            {
                                m_relations[counter - 1].m_ppStart = providedParsCounter;
                            }
                            m_providedParsTemplates.AddLast(ppt);
                            providedParsCounter++;
                            m_relations[counter - 1].m_ppEnd = providedParsCounter;
                        }
                    }
                }
            }

            /// <summary>
            /// Same as the overload above, with no parent name for unparented nodes.
            /// </summary>
            public void AddRelation(string type, string tableName4Nodes, DbAssignColumn idColumn, DbAssignColumn parentIdColumn,
               string tableName4ParentNodes, DbAssignColumn idColumnParentTable,
               string tableName4Data, DbAssignColumn dataTableFKColumn,
               DbAssignTreeView<T>.NodeNameFormat nodeNameDataFormatString, int imageIndex, string uniqueConstraint, params ProvidedParTemplate[] propagateData)
            {
                AddRelation(type, tableName4Nodes, idColumn, parentIdColumn, tableName4ParentNodes, idColumnParentTable,
                    tableName4Data, dataTableFKColumn, nodeNameDataFormatString, null, imageIndex, uniqueConstraint, propagateData);
            }
        }
    }
}

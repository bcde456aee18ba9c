/*
 * Extends the WinForms TreeView with an optional multi-node selection, kept in m_SelectedNodes
 * next to the native single selection. With MultiSelect on, OnBeforeSelect and OnAfterSelect read
 * Ctrl and Shift to toggle a node, add a range from the anchor m_FirstNode, or replace the
 * selection. OnMouseUp handles Ctrl-click deselection of a selected node and collapses a
 * multi-selection on a plain click. Selected nodes are shown by recoloring each node, so most list
 * changes are bracketed by RemovePaintFromNodes before and PaintSelectedNodes after. The tree can
 * also be flattened into serializable ExpansionItem records.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace CommonUtils
{
	[DesignerCategory("Component")]
	[Designer("System.Windows.Forms.Design.DocumentDesigner, System.Windows.Forms.Design", typeof(System.Windows.Forms.TreeView))]
	public class MultiselectTreeView : System.Windows.Forms.TreeView
	{
		/// <summary>
		/// Anchor for Shift range selection. It is set on each non-Shift selection and moved to the
		/// clicked node after a Shift range.
		/// </summary>
		protected TreeNode m_FirstNode = null;

		/// <summary>
		/// Set by OnMouseUp on a Ctrl-click of a selected node, so the next OnBeforeSelect cancels
		/// that selection instead of processing it. OnBeforeSelect then resets it.
		/// </summary>
		protected bool m_ForceUnSelect = false;

		/// <summary>
		/// Nodes of the multi-selection in the order they were selected; index 0 is what
		/// SelectedNode returns in multi mode. The list is created in the constructor and may be
		/// replaced by the SelectedNodes setter.
		/// </summary>
		protected List<TreeNode> m_SelectedNodes;

		protected bool m_MultiSelect = false;

		private System.ComponentModel.IContainer components;

		private bool m_SelectOnRightClick = true;

		/// <summary>
		/// Hides the base property. In multi mode, reading returns the first list entry, and
		/// writing replaces the whole multi-selection with the one node (or with none on null) and
		/// syncs the native selection to it.
		/// </summary>
		public new TreeNode SelectedNode
		{
			get
			{
				if (m_MultiSelect)
				{
					return (m_SelectedNodes.Count > 0) ? m_SelectedNodes[0] : null;
				}
				else
				{
					return base.SelectedNode;
				}
			}
			set
			{
				if (m_MultiSelect)
				{
					RemovePaintFromNodes();
					m_SelectedNodes.Clear();
					if (value != null)
					{
						m_SelectedNodes.Add(value);
					}
					if (m_SelectedNodes.Count == 1)
					{
						base.SelectedNode = m_SelectedNodes[0];
					}
					else
					{
						base.SelectedNode = null;
					}

					PaintSelectedNodes();
					this.Refresh();
				}
				else
				{
					base.SelectedNode = value;
				}
			}
		}

		/// <summary>Gets or sets a value indicating whether right-clicking sets the selected node.</summary>
		[Browsable(true)]
		[DefaultValue(true)]
		[Description("Enables selection of node on right click")]
		public bool SelectOnRightClick
		{
			get{ return m_SelectOnRightClick; }
			set{ m_SelectOnRightClick = value; }
		}

		/// <summary>
		/// In multi mode the getter returns the live backing list, so a caller who edits it changes
		/// the selection without any repaint. Otherwise it builds a new list holding zero or one
		/// node.
		/// </summary>
		[Browsable(false)]
		public List<TreeNode> SelectedNodes
		{
			get
			{
				if (m_MultiSelect)
				{
					return m_SelectedNodes;
				}
				else
				{
					List<TreeNode> ret = new List<TreeNode>();
					if (this.SelectedNode != null) 
					{
						ret.Add(this.SelectedNode);
					}
					return ret;
				}
			}
			set
			{
				if (m_MultiSelect)
				{
					// Assigning the same list returns early, because the Clear below would
					// otherwise empty the incoming list too.
					if (value == m_SelectedNodes)
					{
						return;
					}
					// BeforeSelect and AfterSelect are raised through the base methods with a null
					// node, so handlers hear of the change without the override's key-driven logic
					// running.
					TreeViewCancelEventArgs e = new TreeViewCancelEventArgs(null, false, TreeViewAction.Unknown);
					base.OnBeforeSelect(e);
					RemovePaintFromNodes();
					m_SelectedNodes.Clear();
					if ((value != null) && (value.Count > 0))
					{
						base.SelectedNode = value[0];
					}

					// The passed list itself becomes the backing store. A null value leaves the
					// selection empty, and a non-empty list makes its first node the native
					// selection.
					if (value != null)
					{
						m_SelectedNodes = value;
					}
					PaintSelectedNodes();
					base.OnAfterSelect(new TreeViewEventArgs(null, TreeViewAction.Unknown));
				}
				else
				{
					// Single mode keeps only the first node of the list.
					base.SelectedNode = (value == null) || (value.Count == 0) ? null : value[0];
				}
			}
		}

		[Browsable(true)]
		[DefaultValue(false)]
		[Description(" ")]
		public bool MultiSelect
		{
			get{ return m_MultiSelect; }
			set
			{
				// Turning multi mode off drops the multi-selection and its highlight. Turning it
				// on starts from an empty list and does not import the native selection.
				m_MultiSelect = value;
				if (value == false)
				{
					RemovePaintFromNodes();
					m_SelectedNodes.Clear();
					PaintSelectedNodes();
				}
			}
		}

		public MultiselectTreeView()
			: base()
		{
			InitializeComponent();
			m_SelectedNodes = new List<TreeNode>();
		}

		/// <summary>
		/// Right-click selects the node under the pointer so that a context menu acts on it. Over
		/// empty space GetNodeAt returns null, and the selection is left as it is.
		/// </summary>
		private void MultiselectTreeView_MouseClick(object sender, MouseEventArgs e)
		{
			if (m_SelectOnRightClick && (e.Button == MouseButtons.Right))
			{
				TreeNode node = GetNodeAt(new Point(e.X, e.Y));
				if (m_MultiSelect && IsSelectedNode(node))
				{
					return;		// don't want context menu to cause selected nodes to become de-selected.
				}
				if ((node != null) && ((SelectedNode == null) || (node != SelectedNode)))
				{
					SelectedNode = node;
				}
			}
		}

		/// <summary>
		/// In multi mode, decides whether a pending selection goes ahead. Ctrl on an already
		/// selected node cancels it and removes the node from the set; a non-Shift selection
		/// records the anchor; a forced unselect cancels once, yet still raises both events.
		/// </summary>
		protected override void OnBeforeSelect(TreeViewCancelEventArgs e)
		{
			if (m_MultiSelect)
			{
				if (m_ForceUnSelect == false)
				{
					// These compare ModifierKeys for equality, so Ctrl and Shift held together
					// count as neither.
					bool ctrlDown = Control.ModifierKeys == Keys.Control;
					bool shiftDown = Control.ModifierKeys == Keys.Shift;

					if (ctrlDown && m_SelectedNodes.Contains(e.Node))
					{
						e.Cancel = true;
						RemovePaintFromNodes();
						m_SelectedNodes.Remove(e.Node);
						PaintSelectedNodes();
						return;
					}
					if (!shiftDown)
					{
						m_FirstNode = e.Node;
					}
				}
				else
				{
					m_ForceUnSelect = false;
					e.Cancel = true;
					// Raised through base, so subscribers are still told of the cancelled
					// selection, with TreeViewAction.Unknown.
					base.OnBeforeSelect(e);
					base.OnAfterSelect(new TreeViewEventArgs(e.Node, TreeViewAction.Unknown));
					return;
				}
			}
			base.OnBeforeSelect(e);
		}

		/// <summary>
		/// Updates the multi-selection after the native selection moves: Ctrl toggles the node,
		/// Shift adds a range from the anchor, and a plain selection replaces the list with the new
		/// node. The base event is raised afterwards in every case, even if the update throws.
		/// </summary>
		protected override void OnAfterSelect(TreeViewEventArgs e)
		{
			try
			{
				if ((m_MultiSelect) && (m_ForceUnSelect == false))
				{
					bool ctrlDown = Control.ModifierKeys == Keys.Control;
					bool shiftDown = Control.ModifierKeys == Keys.Shift;

					if (ctrlDown)
					{
						if (!m_SelectedNodes.Contains(e.Node))
						{
							m_SelectedNodes.Add(e.Node);
						}
						else
						{
							RemovePaintFromNodes();
							m_SelectedNodes.Remove(e.Node);
						}
						PaintSelectedNodes();
					}
					else if (shiftDown)
					{
						Queue<TreeNode> queue = new Queue<TreeNode>();
						TreeNode topNode = m_FirstNode;
						TreeNode bottomNode = e.Node;

						// IsParent counts a node as its own parent, so an anchor equal to the
						// clicked node takes the ancestor path and adds just that node.
						bool isIn = IsParent(m_FirstNode, e.Node);
						if (!isIn)
						{
							isIn = IsParent(bottomNode, topNode);
							if (isIn)
							{
								TreeNode tmp = topNode;
								topNode = bottomNode;
								bottomNode = tmp;
							}
						}

						if( isIn )
						{
							// Ancestor case: walks up from the lower node to the upper one,
							// inclusive. For example, anchor A and clicked grandchild C under B
							// adds C, B and A.
							for (TreeNode cur = bottomNode; cur != topNode.Parent; cur = cur.Parent)
							{
								if (!m_SelectedNodes.Contains(cur))
								{
									queue.Enqueue(cur);
								}
							}
						}
						else if( (( topNode.Parent == null ) && ( bottomNode.Parent == null )) ||
							(( topNode.Parent != null ) && ( topNode.Parent.Nodes.Contains( bottomNode ) ) ) )
						{
							// Sibling case (both are roots, or they share a parent). Indices are
							// ordered so the walk runs forward through NextNode; an anchor at
							// index 4 and a click at index 1 are swapped, and indices 1 through 4
							// are added.
							int topIndex = topNode.Index;
							int bottomIndex = bottomNode.Index;

							if( bottomIndex < topIndex )
							{
								TreeNode tmp = topNode;
								topNode = bottomNode;
								bottomNode = tmp;

								topIndex = topNode.Index;
								bottomIndex = bottomNode.Index;
							}

							TreeNode cur = topNode;

							for( int i = topIndex; i <= bottomIndex; i++ )
							{
								if (!m_SelectedNodes.Contains(cur))
								{
									queue.Enqueue(cur);
								}
								cur = cur.NextNode;
							}
						}
						else
						{
							// Nodes in unrelated branches: only the two endpoints are added, not
							// the nodes between them.
							if (!m_SelectedNodes.Contains(topNode))
							{
								queue.Enqueue(topNode);
							}
							if (!m_SelectedNodes.Contains(bottomNode))
							{
								queue.Enqueue(bottomNode);
							}
						}
						// Only nodes not already selected were queued, so AddRange keeps the list
						// free of duplicates.
						m_SelectedNodes.AddRange(queue);
						PaintSelectedNodes();

						// The next Shift range starts from the node just clicked.
						m_FirstNode = e.Node;
					}
					else
					{
						// The old highlight is removed before clearing, because
						// RemovePaintFromNodes only recolors nodes still in the list.
						if ((m_SelectedNodes != null) && (m_SelectedNodes.Count > 0))
						{
							RemovePaintFromNodes();
							m_SelectedNodes.Clear();
						}
						if (e.Node != null)
						{
							m_SelectedNodes.Add(e.Node);
						}
					}
				}
			}
			catch
			{
				// Warning: swallowed exception.
			}
			base.OnAfterSelect(e);
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			Point p = new Point(e.X, e.Y);
			TreeNode node = GetNodeAt(p);

			bool ctrlDown = Control.ModifierKeys == Keys.Control;

			if (ctrlDown && (e.Button == MouseButtons.Left))
			{
				// Ctrl-click on a selected node deselects it. The flag makes the next
				// OnBeforeSelect cancel, the native selection is cleared, and the node's own
				// colors are restored.
				if ((node != null) && IsSelectedNode(node))
				{
					m_ForceUnSelect = true;
					base.SelectedNode = null;
					m_SelectedNodes.Remove(node);
					RemovePaintFromNode(node);
					PaintSelectedNodes();
					this.Refresh();
				}
			}
			else if (m_MultiSelect && (Control.ModifierKeys != Keys.Shift) && (e.Button == MouseButtons.Left) && (m_SelectedNodes != null) && (m_SelectedNodes.Count > 1))
			{
				// A plain left release with several nodes selected collapses the selection to the
				// node under the pointer, through the SelectedNodes setter. Over empty space the
				// list holds a single null, which the paint helpers skip.
				TreeNode[] nodes = { node };
				this.SelectedNodes = new List<TreeNode>(nodes);
			}
			base.OnMouseUp(e);
		}

		/// <summary>
		/// Returns true if parentNode is childNode or one of its ancestors, found by walking up the
		/// Parent chain. A null parentNode matches once the walk steps past the root.
		/// </summary>
		protected bool IsParent(TreeNode parentNode, TreeNode childNode)
		{
			if (parentNode == childNode)
			{
				return true;
			}
			TreeNode tmp = childNode;
			bool isIn = false;
			while ((!isIn) && (tmp != null))
			{
				tmp = tmp.Parent;
				isIn = (tmp == parentNode);
			}
			return isIn;
		}

		/// <summary>
		/// Highlights the selection with the system highlight colors by setting each listed node's
		/// colors. Does nothing on an empty list.
		/// </summary>
		protected void PaintSelectedNodes()
		{
			if ((m_SelectedNodes != null) && (m_SelectedNodes.Count > 0))
			{
				SetColorToSelected(SystemColors.HighlightText, SystemColors.Highlight);
			}
		}

		/// <summary>
		/// Restores the control's colors on the listed nodes only, so it must run before nodes
		/// leave the list.
		/// </summary>
		protected void RemovePaintFromNodes()
		{
			if ((m_SelectedNodes != null) && (m_SelectedNodes.Count > 0))
			{
				SetColorToSelected(this.ForeColor, this.BackColor);
			}
		}

		private void SetColorToSelected(Color foreColor, Color backColor)
		{
			foreach (TreeNode node in m_SelectedNodes)
			{
				if (node != null)
				{
					node.BackColor = backColor;
					node.ForeColor = foreColor;
				}
			}
		}

		protected void RemovePaintFromNode(TreeNode node)
		{
			if (node == null)
			{
				return;
			}
			node.BackColor = this.BackColor;
			node.ForeColor = this.ForeColor;
		}

		/// <summary>
		/// Linear scan that compares references with ==.
		/// </summary>
		protected bool IsSelectedNode(TreeNode node)
		{
			foreach (TreeNode selNode in m_SelectedNodes)
			{
				if (selNode == node)
				{
					return true;
				}
			}
			return false;
		}

		public ExpansionItemCollection GetNodesExpansion()
		{
			return GetNodesExpansion(null);
		}

		/// <summary>
		/// Flattens the whole tree depth-first, each parent before its children, into one list.
		/// With no itemCreator, each node becomes an item holding its text, id -1, and its expanded
		/// and selected flags. A creator may return null to skip a node, whose children are still
		/// visited.
		/// </summary>
		public ExpansionItemCollection GetNodesExpansion(ExpansionItem.CreateItemDel itemCreator)
		{
			ExpansionItemCollection items = new ExpansionItemCollection();
			CreateExpansions(this.Nodes, items, itemCreator);
			return items;
		}

		private void CreateExpansions(TreeNodeCollection nodes, ExpansionItemCollection items, ExpansionItem.CreateItemDel itemCreator)
		{
			foreach (TreeNode node in nodes)
			{
				if (itemCreator == null)
				{
					items.m_Items.Add(CreateItem(node));
				}
				else
				{
					ExpansionItem item = itemCreator(node);
					if (item != null)
					{
						items.m_Items.Add(item);
					}
				}
				if ((node.Nodes != null) && (node.Nodes.Count > 0))
				{
					CreateExpansions(node.Nodes, items, itemCreator);
				}
			}
		}

		private ExpansionItem CreateItem(TreeNode node)
		{
			return new ExpansionItem(node.Text, decimal.MinusOne, node.IsExpanded, node.IsSelected);
		}

		/// <summary>
		/// Serializable record of one node's state. m_Id is -1 when no id is given.
		/// </summary>
		[Serializable]
		public class ExpansionItem
		{
			public string m_Text;
			public bool m_Expanded;
			public bool m_Selected;
			public decimal m_Id;
			/// <summary>
			/// Signature of a custom item builder passed to GetNodesExpansion; returning null
			/// leaves the node out.
			/// </summary>
			public delegate ExpansionItem CreateItemDel(TreeNode node);

			public ExpansionItem(string text, decimal id, bool expanded, bool selected)
			{
				m_Text = text;
				m_Expanded = expanded;
				m_Selected = selected;
				m_Id = id;
			}

			public ExpansionItem(string text)
				: this(text, decimal.MinusOne, false, false)
			{
			}

			public ExpansionItem()
				: this("", decimal.MinusOne, false, false)
			{
			}
		}

		/// <summary>
		/// Serializable wrapper that holds the flattened item list.
		/// </summary>
		[Serializable]
		public class ExpansionItemCollection
		{
			public List<ExpansionItem> m_Items;

			public ExpansionItemCollection()
			{
				m_Items = new List<ExpansionItem>();
			}
		}

		/// <summary>
		/// Disposes the designer container, then the base control.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}

			base.Dispose(disposing);
		}


		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			
			this.AllowDrop = true;
			this.Dock = System.Windows.Forms.DockStyle.Fill;
			this.HideSelection = false;
			this.LineColor = System.Drawing.Color.Black;
			this.MouseClick += new System.Windows.Forms.MouseEventHandler(this.MultiselectTreeView_MouseClick);
			this.ResumeLayout(false);
		}
		#endregion

	}
}

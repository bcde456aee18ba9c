/*
 * Composite WinForms control for choosing an OID. A TextBox sits on top, and an OidView tree below
 * it acts as a drop-down, shown by growing Height from the text-box height to that plus
 * DropDownHeight. Typed text is parsed into m_OidParse and, after an optional OidEditValidate
 * check, copied into m_Oid. Choosing a tree node with Enter or a double-click copies its MibObject
 * into m_Oid and rewrites the text. Both paths end in OidUpdate, which raises OidChanged.
 * MibServer must be set before the tree shows anything.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel.Design;

namespace CommonUtils
{
	[Designer(typeof(OidBoxDesigner))]
	public class OidBox : Control
	{
		public event EventHandler OidChanged;
		public delegate bool OidValidateHandler(OidBox control, Oid val);
		public event OidValidateHandler OidEditValidate;

		private OidView m_View;
		private TextBox m_TextBox;
		private Oid m_Oid;
		/// <summary>
		/// Scratch OID that receives every parse of the text box; it is copied into m_Oid only when
		/// the parse succeeds.
		/// </summary>
		private Oid m_OidParse;
		/// <summary>
		/// When null, the tree lists every MIB object; it is also handed to Parse, GetPath and
		/// SetNotMatch as the base for the text.
		/// </summary>
		private Oid m_OidSubtree;
		private Mib m_MibServer;

		private bool m_DropDown;
		/// <summary>
		/// Re-entrancy guard: writing m_TextBox.Text inside OidUpdate raises TextChanged, which
		/// would otherwise reach OidUpdate again.
		/// </summary>
		private bool m_OidUptading;
		/// <summary>
		/// Set by a key press without modifiers and consumed by the next TextChanged, so only typed
		/// edits, not text written by code, go through OidValidate. Shift-typed keys such as
		/// Shift+8 do not set it.
		/// </summary>
		private bool m_OidEditing;
		/// <summary>
		/// Remembers that OidEditValidate approved an edit. It is reset each time the text box
		/// gains focus, so the handler is asked again only after a refusal or a new focus.
		/// </summary>
		private bool m_OidEditEnabled;
		private int m_DrowDownHeight;

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ImageList imageList1;


		/// <summary>
		/// The form's own KeyDown is routed to the same handler as the text box's. Height starts at
		/// the text-box height, so the hidden tree takes no room.
		/// </summary>
		public OidBox()
		{
			InitializeComponent();

			m_Oid = new Oid(); ;
			m_OidParse = new Oid();

			m_View = new OidView();
			m_TextBox = new TextBox();
			SuspendLayout();
			m_TextBox.SuspendLayout();
			m_View.SuspendLayout();

			m_View.ImageList = this.imageList1;
			m_View.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(OnViewMouseDoubleClick);
			m_View.KeyDown += new System.Windows.Forms.KeyEventHandler(OnViewKeyDown);

			m_TextBox.KeyDown += new KeyEventHandler(OnTextBoxKeyDown);
			m_TextBox.TextChanged += new EventHandler(OnTextBoxTextChanged);
			m_TextBox.Enter += new EventHandler(OnTextBoxTextEnter);

			Leave += new EventHandler(OidBox_Leave);
			KeyDown += new KeyEventHandler(OnTextBoxKeyDown);

			Controls.Add(m_TextBox);
			Controls.Add(m_View);

			m_View.ResumeLayout(false);
			m_TextBox.ResumeLayout(false);
		    ResumeLayout(false);
			PerformLayout();

			m_DrowDownHeight = 200;
			this.Height = m_TextBox.Height;
		}

		[Browsable(true)]
		[Description("Enable wildcard (*) in textbox as OID node any")]
		[DefaultValue(false)]
		public bool WildCardEnabled
		{
			get { return m_Oid.WildCardEnabled; }
			set 
			{ 
				m_Oid.WildCardEnabled = value; 
			}
		}

		[Browsable(true)]
		[Description("The height, in pixels, of the drop-down tree view")]
		[DefaultValue(200)]
		public int DropDownHeight
		{
			get { return m_DrowDownHeight; }
			set 
			{ 
				m_DrowDownHeight = value; 
			}
		}

		[Browsable(false)]
		public Mib MibServer
		{
			get { return m_MibServer; }
			set 
			{
				// The same Mib is pushed into both OIDs and the view, so parsing, formatting and
				// the tree all resolve names against it.
				m_Oid.MibServer = value;
				m_OidParse.MibServer = value;
				m_MibServer = value;
				m_View.m_MibServer = value;

				DropDownUpdate();
			}
		}

		[Browsable(true)]
		[Description("Selected OID")]
		public Oid Oid
		{
			get { return m_Oid; }
			set
			{
				// Copies into the existing m_Oid instance instead of keeping the caller's object.
				m_Oid.Set(value);
				OidUpdate(true);
				DropDownUpdate();
			}
		}

		[Browsable(true)]
		[Description("Tree tree node from which all OID are shown in drop-down tree view")]
		public Oid OidSubtree
		{
			get { return m_OidSubtree; }
			set
			{
				m_OidSubtree = value;
				DropDownUpdate();
			}
		}

		[Browsable(false)]
		public byte[] OidImage
		{
			get
			{
				return (byte[])m_Oid.ToArray(typeof(byte));				
			}
			set
			{
				// A null array is ignored and leaves the current OID untouched.
				if (value == null)
				{
					return;
				}
				m_Oid.Clear();
				if (value != null)
				{
					m_Oid.Set(value);
				}
				OidUpdate(true);
			}
		}

		[Browsable(false)]
		public int Baseline
		{
			get
			{
				// Measured on the text box alone, so it does not move when the drop-down opens.
				return m_TextBox.ClientRectangle.Bottom;
			}
		}

		[Browsable(false)]
		public string GetPath(byte[] value, bool wildcard)
		{
			// Works on a temporary Oid and leaves m_Oid untouched; the result is formatted against
			// the current OidSubtree.
			Oid oid = new Oid(value, m_MibServer, wildcard);
			return oid.GetPath(m_OidSubtree);
		}

		protected override void InitLayout()
		{
			// Places the tree directly under the text box; its height is set in OnResize.
			m_View.Location = new Point(0, m_TextBox.Height);
		}

		protected override void OnResize(EventArgs e)
		{
			SuspendLayout();
			m_TextBox.Width = Width;
			m_View.Width = Width;
			m_TextBox.Width = Width; //for WinXP Themes
			// Gives the tree whatever height is left. While the drop-down is closed, Height equals
			// the text-box height, so this comes to 0.
			m_View.Height = Height - m_TextBox.Height;
			ResumeLayout();

			base.OnResize(e);
		}

		//
		// Events handlers
		//
		private void OidBox_Leave(object sender, EventArgs e)
		{
			// Focus leaving the box collapses the drop-down.
			DropDownClose();
		}

		//
		// OIDs list drawer
		//
		private void DropDownOpen()
		{
			// A second call while open does nothing. Otherwise the tree is rebuilt, the control
			// grows by DropDownHeight and comes to the front so the tree draws over sibling
			// controls, and focus returns to the text box so typing continues there.
			if (m_DropDown)
				return;

			SuspendLayout();
			m_DropDown = true;

			m_View.Visible = true;
			m_View.UpdateNodes(m_OidSubtree, m_Oid);
			Height = m_TextBox.Height + m_DrowDownHeight;

			BringToFront();
			ResumeLayout();

			m_TextBox.Focus();
		}

		private void DropDownClose()
		{
			if (!m_DropDown)
				return;

			SuspendLayout();
			m_DropDown = false;

			m_View.Visible = false;			
			Height            = m_TextBox.Height;

			// Undoes the BringToFront in DropDownOpen once the control is collapsed.
			SendToBack();
			ResumeLayout();
		}

		private void DropDownUpdate()
		{
			// The tree is only rebuilt while it is open. A closed drop-down is rebuilt by
			// DropDownOpen when next shown, so the property setters stay cheap.
			if (!m_DropDown)
				return;

			m_View.UpdateNodes(m_OidSubtree, m_Oid);
		}

		private void OidUpdate(bool changeText)
		{
			// OidChanged is raised before the text is rewritten. Writing the formatted path raises
			// TextChanged; the nested handler parses it, calls OidEdit, and is stopped here by the
			// guard.
			if (m_OidUptading)
				return;
			m_OidUptading = true;

			if (OidChanged != null)
			    OidChanged(this, EventArgs.Empty);

			if (changeText)
			{
				m_TextBox.Text = m_Oid.GetPath(m_OidSubtree);
				if (OidChanged == null)
	    			m_TextBox.Focus();
			}

			m_OidUptading = false;
		}

		private bool OidValidate(Oid oid)
		{
			//
			// User already allowed editing, no need to ask again
			//
			if (m_OidEditEnabled)
				return true;

			//
			// User edit event does not exists, validate automatic
			//
			if (OidEditValidate == null)
				return true;

			//
			// Call OIDS editing user event
			//
			if (!OidEditValidate(this, oid))
				return false;

			//
			// User chois to edit no more askin
			//
			m_OidEditEnabled = true;

			return true;
		}

		private void OidEdit(Oid oid, bool updateText)
		{
			// Tree selections (updateText true) made under a subtree go through SetNotMatch with
			// that subtree. Typed text, and any selection made without a subtree, is copied with a
			// plain Set.
			if (m_OidSubtree != null && updateText)
				m_Oid.SetNotMatch(m_OidSubtree, oid);
			else
			    m_Oid.Set(oid);

			OidUpdate(updateText);
		}

		private static bool IsNodeDigit(KeyEventArgs e)
		{
			return (e.Modifiers == Keys.None) && ((e.KeyCode >= Keys.NumPad0 && e.KeyCode <= Keys.NumPad9) || (e.KeyCode >= Keys.D0 && e.KeyCode <= Keys.D9));
		}

		private static bool IsNodeWildCard(KeyEventArgs e)
		{
			return(e.KeyCode == Keys.Multiply || (e.KeyCode == Keys.D8 && e.Modifiers == Keys.Shift));
		}

		private static bool IsNodeSeparator(KeyEventArgs e)
		{
			return (e.Modifiers == Keys.None && e.KeyCode == Keys.OemPeriod)
			       || e.KeyCode == Keys.Decimal;
		}


		//
		// TextBox control event handlers
		//
		private void OnTextBoxTextChanged(object sender, EventArgs e)
		{
			//
			// Parse OID in editbox and if not parse end validate alert user
			// if user cancel editing restore undo buffer
			//
			bool ret = m_OidParse.Parse(m_OidSubtree, m_TextBox.Text);

			// Only the first TextChanged after a typed key is validated. A refusal undoes the
			// keystroke and clears the undo buffer, so a later Undo cannot bring the refused text
			// back. The TextChanged raised by Undo finds m_OidEditing already false and does not
			// prompt again.
			if (m_OidEditing)
			{
				m_OidEditing = false;
				if (!OidValidate(m_OidParse))
				{
					m_TextBox.Undo();
					m_TextBox.ClearUndo();
				}
			}

			// Text that does not parse leaves m_Oid as it was and raises nothing.
			if (!ret)
			    return;

			OidEdit(m_OidParse, false);
		}

		private void OnTextBoxKeyDown(object sender, KeyEventArgs e)
		{
			switch (e.KeyCode)
			{
			case Keys.Enter:
			case Keys.Escape:
				DropDownClose();
				e.Handled = true;
				break;

			case Keys.Up:
			case Keys.Down:
				{
					// Arrow keys open the list and hand it the focus, so further arrows move
					// through the tree nodes.
					DropDownOpen();
					m_View.Focus();
					e.Handled = true;
				}
				break;

			default:
				// Any other key without modifiers marks the next text change as a user edit for
				// OidValidate.
				if (e.Modifiers == Keys.None)
					m_OidEditing = true;
				break;
			}
		}

		private void OnTextBoxTextEnter(object sender, EventArgs e)
		{
			// Each new focus clears an earlier approval and opens the drop-down automatically.
			m_OidEditEnabled = false;
			DropDownOpen();
		}

		//
		// OIDs list view control handlers
		//
		private void OnViewKeyDown(object sender, KeyEventArgs e)
		{
			switch (e.KeyCode)
			{
			case Keys.Enter:
				{
					// Enter applies the selected node. The two top-level group nodes carry no
					// MibObject and are ignored, as is a refusal from OidValidate.
					OidBoxViewItem node = (OidBoxViewItem)m_View.SelectedNode;
					if (node == null)
						break;

					if (node.MibObject == null)
						break;

					if (!OidValidate(node.MibObject))
						break;

					OidEdit(node.MibObject, true);
				}
				break;

			case Keys.Escape:
				{
					m_TextBox.Focus();
					DropDownClose();
					e.Handled = true;
				}
				break;
			}
		}

		private void OidBox_KeyDown(object sender, KeyEventArgs e)
		{
			switch (e.KeyCode)
			{
			case Keys.Escape:
				{
					m_TextBox.Focus();
					DropDownClose();
					e.Handled = true;
				}
				break;
			}
		}

		/// <summary>
		/// Follows the same path as Enter in OnViewKeyDown.
		/// </summary>
		private void OnViewMouseDoubleClick(object sender, MouseEventArgs e)
		{
			OidBoxViewItem node = (OidBoxViewItem)m_View.SelectedNode;
			if (node == null)
				return;

			if (node.MibObject == null)
				return;

			if (!OidValidate(node.MibObject))
				return;

			OidEdit(node.MibObject, true);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OidBox));
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.SuspendLayout();
			// 
			// imageList1
			// 
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList1.Images.SetKeyName(0, "OidList.ico");
			this.imageList1.Images.SetKeyName(1, "OidTree.ico");
			this.imageList1.Images.SetKeyName(2, "OidNode.ico");
			this.ResumeLayout(false);

		}
	}

	//
	// Extension for TreeView control to show OID
	//
	class OidView : TreeView
	{
		/// <summary>
		/// Assigned by OidBox.MibServer; UpdateNodes does nothing while it is null.
		/// </summary>
		public Mib        m_MibServer;
		/// <summary>
		/// Reused OID that holds the value to select; each UpdateNodes computes it afresh.
		/// </summary>
		private Oid       m_OidSelected;

		public OidView()
		{
			m_OidSelected = new Oid();

			// In the image list OidBox assigns, 0 is OidList, 1 is OidTree and 2 is OidNode. Every
			// MIB node uses 2, and the two group nodes override it.
			ImageIndex         = 2;
			SelectedImageIndex = 2;
			LineColor          = Color.Empty;
			TabIndex           = 0;
			TabStop            = false;
			BorderStyle        = BorderStyle.FixedSingle;
			HideSelection      = false;
			Visible            = false;
			ShowPlusMinus      = true;
			ShowLines          = true;
			ShowRootLines      = true;

			SetStyle(ControlStyles.UserMouse, true);
		}

		/// <summary>
		/// Flat listing: adds each MIB object whose key's SubtreeMatch against root returns 0, or
		/// every object when root is null.
		/// </summary>
		public void UpdateOidList(TreeNodeCollection nodes, Oid root)
		{
			foreach (KeyValuePair<Oid, MibObject> entry in m_MibServer.Objects)
	            if (root == null || entry.Key.SubtreeMatch(root) == 0)
					nodes.Add(new OidBoxViewItem(entry.Value));
		}

		public void UpdateOidTree(TreeNodeCollection rootNodes, Oid root)
		{
			foreach (KeyValuePair<Oid, MibObject> entry in m_MibServer.Objects)
			{
				TreeNodeCollection nodes = rootNodes;
				int nodeIndex = 0;
				if (root != null) 
				{
					if (root.Count > 0)
					{ 
						nodeIndex = root.Count - 1;
						// Objects outside root's branch are skipped, as are objects shorter than
						// root.
						if (entry.Key.SubtreeMatch(root) != 0)
							continue;
					}
					if (entry.Key.Count < root.Count)
						continue;
				}
				OidBoxViewItem newNode = new OidBoxViewItem(entry.Value);
				for( ; nodeIndex < newNode.MibObject.Count; nodeIndex++)
				{
					// An empty level takes the new node directly.
					if (nodes.Count == 0)
					{
						nodes.Add(newNode);
						break;
					}
					OidBoxViewItem node = (OidBoxViewItem)nodes[0];
					OidBoxViewItem next;
					for(; node != null; node = next)
					{
						next = (OidBoxViewItem)node.NextNode;
						if (node.MibObject.Count <= nodeIndex || node.MibObject[nodeIndex] != newNode.MibObject[nodeIndex])
							continue;

						if (newNode.MibObject.Count > node.MibObject.Count)
						{
							// Sharing a component before the sibling's last one is not enough to
							// descend. The break keeps the same sibling list, and the outer loop
							// moves on to the next component.
							if (nodeIndex != node.MibObject.Count - 1)
								break;
							//
							// Need descend into deep
							//
							nodes = node.Nodes; // parent list
							break;                
						}
						if (newNode.MibObject.Count < node.MibObject.Count)
						{
							//
							// found upper level
							//
							node.Remove();
							newNode.Nodes.Add(node);
						}
					}
					if (node == null)
					{
						nodes.Add(newNode);
						break;
					}
				}
			}
		}

		/// <summary>
		/// Searches the siblings depth first for nodes whose MibObject gives 0 from
		/// oid.SubtreeMatch. Such a node is selected when the lengths agree; otherwise its children
		/// are searched for a longer match.
		/// </summary>
		public void SelectNode(OidBoxViewItem root, Oid oid)
		{
			for (OidBoxViewItem node = root; node != null; node = (OidBoxViewItem)node.NextNode)
				if (oid.SubtreeMatch(node.MibObject) == 0)
				{
					if (node.MibObject.Count == oid.Count)
					{
						SelectedNode = node;
						return;
					}
					if (node.MibObject.Count < oid.Count)
						SelectNode((OidBoxViewItem)node.FirstNode, oid);
				}
		}

		/// <summary>
		/// Rebuilds the whole tree with redraw suspended. The group node with image 1 holds the
		/// hierarchy and the one with image 0 holds the flat list, both limited to root. After
		/// Sort, the current OID is looked for only in the hierarchy, and only if that has nodes.
		/// With a root, the two-argument Set builds the target from root and oid.
		/// </summary>
		public void UpdateNodes(Oid root, Oid oid)
		{
			if (m_MibServer == null)
				return;

			//
			// Create list
			//
			BeginUpdate();
			Nodes.Clear();
			m_OidSelected.Clear();
			m_OidSelected.MibServer = m_MibServer;

			OidBoxViewItem nodeTree = new OidBoxViewItem(1);
			Nodes.Add(nodeTree);
			UpdateOidTree(nodeTree.Nodes, root);

			OidBoxViewItem nodeList = new OidBoxViewItem(0);
			Nodes.Add(nodeList);
			UpdateOidList(nodeList.Nodes, root);

			Sort();

			//
			// Select current node
			//
			if (nodeTree.Nodes.Count != 0)
			{
				if (root != null)
					m_OidSelected.Set(root, oid);
				else
				    m_OidSelected.Set(oid);

				SelectNode((OidBoxViewItem)nodeTree.FirstNode, m_OidSelected);
			}

			EndUpdate();
		}
	}

	/// <summary>
	/// Tree node tied to one MibObject and labelled with its Name. Nodes built from text or an
	/// image index have a null MibObject, which the selection handlers use to ignore them.
	/// </summary>
	class OidBoxViewItem : TreeNode
	{
		public MibObject MibObject;

		public OidBoxViewItem(MibObject mibObject)
			: base(mibObject.Name)
		{
			this.MibObject = mibObject;
		}

		public OidBoxViewItem(String text)
			: base(text)
		{
		}

		public OidBoxViewItem(int image)
			: base(String.Empty, image, image)
		{
		}
	}
}

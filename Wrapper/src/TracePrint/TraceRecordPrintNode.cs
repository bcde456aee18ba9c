/*
 * Builds a tree of printable lines for a trace record and flattens it into indented strings. Each
 * node holds a head, a comma-separated attribute list and free contents, each created on first
 * use, plus children that are also created on demand. Members and array indexes are written
 * through a stack of member objects kept in CurrentMember. A member is opened before its value is
 * appended to Contents and closed afterwards, when its name label is inserted in front of that
 * value. Array elements that need their own line get nodes from AddIndexNode, placed after the
 * lines of earlier elements, so they print in order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Wrapper.TracePrint
{
    public class TraceRecordPrintNode
    {
        /// <summary>
        /// Null for the root. AddIndexNode uses it to decide whether element lines become siblings
        /// or children.
        /// </summary>
        public TraceRecordPrintNode Parent;
        List<TraceRecordPrintNode> m_Nodes;
        StringBuilder m_Head;
        StringBuilder m_Attributes;
        StringBuilder m_Contents;
        /// <summary>
        /// Set once the first item has been written, so later attributes or contents items get a
        /// separator.
        /// </summary>
        bool AttributeComma;
        bool ContentsComma;
        /// <summary>
        /// Top of this node's open-member stack. Each member saves the previous value when opened
        /// and restores it when closed.
        /// </summary>
        public TraceRecordPrintNodeMemberBase CurrentMember;

        List<TraceRecordPrintNode> MyNodes
        {
            get
            {
                if (m_Nodes == null)
                {
                    m_Nodes = new List<TraceRecordPrintNode>();
                }
                return m_Nodes;
            }
        }
        /// <summary>
        /// Follows the last child down repeatedly, so it returns the node printed last among this
        /// node and its descendants.
        /// </summary>
        public TraceRecordPrintNode LastNode
        {
            get
            {
                if (m_Nodes == null)
                {
                    return this;
                }
                if (m_Nodes.Count > 0)
                {
                    return m_Nodes[m_Nodes.Count - 1].LastNode;
                }
                return this;
            }
        }
        public bool HasChildNodes
        {
            get
            {
                if (m_Nodes == null)
                {
                    return false;
                }
                return !(m_Nodes.Count == 0);
            }
        }
        public StringBuilder Head
        {
            get
            {
                if (m_Head == null)
                {
                    m_Head = new StringBuilder(64);
                }
                return m_Head;
            }
        }
        public StringBuilder Attributes
        {
            get
            {
                if (m_Attributes == null)
                {
                    m_Attributes = new StringBuilder(64);
                }
                return m_Attributes;
            }
        }
        public StringBuilder Contents
        {
            get
            {
                if (m_Contents == null)
                {
                    m_Contents = new StringBuilder(64);
                }
                return m_Contents;
            }
        }

        public TraceRecordPrintNode(TraceRecordPrintNode a_Parent)
        {
            Parent = a_Parent;
        }

        /// <summary>
        /// Pre-order walk: a node's line is added before its children's lines, indented four spaces
        /// per level. For a depth 1 node with head "Foo", attributes "a, b" and contents "x: 1" the
        /// line is "    Foo [a, b] x: 1". The brackets appear only if the Attributes builder was
        /// ever created, and the space after the head is always written.
        /// </summary>
        void ToArray(int Depth, ref List<StringBuilder> A)
        {
            StringBuilder result = new StringBuilder(128);
            result.Append(' ', Depth * 4);
            result.Append(m_Head);
            result.Append(' ');
            if (m_Attributes != null)
            {
                result.Append('[');
                result.Append(m_Attributes);
                result.Append("] ");
            }
            if (m_Contents != null)
            {
                result.Append(m_Contents);
            }
            A.Add(result);
            if (m_Nodes != null)
            {
                foreach (TraceRecordPrintNode Node in m_Nodes)
                {
                    Node.ToArray(Depth + 1, ref A);
                }
            }
        }
        /// <summary>
        /// Renders the subtree rooted here as one string per node, in print order.
        /// </summary>
        internal string[] ToArray()
        {
            List<StringBuilder> List = new List<StringBuilder>(20);
            ToArray(0, ref List);
            string[] A = new string[List.Count];
            for (int i = 0; i < List.Count; i++)
            {
                A[i] = List[i].ToString();
            }
            return A;
        }
        /// <summary>
        /// 0 returns this node and -1 appends and returns a new child. Any other i returns child
        /// i-1, creating children until it exists; e.g. this[3] on a node with one child adds two
        /// children and returns the third.
        /// </summary>
        public TraceRecordPrintNode this[int i]
        {
            get
            {
                TraceRecordPrintNode result = this;
                if (i != 0)
                {
                    if (i == -1)
                    {
                        result = new TraceRecordPrintNode(this);
                        MyNodes.Add(result);
                    }
                    else
                    {
                        i--;
                        while (MyNodes.Count <= i)
                        {
                            result = new TraceRecordPrintNode(this);
                            MyNodes.Add(result);
                        }
                        result = MyNodes[i];
                    }
                }
                return result;
            }
        }
        internal TraceRecordPrintNode AddNode()
        {
            TraceRecordPrintNode result = new TraceRecordPrintNode(this);
            MyNodes.Add(result);
            return result;
        }
        internal TraceRecordPrintNode AddNode(string Line)
        {
            TraceRecordPrintNode result = AddNode(); result.Head.Append(Line);
            return result;
        }
        internal TraceRecordPrintNode InsertNode(int Index)
        {
            TraceRecordPrintNode result = new TraceRecordPrintNode(this);
            MyNodes.Insert(Index, result);
            return result;
        }
        /// <summary>
        /// Places the new node right after After among the children. If After is not a child of
        /// this node, the new node is appended at the end instead.
        /// </summary>
        internal TraceRecordPrintNode InsertAfter(TraceRecordPrintNode After)
        {
            TraceRecordPrintNode result = new TraceRecordPrintNode(this);
            int Index = MyNodes.IndexOf(After);
            if (Index == -1 || Index >= MyNodes.Count)
            {
                MyNodes.Add(result);
            }
            else
            {
                MyNodes.Insert(Index + 1, result);
            }
            return result;
        }
        internal TraceRecordPrintNode InsertNode(int Index, string Line)
        {
            TraceRecordPrintNode result = InsertNode(Index); result.Head.Append(Line);
            return result;
        }
        internal void AddNodeRange(List<string> Lines)
        {
            foreach (string Line in Lines)
            {
                AddNode(Line);
            }
        }
        internal void AddNodeRange(string[] Lines)
        {
            foreach (string Line in Lines)
            {
                AddNode(Line);
            }
        }

        /// <summary>
        /// Joins attributes with ", ", so "a" then "b" gives "a, b".
        /// </summary>
        internal void AddAtribute(string A)
        {
            if (AttributeComma)
            {
                Attributes.Append(", ");
            }
            AttributeComma = true;
            Attributes.Append(A);
        }
        /// <summary>
        /// The first call after creation or after an opening bracket only sets the flag, so a list
        /// starts without a leading comma and each later item is preceded by ','.
        /// </summary>
        internal void AppendContentsComma()
        {
            if (ContentsComma)
            {
                Contents.Append(',');
            }
            else
            {
                ContentsComma = true;
            }
        }
        /// <summary>
        /// Resets the comma flag so the first item inside the parentheses gets no comma.
        /// </summary>
        internal void AppendContentsOpenBracket()
        {
            Contents.Append('(');
            ContentsComma = false;
        }
        /// <summary>
        /// Appends to LastNode rather than to this node, because the bracketed value may have
        /// spread into child lines and the ')' must end the final one.
        /// </summary>
        internal void AppendContentsCloseBracket()
        {
            LastNode.Contents.Append(')');
        }

        string CurrentMemberName
        {
            get
            {
                if (CurrentMember == null)
                {
                    return "NONAME";
                }
                else
                {
                    if (CurrentMember.Member == null)
                    {
                        return "NONAME";
                    }
                    return CurrentMember.Member.Name;
                }
            }
        }
        /// <summary>
        /// Pushes a head member onto CurrentMember, which remembers where its value starts in
        /// Contents. CloseMember must be called later to insert the name label and pop it.
        /// </summary>
        public void OpenMember(TraceRecordPrinter Printer, TraceRecordElementBaseType M)
        {
            TraceRecordPrintNodeMemberHead n = new TraceRecordPrintNodeMemberHead(this, Printer, M);
            n.Open();
        }
        public void CloseMember()
        {
            CurrentMember.Head.Close();
        }
        /// <summary>
        /// Without an open member, an unnamed one is opened and flagged so that leaving the
        /// outermost index closes it again. Each OpenIndex must be paired with a CloseIndex.
        /// </summary>
        internal void OpenIndex(TraceRecordPrinter Printer)
        {
            bool CloseMemberOnCloseIndex = false;
            if (CurrentMember == null)
            {
                OpenMember(Printer, null);
                CloseMemberOnCloseIndex = true;
            }
            CurrentMember.Head.OpenIndex(CloseMemberOnCloseIndex);
        }
        internal void CloseIndex()
        {
            if (CurrentMember.Head.CloseIndex())
            {
                CloseMember();
            }
        }

        /// <summary>
        /// Returns this node while SetCurrentIndex says the element stays on the current line:
        /// element 0 before any index range is fixed, or a level other than the innermost.
        /// Otherwise a new node is made for the element. Below a non-root node it becomes a sibling
        /// placed after the last line used by the same member, and at the root it becomes a child.
        /// An index member is then opened on the new node, which is returned for writing the
        /// element value.
        /// </summary>
        public TraceRecordPrintNode AddIndexNode(int i)
        {
            if (!CurrentMember.Head.SetCurrentIndex(i))
            {
                return this;
            }
            TraceRecordPrintNode N;
            if (Parent != null)
            {
                TraceRecordPrintNode A = CurrentMember.Head.LastNode;
                N = Parent.InsertAfter(A);
            }
            else
            {
                N = AddNode();
            }
            TraceRecordPrintNodeMemberIndex I = new TraceRecordPrintNodeMemberIndex(N, CurrentMember.Head);
            I.Open();
            return N;
        }
    }
}

#region Using directives

using System;
using System.Collections.Generic;

using TracePrintGenerated;

#endregion

namespace Wrapper.TracePrint
{
  /// <summary>
  /// This is base class for all parsed elements of trace record file.
  /// It holds link to parser and implements functionality Parse() that
  /// is invoked and returns effective length of data.
  /// </summary>
  public abstract class TraceRecordElementBase : ITraceRecordElementOwner
  {

    /// <summary>
    /// Every element has an owner; Parser and OwnedList are both reached through it.
    /// </summary>
    ITraceRecordElementOwner m_Owner;

    /// <summary>
    /// Index of this element in list of owned elements.
    /// Used when stepping dynamicly through list of related elements.
    /// Ex: In arrays.
    /// </summary>
    public int OwnerIndex;

    bool m_ParseException;
    public bool ParseException { get { return m_ParseException; } }
    
    List<TraceRecordElementBase> m_Elements;
    bool m_ContainsUnion;
    bool m_IsOffsetPointer;
    /// <summary>   
    /// Contains offset pointer.
    /// </summary>
    protected bool m_ContainsOffsetPointer;
    public TraceRecordParser Parser { get { return m_Owner.Parser; } }

    public TraceRecordElementBase ElementParent { get { return m_Owner as TraceRecordElementBase; } }

    public TraceRecordElementBaseType ElementTypeParent { get { return m_Owner as TraceRecordElementBaseType; } }

    public List<TraceRecordElementBase> OwnedList { get { return m_Owner.Elements; } }

    /// <summary>
    /// Next element in Owner's collection.
    /// </summary>
    public TraceRecordElementBase NextInOwner
    {
      // Returns null for the last element in the owner's list.
      get
      {
        if (OwnedList.Count > OwnerIndex + 1)
        {
          return OwnedList[OwnerIndex + 1];
        }
        else
        {
          return null;
        }
      }
    }

    /// <summary>
    /// Gets elements only after parsing process was invoked!!
    /// Parsing process calls Elements and thanks to this creates list.
    /// </summary>
    public List<TraceRecordElementBase> Elements
    {
      // Created on first access. ParseUnions and ParseOffsetPointers test the field directly, so
      // they do not allocate a list for leaves.
      get
      {
        if (m_Elements == null)
        {
          m_Elements = new List<TraceRecordElementBase>(16);
        }
        return m_Elements;
      }
    }
    /// <summary>
    /// Contains construct not parsable by one-time pass.
    /// For example unparsed union members.
    /// </summary>


    public bool ContainsUnion
    {
      get { return m_ContainsUnion; }
      // The setter only ever sets the flag. Setting it also sets it on the owner, so the whole
      // chain of ancestors is marked. It is cleared only inside ParseUnions.
      set
      {
        if (value)
        {
          m_ContainsUnion = true;
          m_Owner.ContainsUnion = true;
        }
      }
    }

    public virtual bool ContainsOffsetPointer
    {
      get { return m_ContainsOffsetPointer; }
      set
      {
        if (value)
        {
          m_ContainsOffsetPointer = true;
          m_Owner.ContainsOffsetPointer = true;
        }
      }
    }

    public bool IsOffsetPointer
    {
      get { return m_IsOffsetPointer; }
      // Marks this element and sets ContainsOffsetPointer on the owner, so the owner's
      // ParseOffsetPointers will find it.
      set
      {
        if (value)
        {
          m_IsOffsetPointer = true;
          m_Owner.ContainsOffsetPointer = true;
        }
      }
    }


    /// <summary>
    /// Constructing an element is enough to attach it. OwnerIndex is its position in the owner's
    /// list at that moment.
    /// </summary>
    public TraceRecordElementBase(ITraceRecordElementOwner Owner)
    {
      m_Owner = Owner;

      // Construct is added to list of owned element when created.
      OwnedList.Add(this);
      // And index assigned
      OwnerIndex = OwnedList.Count - 1;

    }

    /// <summary>
    /// Trace addresses are parsed straight away only when no union is pending. Otherwise
    /// ParseUnions parses them once the unions are resolved.
    /// </summary>
    public void Parse()
    {
      try
      {
        ParseContents();
        if (!ContainsUnion)
        {
          ParseTraceAddresses();
        }
      }
      catch (Exception Excp)
      {
        // A failed element is flagged, taken out of its owner's list and reported to the parser
        // before the exception is rethrown.
        m_ParseException = true;
        OwnedList.Remove(this);            // Prevent further enumeration throuhgs this corrupted element
        Parser.ElementWithException = this;
        throw Excp;
      }
    }

    /// <summary>
    /// Parse and retreive trace address from IEs.
    /// </summary>
    protected virtual void ParseTraceAddresses()
    {
    }

    protected virtual void ParseContents()
    {
      throw new System.NotImplementedException();
    }

    internal void ParseUnions()
    {
      // Loops because a child that sets ContainsUnion during this pass sets it on this element
      // again.
      while (ContainsUnion)
      {
        m_ContainsUnion = false;        // hmm, This is not very nice if there are more unions in a tree
        // only one could be parsed immediately.

        if (m_Elements != null)
        {
          foreach (TraceRecordElementBase Element in Elements)
          {
            TraceRecordElementUnion UnionElement = Element as TraceRecordElementUnion;
            if (UnionElement != null)
            {
              // The union body is parsed first, then any child still flagged is processed
              // recursively.
              UnionElement.ParseUnionContents();
            }

            if (Element.ContainsUnion)
            {
              Element.ParseUnions();
            }
          }
        }
      }
      // Runs only after every pending union below this element has been resolved.
      ParseTraceAddresses();
    }

    internal void ParseOffsetPointers()
    {
      // Same looping scheme as ParseUnions, but for offset pointers.
      while (ContainsOffsetPointer)
      {
        m_ContainsOffsetPointer = false;        // hmm, This is not very nice if there are more offset pointers in a tree
        // only one could be parsed immediately.

        if (m_Elements != null)
        {
          foreach (TraceRecordElementBase Element in Elements)
          {
            if (Element.IsOffsetPointer)
            {
              // Cleared before the content is parsed, so the same pointer is not parsed twice.
              Element.m_IsOffsetPointer = false;
              // Content parsing must stay between StoreBoundary and SetBoundary.
              Parser.StoreBoundary();
              Element.ParseOffsetPointerContent();
              Parser.SetBoundary();
            }

            if (Element.ContainsOffsetPointer)
            {
              Element.ParseOffsetPointers();
            }
          }
        }
      }
      ParseTraceAddresses();
    }

    /// <summary>
    /// Ment to be overriden in child classes.
    /// Used to parse offset pointer content.
    /// </summary>
    public virtual void ParseOffsetPointerContent() { }
  }
}

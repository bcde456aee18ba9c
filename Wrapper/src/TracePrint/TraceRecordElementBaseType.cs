/*
 * Typed trace record elements built from type descriptors, with lookup of members inside them.
 * GetNewTypeElement picks an element class from the descriptor's contents kind, with widths taken
 * from the record core's tables, and each new element joins its owner's element list in the base
 * constructor. Parsing a typed element aligns the stream first and then calls the subclass's
 * ParseTypeContents. SearchMemberPath walks dotted paths through GetMember overrides and $
 * commands, and GetMyArray treats consecutive siblings of the same name as one array.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.Reflection;

using TracePrintGenerated;
using CommonUtils.DefsGen;

#endregion

namespace Wrapper.TracePrint
{
  /// <summary>
  /// This class is an implementation of type that holds reference to
  /// type's descriptor.
  /// </summary>
  public class TraceRecordElementBaseType : TraceRecordElementBase
  {

    /// <summary>
    /// Items of one array share this name and differ by ArrayIndex, and GetMyArray groups siblings
    /// by it.
    /// </summary>
    public string Name;
    public BaseTypeDescriptor Desc;
    public bool IsExplicitPointer;
    /// <summary>
    /// -1 when the element is not an array item, as the constructor sets it. GetMyArray returns
    /// null in that case.
    /// </summary>
    public int ArrayIndex;

    string m_AccessName;
    

    /// <summary>
    /// Two nulls are equal and one null is not. Otherwise the virtual instance Equals decides, so
    /// ordinals compare values and chars compare characters.
    /// </summary>
    public static bool Equals(TraceRecordElementBaseType element1, TraceRecordElementBaseType element2)
    {
      if (element1 == null && element2 == null)
      {
        return true;
      }

      if (element1 == null || element2 == null)
      {
        return false;
      }

      
      // We have to thest on instance class
      return element1.Equals(element2);
    }

    public static TraceRecordElementBase GetNewTypeElement(ITraceRecordElementOwner Owner, KerDefinesGeneratedTypes Id)
    {
      return GetNewTypeElement(Owner, Id, string.Empty);
    } 
    
    
    /// <summary>
    /// The descriptor comes from the parser's table by Id, and its Contents picks the element
    /// class. An unknown kind gives null. The new element is added to Owner's element list as soon
    /// as it is constructed.
    /// </summary>
    public static TraceRecordElementBaseType GetNewTypeElement(ITraceRecordElementOwner Owner, KerDefinesGeneratedTypes Id, string Name)
    {
      BaseTypeDescriptor D = Owner.Parser.Descs[Id];

      switch (D.Contents)
      {
        case TypeContents.ExplicitWidthPrimitive:
          return GetPrimitiveExplicitWidth(Owner, D, Name);

        case TypeContents.ImplicitWidthPrimitive:
          return GetPrimitiveImplicitWidth(Owner, D, Name);

        case TypeContents.Struct:
          return GetStruct(Owner, D, Name);

        case TypeContents.Union:
          return GetUnion(Owner, D, Name);

        case TypeContents.Bitfield:
          return GetBitfield(Owner, D, Name);

        case TypeContents.Enumeration:
          return GetEnum(Owner, D, Name);

        case TypeContents.Pointer:
          return GetPointer(Owner, D, Name);

        case TypeContents.Typedef:
          return GetTypedef(Owner, D, Name);
          
        default:
          return null;
      }
    }

    public static TraceRecordElementBaseType GetNewExplicitPointerElement(
      ITraceRecordElementOwner Owner, BaseTypeDescriptor D, string Name, int Depth)
    {
      return new TraceRecordElementPointer(Owner, D, Name, true, Depth);
    }

    private static TraceRecordElementBaseType GetTypedef(ITraceRecordElementOwner Owner, BaseTypeDescriptor D, string Name)
    {
      return new TraceRecordElementTypedef(Owner, D, Name);
    }

    private static TraceRecordElementBaseType GetPointer(ITraceRecordElementOwner Owner, BaseTypeDescriptor D, string Name)
    {
      // Pointers reached through a type descriptor are not explicit and have depth 1.
      return new TraceRecordElementPointer(Owner, D, Name, false, 1);
    }

    private static TraceRecordElementBaseType GetPrimitiveImplicitWidth(ITraceRecordElementOwner Owner, BaseTypeDescriptor D, string Name)
    {
      // Width comes from the record core's table for the descriptor's implicit width. KER_T_CHAR
      // ignores it and becomes a char element that reads one byte.
      int Width = Owner.Parser.Record.Core.ImplicitWidth[D.ImplicitWidth];
      if (D.Id == KerDefinesGeneratedTypes.KER_T_CHAR )
      {
        return new TraceRecordElementChar(Owner, D, Name);        
      }
      else
      {
        return new TraceRecordElementOrdinal(Owner, D, Name, Width);
      }
    }

    private static TraceRecordElementBaseType GetPrimitiveExplicitWidth(ITraceRecordElementOwner Owner, BaseTypeDescriptor D, string Name)
    {
      return new TraceRecordElementOrdinal(Owner, D, Name, D.ExplicitWidth);
    }

    private static TraceRecordElementBaseType GetEnum(ITraceRecordElementOwner Owner, BaseTypeDescriptor D, string Name)
    {
      int Width = Owner.Parser.Record.Core.OrdinalWidth[D.OrdinalWidth];
      return new TraceRecordElementEnum(Owner, D, Name, Width);
    }

    private static TraceRecordElementBaseType GetBitfield(ITraceRecordElementOwner Owner, BaseTypeDescriptor D, string Name)
    {
      int Width = Owner.Parser.Record.Core.OrdinalWidth[D.OrdinalWidth];
      return new TraceRecordElementBitfield(Owner, D, Name, Width);
    }

    private static TraceRecordElementBaseType GetStruct(ITraceRecordElementOwner Owner, BaseTypeDescriptor D, string Name)
    {
      return new TraceRecordElementStruct(Owner, D, Name);
    }

    private static TraceRecordElementBaseType GetUnion(ITraceRecordElementOwner Owner, BaseTypeDescriptor D, string Name)
    {
      // The union constructor takes the descriptor before the owner.
      return new TraceRecordElementUnion(D, Owner, Name);
    }

    public TraceRecordElementBaseType(ITraceRecordElementOwner Owner, BaseTypeDescriptor D, string a_Name)
      : base(Owner)
    {
      Name = a_Name;
      Desc = D;
      ArrayIndex = -1;
    }

    /// <summary>
    /// Caches access name of indexed item but not time consuming ToString.
    /// </summary>
    public string AccessName
    {
      get
      {
        if (m_AccessName == null)
        {
          // Built once: Name CR1 with ArrayIndex 3 gives CR1[3]. Later changes to either field are
          // not reflected.
          m_AccessName = string.Format("{0}[{1}].", Name, ArrayIndex);
        }
        return m_AccessName;
      }
    }

    /// <summary>
    /// Null for types without raw bytes. Dump elements, such as the UUID node member, return their
    /// bytes here.
    /// </summary>
    public virtual byte[] DumpData { get { return null; } }

    protected virtual void ParseTypeContents()
    {
      throw new System.NotImplementedException();
    }

    protected sealed override void ParseContents()
    {
      // Sealed, so every typed element aligns the stream for its type before the subclass reads
      // its data.
      Parser.AlignStream(this);
      ParseTypeContents();
    }

    public virtual int GetTypeAlignment()
    {
      return Parser.Record.Core.GetTypeAlignment(Desc);
    }

    /// <summary>
    /// Types without members return null, which ends any path search at them.
    /// </summary>
    public virtual TraceRecordElementBaseType GetMember(string MemberName, bool caseSensitive = true)
    {
      return null;
    }

    /// <summary>
    /// Search Ascendant of current type in type-tree to find type used as formatted message header (IE).
    /// </summary>
    /// <returns> Returns null if not found.</returns>
    private TraceRecordElementBaseType MessHeadParent()
    {
      // Climbs ElementTypeParent links until a message head is found. Reaching an owner that is
      // not a type gives null.
      TraceRecordElementBaseType Found = ElementTypeParent;
      if (Found == null)
      {
        return null;
      }

      if (Found is TraceRecordElementMessageHead)
      {
        return Found;
      }

      return Found.MessHeadParent();
    }

    private TraceRecordElementBaseType UnionSelector(TraceRecordElementBaseType M)
    {
      TraceRecordElementUnion U = M as TraceRecordElementUnion;
      if (U == null)
      {
        return null;
      }
      return U.Selector;
    }

    private TraceRecordElementBaseType UnionSelectedBody(TraceRecordElementBaseType M)
    {
      TraceRecordElementUnion U = M as TraceRecordElementUnion;
      if (U == null)
      {
        return null;
      }
      // The selected body is the union's first child, and an empty union gives null.
      if (U.Elements.Count == 0)
      {
        return null;
      }
      return U.Elements[0] as TraceRecordElementBaseType;      
    }

    /// <summary>
    /// Search deep structure to find a type
    /// </summary>
    /// <param name="Path"> Example "M.CR1[3].SM1[-1]"</param>
    /// <returns></returns>
    public TraceRecordElementBaseType SearchMemberPath(string Path)
    {
      // An empty segment ends the walk and returns what was found so far. So an empty path returns
      // this element, and CR1. returns member CR1.
      string[] Members = Path.Split('.');
      TraceRecordElementBaseType current = this;
      foreach (string MemberName in Members)
      {
        if (MemberName.Length == 0)
        { 
          break; 
        }
        
        // A $ segment is a command chosen by its second character. Any letter other than T, P, M,
        // S or B ends the search with null.
        if (MemberName[0] == '$')
        {
          switch (MemberName[1])
          {
            case 'T': // Nothing, current is already tested
              break;
            case 'P': // Parent
              current = current.ElementTypeParent;
              break;
            case 'M': // Trace record messaeg
              // $M searches from the element the search started on, not from current.
              current = MessHeadParent();
              break;
            case 'S': // Selector in a union
              current = UnionSelector(current);
              break;
            case 'B':  // Selected union body
              current = UnionSelectedBody(current);
              break;
            default:
              current = null;
              break;
          }
        }
        else
        {
          // Plain segments, including indexed ones such as CR1[3], are resolved by the current
          // element's GetMember with case-sensitive matching.
          current = current.GetMember(MemberName);
        }

        
        // A failed step anywhere returns null rather than a partial result.
        if (current == null)
        {
          return null;
        }
      }
      return current;
    }

    public object[] GetFields(string[] Fields)
    {
      // One result per path in the same order, with null where a path was not found.
      object[] ret = new object[Fields.Length];
      for (int i = 0; i < Fields.Length; i++)
      {
        ret[i] = SearchMemberPath(Fields[i]);
      }
      return ret;
    }

    /// <summary>
    /// Tests that elementh has exactly one child element.
    /// </summary>
    public virtual bool IsConstructed
    {
      get
      {
        return false;
      }
    }

    /// <summary>
    /// Elements that are not convertible are skipped, so the array, sized by count, ends with
    /// zeros: items 5, a struct, 7 give 5, 7, 0.
    /// </summary>
    private static int[] ArrayToInt(List<TraceRecordElementBaseType> Array)
    {
      if (Array == null)
      {
        return null;
      }
      int[] ret = new int[Array.Count];
      int j = 0;
      foreach (TraceRecordElementBaseType E in Array)
      {
        TraceRecordElementConvertible Convertible = E as TraceRecordElementConvertible;
        if (Convertible != null)
        {
          ret[j++] = Convertible.ToInt32(null);
        }
      }
      return ret;
    }

    public List<TraceRecordElementBaseType> GetMyArray()
    {
      List<TraceRecordElementBaseType> Array = null;
      // Name of array tells that this array misses ArrayIndex.
      if (ArrayIndex == -1)
      {
        return null;
      }

      // The walk starts here and only goes forward, so when called on item [2] it leaves out [0]
      // and [1].
      TraceRecordElementBaseType current = this;

      Array = new List<TraceRecordElementBaseType>(16);
      // Stops at the first sibling that has another name or is not a typed element.
      while (current != null && current.Name == Name)
      {
        Array.Add(current);
        current = current.NextInOwner as TraceRecordElementBaseType;
      }
      return Array;
    }

    public int[] GetMyArrayInt()
    {
      return ArrayToInt(GetMyArray());
    }

  }
}

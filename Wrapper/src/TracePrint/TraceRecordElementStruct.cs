/*
 * Parses a structure by walking its member descriptors in order and creating one child element per
 * member, or one per array slot, registering trace addresses along the way. FindMember and
 * ParseMember are shared with typedef and union elements, which use the same access-name scheme
 * and the same member parsing. ParseTraceAddresses maps the structure's own trace addresses to
 * member elements found by path.
 */
using System;

using TracePrintGenerated;

namespace Wrapper.TracePrint
{
  /// <summary>
  /// Structure: its members in declaration order, each by its own type.
  /// </summary>
  public class TraceRecordElementStruct : TraceRecordElementBaseType
  {
    public TraceRecordElementStruct(ITraceRecordElementOwner Owner, BaseTypeDescriptor D, string Name)
      : base(Owner, D, Name)
    {
    }

    protected override void ParseTypeContents()
    {
      StructureDescriptor SD = Parser.Descs.GetStructureDesc(Desc.Id);
      if (SD.Members.Count == 0)
      {
        // No member table for this structure: its layout is unknown.
        throw new NotSupportedException(string.Format("Layout of {0} unknown", Desc.Id));
      }
      foreach (StructureMemberDescriptor M in SD.Members)
      {
        ParseMember(this, M, M.Name);
      }
    }

    protected override void ParseTraceAddresses()
    {
      ConstructedTypeDescriptor CD = Parser.Descs.GetStructureDesc(Desc.Id);
      // Structures without trace address entries register nothing.
      if (CD.TraceAddresses == null)
      {
        return;
      }
      foreach (ConstructedTypeTraceAddressDescriptor A in CD.TraceAddresses)
      {
        TraceRecordElementBaseType E = SearchMemberPath(A.Field);
        // A path that reaches no member is skipped, not treated as an error.
        if (E != null)
        {
          Parser.AddAddress(A.Addr, E);
        }
      }
    }

    public override TraceRecordElementBaseType GetMember(string MemberName, bool caseSensitive = true)
    {
      return FindMember(this, MemberName, caseSensitive);
    }

    /// <summary>
    /// Member by access name: "Name", "Name[-1]" or "Name[i]" (i = index in an array).
    /// </summary>
    internal static TraceRecordElementBaseType FindMember(TraceRecordElementBase Owner, string MemberName, bool caseSensitive)
    {
      // Access names end in "[index]." with -1 for non-array members, so "Mode" becomes the key
      // "Mode[-1]." and "Buf[2]" becomes "Buf[2].".
      string Key = MemberName.IndexOf('[') < 0 ? MemberName + "[-1]." : MemberName + ".";
      foreach (TraceRecordElementBase E in Owner.Elements)
      {
        TraceRecordElementBaseType T = E as TraceRecordElementBaseType;
        // The comparison ignores case when caseSensitive is false, and the first matching child
        // wins.
        if (T != null && string.Compare(T.AccessName, Key, !caseSensitive) == 0)
        {
          return T;
        }
      }
      return null;
    }

    /// <summary>
    /// Creates and parses the element(s) of one member: char arrays as a string, byte arrays
    /// as a dump, other arrays element by element.
    /// </summary>
    internal static void ParseMember(TraceRecordElementBaseType Owner, ConstructedTypeMemberDescriptor M, string Name)
    {
      KerDefinesGeneratedTypes Id = M.Desc.Id;
      // Char arrays become one string element and 8-bit arrays one dump element. Each reads
      // ArraySize bytes at once instead of creating one child per slot.
      if (M.IsArray && !M.IsPointer && (Id == KerDefinesGeneratedTypes.KER_T_CHAR || Id == KerDefinesGeneratedTypes.KER_T_UCHAR))
      {
        new TraceRecordElementString(Owner, M.Desc, Name, M.ArraySize).Parse();
        return;
      }
      if (M.IsArray && !M.IsPointer && (Id == KerDefinesGeneratedTypes.KER_T_U8 || Id == KerDefinesGeneratedTypes.KER_T_S8))
      {
        new TraceRecordElementDump(Owner, M.Desc, Name, M.ArraySize).Parse();
        return;
      }
      // Non-array members loop once; arrays loop ArraySize times. For example, a u16[3] member
      // yields three children with ArrayIndex 0, 1 and 2.
      int Count = M.IsArray ? M.ArraySize : 1;
      for (int i = 0; i < Count; i++)
      {
        TraceRecordElementBaseType E = M.IsPointer
          ? GetNewExplicitPointerElement(Owner, M.Desc, Name, M.PointerDepth)
          : GetNewTypeElement(Owner, Id, Name);
        if (E == null)
        {
          // A slot whose type the factory can't build is skipped, and nothing is parsed for it.
          continue;
        }
        if (M.IsArray)
        {
          E.ArrayIndex = i;
        }
        E.Parse();
        // IsOffsetPointer is assigned only after Parse returns, so it is not yet set while the
        // element parses itself.
        E.IsOffsetPointer = M.OffsetPointer;
        // MAX in the member's TraceAddress means the member has no trace address.
        if (M.TraceAddress != KerDefinesTraceAddresses.MAX)
        {
          Owner.Parser.AddAddress(M.TraceAddress, E);
        }
      }
    }
  }
}

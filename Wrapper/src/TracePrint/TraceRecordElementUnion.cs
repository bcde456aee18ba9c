using System;
using System.Collections.Generic;

namespace Wrapper.TracePrint
{
  /// <summary>
  /// Union: its bytes are kept until the whole owner is parsed; then the selector named by the
  /// enclosing structure chooses the member that Elements[0] holds (a dump when there is none).
  /// </summary>
  public class TraceRecordElementUnion : TraceRecordElementBaseType
  {
    public TraceRecordElementOrdinal Selector;
    public UnionMemberDescriptor SelectedMember;
    byte[] m_Data;

    public TraceRecordElementUnion(BaseTypeDescriptor D, ITraceRecordElementOwner Owner, string Name)
      : base(Owner, D, Name)
    {
    }

    protected override void ParseTypeContents()
    {
      // The size comes from the core's type sizes. The bytes are held back because the selector
      // may be a later member of the enclosing structure. ContainsUnion makes the parser call
      // ParseUnions afterwards.
      m_Data = Parser.ReadByteArray(Parser.Record.Core.GetBaseTypeSize(Desc));
      ContainsUnion = true;
    }

    public override TraceRecordElementBaseType GetMember(string MemberName, bool caseSensitive = true)
    {
      return TraceRecordElementStruct.FindMember(this, MemberName, caseSensitive);
    }

    /// <summary>
    /// Path of this union from the structure that lists its selector, as "Data[-1].SetPars[-1].".
    /// </summary>
    TraceRecordElementOrdinal SearchSelector()
    {
      // The path grows outward, prepending each parent's AccessName until a structure lists a
      // selector for it. The selector field is then resolved from that structure.
      string Path = AccessName;
      for (TraceRecordElementBaseType P = ElementTypeParent; P != null; P = P.ElementTypeParent)
      {
        if (P is TraceRecordElementStruct)
        {
          List<StructureUnionSelectorDescriptor> L = Parser.Descs.GetStructureDesc(P.Desc.Id).GetUnionSelectorList(Path);
          if (L != null)
          {
            // Only the first selector in the list is used. A field that is not an ordinal gives
            // null.
            return P.SearchMemberPath(L[0].Field) as TraceRecordElementOrdinal;
          }
        }
        Path = P.AccessName + Path;
      }
      return null;
    }

    internal void ParseUnionContents()
    {
      Selector = SearchSelector();
      if (Selector != null)
      {
        SelectedMember = Parser.Descs.GetUnionDesc(Desc.Id).GetMember(Selector.ValueLong);
      }
      // With no selector, or no member for its value, the held bytes are parsed as one binary
      // element of the full union size.
      if (SelectedMember == null)
      {
        TraceRecordElementBinary B = new TraceRecordElementBinary(this, m_Data.Length);
        Parser.SetSubStream(m_Data);
        B.Parse();
        Parser.ResetSubStream();
        return;
      }
      // In the substream the member reads the held bytes, with alignment and offset base counting
      // from 0.
      Parser.SetSubStream(m_Data);
      TraceRecordElementStruct.ParseMember(this, SelectedMember, SelectedMember.Name);
      Parser.ResetSubStream();
    }
  }
}

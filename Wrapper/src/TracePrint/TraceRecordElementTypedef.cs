/*
 * Parses a typedef by running the shared structure member parser over the typedef's members with
 * an empty name, so the aliased value's children have no name. ToString prints a single child
 * directly; a typedef of a u32, for example, prints as that number. It falls back to the base text
 * when there are zero children or several, as with an array alias.
 */
using System;

using Wrapper.TracePrint.Descriptors;

namespace Wrapper.TracePrint
{
  /// <summary>
  /// Typedef: Elements[0] (or the array's elements) hold the aliased value; they have no name.
  /// </summary>
  public class TraceRecordElementTypedef : TraceRecordElementBaseType
  {
    public TraceRecordElementTypedef(ITraceRecordElementOwner Owner, BaseTypeDescriptor D, string Name)
      : base(Owner, D, Name)
    {
    }

    protected override void ParseTypeContents()
    {
      foreach (TypedefMemberDescriptor M in Parser.Descs.GetTypedefDesc(Desc.Id).Members)
      {
        TraceRecordElementStruct.ParseMember(this, M, string.Empty);
      }
    }

    public override TraceRecordElementBaseType GetMember(string MemberName, bool caseSensitive = true)
    {
      return TraceRecordElementStruct.FindMember(this, MemberName, caseSensitive);
    }

    public override string ToString()
    {
      return Elements.Count == 1 ? Elements[0].ToString() : base.ToString();
    }
  }
}

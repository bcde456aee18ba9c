/*
 * Fills the static Desc table with base type descriptors, one per generated type id. The sources
 * are the bitfield, typedef and union descriptor tables, the enum types of this assembly and the
 * primitive table below. Get builds each descriptor on first use and caches it in Built. Width
 * calls Get, so building a typedef or union may build its members first, and the final Select then
 * finds them already cached.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CommonUtils.DefsGen;

namespace TracePrintGenerated
{
    public partial struct BaseTypeGeneratedDescriptor
    {
        /// <summary>
        /// One descriptor for each generated type id but MAX, in id order: a bitfield, typedef, union or enum type of
        /// this assembly by its tables and types, a KER_T_ primitive by the table below, a KER_P_ id a pointer to its
        /// KER_T_ id, any other id a struct. Widths are indexes of TraceCoreInfo.ImplicitWidth (1: 8 bits .. 4: 64 bits).
        /// </summary>
        static BaseTypeGeneratedDescriptor()
        {
            const TypeContents E = TypeContents.ExplicitWidthPrimitive, I = TypeContents.ImplicitWidthPrimitive;
            // For each primitive name: its contents, explicit width in bytes, implicit width index
            // and sign.
            var Primitives = new Dictionary<string, (TypeContents Contents, int Explicit, int Implicit, bool Signed)> {
                { "KER_T_S8", (E, 1, 0, true) }, { "KER_T_S16", (E, 2, 0, true) }, { "KER_T_S32", (E, 4, 0, true) }, { "KER_T_S64", (E, 8, 0, true) },
                { "KER_T_U8", (E, 1, 0, false) }, { "KER_T_U16", (E, 2, 0, false) }, { "KER_T_U32", (E, 4, 0, false) }, { "KER_T_U64", (E, 8, 0, false) },
                { "KER_T_VOID", (E, 0, 1, false) }, { "KER_T_CHAR", (I, 0, 1, true) }, { "KER_T_UCHAR", (I, 0, 1, false) },
                { "KER_T_INT", (I, 0, 3, true) }, { "KER_T_UINT", (I, 0, 3, false) }, { "KER_T_S_INT", (I, 0, 3, true) },
                { "KER_T_S_UINT", (I, 0, 3, false) }, { "KER_T_BOOL", (I, 0, 3, false) }, { "KER_T_LONG", (I, 0, 4, true) }, { "KER_T_ULONG", (I, 0, 4, false) } };
            var Bitfields = new HashSet<KerDefinesGeneratedTypes>(BitfieldGeneratedDescriptor.Desc.Cast<BitfieldGeneratedDescriptor>().Select(D => D.IdBitfield));
            var Typedefs = TypedefMemberGeneratedDescriptor.Desc.Cast<TypedefMemberGeneratedDescriptor>().ToDictionary(D => D.TypedefTypeId, D => D.MemberTypeId);
            // Each union id maps to all of its member type ids, and each typedef id to its single
            // member type id.
            var Unions = UnionMemberGeneratedDescriptor.Desc.Cast<UnionMemberGeneratedDescriptor>().ToLookup(D => D.UnionTypeId, D => D.MemberTypeId);
            var Built = new Dictionary<KerDefinesGeneratedTypes, BaseTypeGeneratedDescriptor>();

            // The width of a value of the type: a typedef's or union's is the widest of what it holds.
            int Width(KerDefinesGeneratedTypes Id)
            {
                BaseTypeGeneratedDescriptor D = Get(Id);
                switch (D.Contents)
                {
                    // Maps bytes to a width index: 0, 1 and 2 bytes stay 0, 1 and 2, 4 bytes give
                    // 4 / 4 + 2 = 3, and 8 bytes give 8 / 4 + 2 = 4.
                    case TypeContents.ExplicitWidthPrimitive: return D.ExplicitWidth < 4 ? D.ExplicitWidth : D.ExplicitWidth / 4 + 2;
                    case TypeContents.Struct: return 1;
                    // Pointers, enums and bitfields count as index 3, and structs as index 1.
                    case TypeContents.Pointer: case TypeContents.Enumeration: case TypeContents.Bitfield: return 3;
                    // For typedefs and unions, this is the member width already stored in
                    // ImplicitWidth when Get built them.
                    default: return D.ImplicitWidth;
                }
            }

            BaseTypeGeneratedDescriptor Get(KerDefinesGeneratedTypes Id)
            {
                // The cache means a member shared by several typedefs or unions is built only
                // once.
                if (Built.TryGetValue(Id, out BaseTypeGeneratedDescriptor D))
                    return D;
                // An id that matches none of the rules below keeps the defaults: a struct of
                // implicit width index 1, with base MAX and no pointer.
                string Name = Id.ToString();
                (TypeContents Contents, int Explicit, int Implicit, bool Signed) P = (TypeContents.Struct, 0, 1, false);
                KerDefinesGeneratedTypes Base = KerDefinesGeneratedTypes.MAX;
                bool Pointer = false;
                // The rules are tried in order, so an id that is both a bitfield and a typedef
                // counts as a bitfield, and a union that matches no earlier rule takes the widest
                // Width of its members.
                if (Bitfields.Contains(Id))
                    P = (TypeContents.Bitfield, 0, 0, false);
                else if (Typedefs.TryGetValue(Id, out KerDefinesGeneratedTypes Member))
                {
                    // A typedef's width is its member's width index, found through Width, which
                    // may build that member first.
                    P = (TypeContents.Typedef, 0, Width(Member), false);
                    // A typedef contains a pointer when its member type does, for example a
                    // typedef of a KER_P_ id.
                    Pointer = Get(Member).ContainsPointer;
                }
                else if (Unions.Contains(Id))
                    P = (TypeContents.Union, 0, Unions[Id].Max(Width), false);
                else if (typeof(BaseTypeGeneratedDescriptor).Assembly.GetType("TracePrintGenerated." + Name)?.IsEnum == true)
                    P = (TypeContents.Enumeration, 0, 0, false);
                else if (Primitives.ContainsKey(Name))
                    P = Primitives[Name];
                else if (Name.StartsWith("KER_P_"))
                {
                    P = (TypeContents.Pointer, 0, 0, false);
                    // KER_P_X points to KER_T_X; for example, KER_P_U8 gets base KER_T_U8.
                    // Enum.Parse throws when no such KER_T_ id exists.
                    Base = (KerDefinesGeneratedTypes)Enum.Parse(typeof(KerDefinesGeneratedTypes), "KER_T_" + Name.Substring(6));
                    Pointer = true;
                }
                // Only bitfields and enums are marked ordinal.
                int Ordinal = P.Contents == TypeContents.Bitfield || P.Contents == TypeContents.Enumeration ? 1 : 0;
                // Stored before it is returned, so later Get calls for this id reuse it.
                return Built[Id] = new BaseTypeGeneratedDescriptor(Id, P.Contents, Base, Ordinal, P.Explicit, P.Implicit, Pointer, P.Signed, null, null, null, null);
            }

            // Enum.GetValues returns the ids in numeric order, so Desc follows that order, with
            // MAX left out.
            Desc = Enum.GetValues(typeof(KerDefinesGeneratedTypes)).Cast<KerDefinesGeneratedTypes>()
                .Where(Id => Id != KerDefinesGeneratedTypes.MAX).Select(Id => (ValueType)Get(Id)).ToArray();
        }
    }
}

/*
 * Builds, at construction, every lookup table the trace printer uses from the generated record
 * arrays. These cover trace ids, IEs, message groups and base types, and from the base types the
 * structure, union, typedef, ordinal and bitfield descriptors. Each table is indexed by its
 * numeric id and sized by the MAX value of its id enum. Order matters: base types must exist
 * before the per-kind descriptors are created from their Contents, and those must exist before
 * typedef, structure, union, address, name and bitfield records are attached to them. The trace id
 * indexer falls back to UnknownId, while every other lookup throws for an id that is out of range
 * or has no entry.
 */
using System;

using TracePrintGenerated;
using Wrapper.TracePrint.Descriptors;

namespace Wrapper.TracePrint
{
    public class TraceDescriptors : TraceMainOwnedObject
    {
        /// <summary>
        /// Tables are indexed by numeric id; slots with no generated record stay null.
        /// </summary>
        TraceIdDescriptor[] TraceIds;

        BaseTypeDescriptor[] BaseTypes;
        IEDescriptor[] IEs;
        TypedefDescriptor[] Typedefs;
        StructureDescriptor[] Structures;
        UnionDescriptor[] Unions;
        MessGroupDescriptor[] MessGroups;
        EnumBitFieldBaseDescriptor[] EnumsBitfields;
        public UsedModuleDescriptor[] Modules;


        public TraceDescriptors(TraceMain Owner) : base(Owner)
        {
            // Modules keeps the count and order of the generated module list.
            Modules = new UsedModuleDescriptor[UsedModuleGeneratedDescriptors.Modules.Length];
            int i = 0;
            foreach (UsedModuleGeneratedDescriptor GD in UsedModuleGeneratedDescriptors.Modules)
            {
                Modules[i++] = new UsedModuleDescriptor(GD);
            }

            TraceIds = new TraceIdDescriptor[(int)KerDefinesTraceIds.MAX];

            foreach (TraceIdGeneratedDescriptor GD in TraceIdGeneratedDescriptor.Desc)
            {
                // Records with ids at or past MAX are skipped rather than stored; the same check
                // guards each table below.
                if ((int)GD.Id < (int)KerDefinesTraceIds.MAX)
                {
                    TraceIds[(int)GD.Id] = new TraceIdDescriptor(GD);
                }
            }

            IEs = new IEDescriptor[(int)KerDefinesIEs.MAX];
            foreach (IEGeneratedDescriptor GD in IEGeneratedDescriptor.Desc)
            {
                if ((int)GD.Id < (int)KerDefinesIEs.MAX)
                {
                    IEs[(int)GD.Id] = new IEDescriptor(GD);
                }
            }



            MessGroups = new MessGroupDescriptor[(int)KerDefinesMessGroups.MAX];
            foreach (MessGroupGeneratedDescriptor GD in MessGroupGeneratedDescriptor.Desc)
            {
                if ((int)GD.Group < (int)KerDefinesMessGroups.MAX)
                {
                    MessGroups[(int)GD.Group] = new MessGroupDescriptor(GD);
                }
            }

            BaseTypes = new BaseTypeDescriptor[(int)KerDefinesGeneratedTypes.MAX];
            foreach (BaseTypeGeneratedDescriptor GD in BaseTypeGeneratedDescriptor.Desc)
            {
                if ((int)GD.Id < (int)KerDefinesGeneratedTypes.MAX)
                {
                    BaseTypes[(int)GD.Id] = new BaseTypeDescriptor(GD);
                }
            }

            Structures = new StructureDescriptor[(int)KerDefinesGeneratedTypes.MAX];
            Unions = new UnionDescriptor[(int)KerDefinesGeneratedTypes.MAX];
            Typedefs = new TypedefDescriptor[(int)KerDefinesGeneratedTypes.MAX];
            EnumsBitfields = new EnumBitFieldBaseDescriptor[(int)KerDefinesGeneratedTypes.MAX];

            // Each base type's Contents decides which kind table gets a descriptor for it. Other
            // kinds get none, so kind lookups for them throw.
            foreach (BaseTypeDescriptor Type in BaseTypes)
            {
                if (Type != null)
                {
                    switch (Type.Contents)
                    {
                        case CommonUtils.DefsGen.TypeContents.Tc_structured:
                            Structures[(int)Type.Id] = new StructureDescriptor(Type);
                            break;

                        case CommonUtils.DefsGen.TypeContents.Tc_union:
                            Unions[(int)Type.Id] = new UnionDescriptor(Type);
                            break;

                        case CommonUtils.DefsGen.TypeContents.Tc_typedef:
                            Typedefs[(int)Type.Id] = new TypedefDescriptor(Type);
                            break;

                        // Ordinals and bitfields share one table, so GetEnumDesc and
                        // GetBitfieldDesc tell them apart by runtime type.
                        case CommonUtils.DefsGen.TypeContents.Tc_ordinal:
                            EnumsBitfields[(int)Type.Id] = new EnumDescriptor(Type);
                            break;

                        case CommonUtils.DefsGen.TypeContents.Tc_bitfield:
                            EnumsBitfields[(int)Type.Id] = new BitfieldDescriptor(Type);
                            break;
                    }
                }
            }


            // Each record must name a typedef id. Otherwise GetTypedefDesc throws and the
            // exception ends this constructor.
            foreach (TypedefGeneratedDescriptor GD in TypedefGeneratedDescriptor.Desc)
            {
                
                TypedefDescriptor TDescript = GetTypedefDesc(GD.TypedefTypeId);
                TDescript.AddTypedefSpecific(this, GD);
            }

            foreach (TypedefMemberGeneratedDescriptor GD in TypedefMemberGeneratedDescriptor.Desc)
            {

                TypedefDescriptor TDescript = GetTypedefDesc(GD.TypedefTypeId);
                TDescript.AddMember(this, GD);
            }

            // Structure-level data is applied first, then members, then format lines and union
            // selectors.
            foreach (StructureGeneratedDescriptor GD in StructureGeneratedDescriptor.Desc)
            {
                StructureDescriptor SDescript = GetStructureDesc(GD.StructureTypeId);
                SDescript.AddStructureSpecific(this, GD);
            }
            foreach (StructureMemberGeneratedDescriptor GD in StructureMemberGeneratedDescriptor.Desc)
            {
                StructureDescriptor SDescript = GetStructureDesc(GD.StructureTypeId);
                SDescript.AddMember(this, GD);
            }

            foreach (StructureTraceFormatingLineDescriptor GD in StructureTraceFormatingLineDescriptor.Desc)
            {
                StructureDescriptor SDescript = GetStructureDesc(GD.StructureTypeId);
                SDescript.AddTraceLine(GD);
            }

            foreach (UnionSelectorGeneratedDescriptor GD in UnionSelectorGeneratedDescriptor.Desc)
            {
                StructureDescriptor SDescript = GetStructureDesc(GD.StructureTypeId);
                SDescript.AddUnionSelector(this, GD);
            }

            foreach (UnionGeneratedDescriptor GD in UnionGeneratedDescriptor.Desc)
            {
                UnionDescriptor UDescript = GetUnionDesc(GD.UnionTypeId);
                UDescript.AddUnionSpecific(this, GD);
            }
            foreach (UnionMemberGeneratedDescriptor GD in UnionMemberGeneratedDescriptor.Desc)
            {
                UnionDescriptor UDescript = GetUnionDesc(GD.UnionTypeId);
                UDescript.AddMember(this, GD);
            }
            foreach (UnionTraceFormatingLineDescriptor GD in UnionTraceFormatingLineDescriptor.Desc)
            {
                UnionDescriptor UDescript = GetUnionDesc(GD.UnionTypeId);
                Int64 Selector;
                // When ParseSelector reports failure, the union format line is skipped.
                if (UnionMemberDescriptor.ParseSelector(this, GD.SelectorType, GD.SelectorValue, out Selector))
                    UDescript.AddTraceLine(Selector, GD);
            }

            // Trace addresses may target either a structure or a union.
            foreach (TraceAddressGeneratedDescriptor GD in TraceAddressGeneratedDescriptor.Desc)
            {
                ConstructedTypeDescriptor UDescript = GetConstructedTypeDesc(GD.StructureTypeId);
                UDescript.AddTraceAddress(GD);
            }
            // Names go to ordinals and bitfields alike, through the shared base table.
            foreach (OrdinalNamesGeneratedDescriptor GD in OrdinalNamesGeneratedDescriptor.Desc)
            {
                EnumBitFieldBaseDescriptor EDescript = GetEnumBitfieldBaseDesc(GD.IdEnum);
                EDescript.AddMemberName(GD);
            }
            foreach (BitfieldGeneratedDescriptor GD in BitfieldGeneratedDescriptor.Desc)
            {
                BitfieldDescriptor BDescript = GetBitfieldDesc(GD.IdBitfield);
                BDescript.AddBitFieldSpecific(GD);
            }
            // Bitfield members come last. A member with an enum id looks that enum up, and every
            // ordinal descriptor was created above.
            foreach (BitfieldMembersGeneratedDescriptor GD in BitfieldMembersGeneratedDescriptor.Desc)
            {
                BitfieldDescriptor BDescript = GetBitfieldDesc(GD.IdBitfield);
                BDescript.AddMember(GD, this);
            }
        }

        /// <summary>
        /// Never throws: ids at or past MAX, and ids with no record, both map to
        /// TraceIdDescriptor.UnknownId.
        /// </summary>
        public TraceIdDescriptor this[KerDefinesTraceIds Id]
        {
            get
            {
                if (Id >= KerDefinesTraceIds.MAX)
                    return TraceIdDescriptor.UnknownId;
                TraceIdDescriptor Res = TraceIds[(int)Id];
                if (Res == null)
                    return TraceIdDescriptor.UnknownId;
                return Res;
            }
        }

        /// <summary>
        /// Throws for ids at or past MAX, and for ids with no generated base type.
        /// </summary>
        public BaseTypeDescriptor this[KerDefinesGeneratedTypes Id]
        {
            get
            {
                if (Id < KerDefinesGeneratedTypes.MAX)
                {
                    BaseTypeDescriptor Res = BaseTypes[(int)Id];
                    if (Res != null)
                        return Res;
                }
                throw new Exception(String.Format("Unknown type {0} ", Id));
            }
        }

        public IEDescriptor this[KerDefinesIEs Id]
        {
            get
            {
                if (Id < KerDefinesIEs.MAX)
                {
                    IEDescriptor Res = IEs[(int)Id];
                    if (Res != null)
                        return Res;
                }
                throw new Exception(String.Format("Unknown IE {0} ", Id));
            }
        }

        public MessGroupDescriptor this[KerDefinesMessGroups Id]
        {
            get
            {
                if (Id < KerDefinesMessGroups.MAX)
                {
                    MessGroupDescriptor Res = MessGroups[(int)Id];
                    if (Res != null)
                        return Res;
                }
                throw new Exception(String.Format("Unknown Mess group {0} ", Id));
            }
        }



        /// <summary>
        /// Structures are checked before unions; an id found in neither table throws.
        /// </summary>
        public ConstructedTypeDescriptor GetConstructedTypeDesc(KerDefinesGeneratedTypes Id)
        {
            if (Id < KerDefinesGeneratedTypes.MAX)
            {
                StructureDescriptor SRes = Structures[(int)Id];
                if (SRes != null)
                    return SRes;
                UnionDescriptor URes = Unions[(int)Id];
                if (URes != null)
                    return URes;
            }
            throw new Exception(String.Format("Unknown Constructed type {0} ", Id));
        }

        /// <summary>
        /// For a union value, falls back to the type's default set when the selector has no entry.
        /// </summary>
        internal ConstructedTypeTraceFormatInfo SearchConstructedTypeFormatInfo(Int64 Selector, KerDefinesGeneratedTypes Id)
        {
            return GetConstructedTypeDesc(Id).SearchFormatInfo(Selector);
        }
        internal ConstructedTypeTraceFormatInfo SearchConstructedTypeFormatInfo(KerDefinesGeneratedTypes Id)
        {
            return GetConstructedTypeDesc(Id).SearchFormatInfo();
        }
        public TypedefDescriptor GetTypedefDesc(KerDefinesGeneratedTypes Id)
        {
            if (Id < KerDefinesGeneratedTypes.MAX)
            {
                TypedefDescriptor Res = Typedefs[(int)Id];
                if (Res != null)
                    return Res;
            }
            throw new Exception(String.Format("Unknown typedef {0} ", Id));
        }
        public StructureDescriptor GetStructureDesc(KerDefinesGeneratedTypes Id)
        {
            if (Id < KerDefinesGeneratedTypes.MAX)
            {
                StructureDescriptor Res = Structures[(int)Id];
                if (Res != null)
                    return Res;
            }
            throw new Exception(String.Format("Unknown structure {0} ", Id));
        }
        public UnionDescriptor GetUnionDesc(KerDefinesGeneratedTypes Id)
        {
            if (Id < KerDefinesGeneratedTypes.MAX)
            {
                UnionDescriptor Res = Unions[(int)Id];
                if (Res != null)
                    return Res;
            }
            throw new Exception(String.Format("Unknown union {0} ", Id));
        }
        public EnumBitFieldBaseDescriptor GetEnumBitfieldBaseDesc(KerDefinesGeneratedTypes Id)
        {
            if (Id < KerDefinesGeneratedTypes.MAX)
            {
                EnumBitFieldBaseDescriptor Res = EnumsBitfields[(int)Id];
                if (Res != null)
                    return Res;
            }
            throw new Exception(String.Format("Unknown Ordinal  {0} ", Id));
        }
        /// <summary>
        /// The as-cast yields null for a bitfield id, which then throws here just like an unknown
        /// id.
        /// </summary>
        public EnumDescriptor GetEnumDesc(KerDefinesGeneratedTypes Id)
        {

            EnumDescriptor Res = GetEnumBitfieldBaseDesc(Id) as EnumDescriptor;
            if (Res != null)
                return Res;
            throw new Exception(String.Format("Unknown enum {0} ", Id));
        }
        /// <summary>
        /// An ordinal id fails the cast and throws, just like an unknown id.
        /// </summary>
        public BitfieldDescriptor GetBitfieldDesc(KerDefinesGeneratedTypes Id)
        {
            BitfieldDescriptor Res = GetEnumBitfieldBaseDesc(Id) as BitfieldDescriptor;
            if (Res != null)
                return Res;
            throw new Exception(String.Format("Unknown Bitfield {0} ", Id));
        }
    }
}

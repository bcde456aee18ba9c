/*
 * Holds the metadata for one member of a generated structure type: the owning type id, member name
 * and type id, array size, pointer depth, trace format and argument strings, trace line, trace
 * address, and an offset-pointer flag. The constructor copies each argument into its field
 * unchanged, and the sequential layout keeps the fields in declaration order.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;

namespace TracePrintGenerated
{
	[StructLayout(LayoutKind.Sequential), SuppressMessage("Microsoft.Performance", "CA1815:OverrideEqualsAndOperatorEqualsOnValueTypes", Justification="Not needed"), SuppressMessage("StyleCop.CSharp.DocumentationRules", "SA1129:DoNotUseDefaultValueTypeConstructor", Justification="Not needed")]
	public partial struct StructureMemberGeneratedDescriptor
	{
		public KerDefinesGeneratedTypes StructureTypeId;
		public string Name;
		public KerDefinesGeneratedTypes MemberTypeId;
		public int ArraySize;
		public int PointerDepth;
		public string TraceFormat;
		public string TraceArgs;
		public string TraceTopAttrFormat;
		public string TraceTopAttrArgs;
		public int TraceLine;
		public KerDefinesTraceAddresses TraceAddress;
		public bool OffsetPointer;
		/// <summary>
		/// Static, so one array is shared by every instance; it has no initializer and stays null
		/// until assigned.
		/// </summary>
		public static ValueType[] Desc;

		/// <summary>
		/// Parameter order differs from field order: pointer depth comes before array size, and
		/// trace line before the two top-attribute strings, so positional callers must follow this
		/// list.
		/// </summary>
		public StructureMemberGeneratedDescriptor(KerDefinesGeneratedTypes a_StructureTypeId, string a_Name, KerDefinesGeneratedTypes a_MemberTypeId, int a_PointerDepth, int a_ArraySize, string a_TraceFormat, string a_TraceArgs, int a_TraceLine, string a_TraceTopAttrFormat, string a_TraceTopAttrArgs, KerDefinesTraceAddresses a_TraceAddress, [MarshalAs(UnmanagedType.U1)] bool a_OffsetPointer)
		{
			this.StructureTypeId = a_StructureTypeId;
			this.Name = a_Name;
			this.MemberTypeId = a_MemberTypeId;
			this.ArraySize = a_ArraySize;
			this.PointerDepth = a_PointerDepth;
			this.TraceFormat = a_TraceFormat;
			this.TraceArgs = a_TraceArgs;
			this.TraceLine = a_TraceLine;
			this.TraceTopAttrFormat = a_TraceTopAttrFormat;
			this.TraceTopAttrArgs = a_TraceTopAttrArgs;
			this.TraceAddress = a_TraceAddress;
			this.OffsetPointer = a_OffsetPointer;
		}
	}
}

/*
 * Sets Desc to an empty table, so no structure members are described.
 */
using System;

namespace TracePrintGenerated
{
	public partial struct StructureMemberGeneratedDescriptor
	{
		static StructureMemberGeneratedDescriptor()
		{
			Desc = new ValueType[0];
		}
	}
}

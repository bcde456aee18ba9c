/*
 * A flag set whose only defined bit is VALID, with value 0x0001.
 */
using System;

namespace TracePrintGenerated
{
	[Flags]
	public enum NET_B_INTERFACE_ADDR_FLAGS
	{
		VALID = 0x0001
	}
}

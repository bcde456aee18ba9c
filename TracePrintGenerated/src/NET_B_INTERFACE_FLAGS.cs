/*
 * Four interface bits run from 1 to 8, and combining SYSTEM with DHCP gives 5.
 */
using System;

namespace TracePrintGenerated
{
	[Flags]
	public enum NET_B_INTERFACE_FLAGS
	{
		SYSTEM = 0x0001,
		LOOPBACK = 0x0002,
		DHCP = 0x0004,
		ANY = 0x0008
	}
}

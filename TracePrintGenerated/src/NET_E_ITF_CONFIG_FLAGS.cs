/*
 * A flag set with a single defined bit, DHCP, at 0x0001.
 */
using System;

namespace TracePrintGenerated
{
	[Flags]
	public enum NET_E_ITF_CONFIG_FLAGS
	{
		DHCP = 0x0001
	}
}

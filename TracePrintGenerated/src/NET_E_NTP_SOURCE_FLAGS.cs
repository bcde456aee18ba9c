/*
 * A source flag set that defines only DISABLED, as bit 0x0001.
 */
using System;

namespace TracePrintGenerated
{
	[Flags]
	public enum NET_E_NTP_SOURCE_FLAGS
	{
		DISABLED = 0x0001
	}
}

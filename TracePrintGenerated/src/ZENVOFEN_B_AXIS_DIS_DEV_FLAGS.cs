/*
 * Two bits, LEADER at 1 and DEFAULTS at 2, combine by OR into 3.
 */
using System;

namespace TracePrintGenerated
{
	[Flags]
	public enum ZENVOFEN_B_AXIS_DIS_DEV_FLAGS
	{
		LEADER = 0x0001,
		DEFAULTS = 0x0002
	}
}

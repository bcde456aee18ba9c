/*
 * Two device bits, LICENCE at 1 and ADD at 2, together make 3.
 */
using System;

namespace TracePrintGenerated
{
	[Flags]
	public enum ZENVOFEN_B_AXIS_DEV_FLAGS
	{
		LICENCE = 0x0001,
		ADD = 0x0002
	}
}

/*
 * A source flag set with one defined bit, ENABLE, at 0x0001.
 */
using System;

namespace TracePrintGenerated
{
	[Flags]
	public enum ZENVOFEN_B_AXIS_SOURCE_FLAGS
	{
		ENABLE = 0x0001
	}
}

/*
 * An application flag set that defines only ENABLE, as bit 0x0001.
 */
using System;

namespace TracePrintGenerated
{
	[Flags]
	public enum ZENVOFEN_B_AXIS_DEV_APP_FLAGS
	{
		ENABLE = 0x0001
	}
}

/*
 * Five measure bits run from 1 to 16, and combining LEFT with RIGHT gives 6.
 */
using System;

namespace TracePrintGenerated
{
	[Flags]
	public enum ZENVOFEN_B_FW_AUDIO_RENDER_MEASURE_FLAGS
	{
		RUN = 0x0001,
		LEFT = 0x0002,
		RIGHT = 0x0004,
		SLEFT = 0x0008,
		SRIGHT = 0x0010
	}
}

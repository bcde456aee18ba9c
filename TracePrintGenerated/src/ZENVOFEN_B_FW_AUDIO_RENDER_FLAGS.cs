/*
 * Fourteen render bits are each a separate power of two from 0x0001 to 0x2000, so MUTE with RUN
 * gives 9, and a value of 0 has no named member.
 */
using System;

namespace TracePrintGenerated
{
	[Flags]
	public enum ZENVOFEN_B_FW_AUDIO_RENDER_FLAGS
	{
		MUTE = 0x0001,
		NULL = 0x0002,
		LOOPBACK = 0x0004,
		RUN = 0x0008,
		STOP = 0x0010,
		EMPTY = 0x0020,
		RECONFIG = 0x0040,
		MEASURE = 0x0080,
		TEST = 0x0100,
		MCAST = 0x0200,
		ATTACH = 0x0400,
		ATTACH_NNFX = 0x0800,
		VALID_FORMAT = 0x1000,
		LOCK = 0x2000
	}
}

/*
 * Nine socket-thread event bits are each a distinct power of two from 0x0001 to 0x0100, so any mix
 * ORs into one value without overlap.
 */
using System;

namespace TracePrintGenerated
{
	[Flags]
	public enum NET_B_LIN_SOCK_THREAD_EVENTS
	{
		DESTROY = 0x0001,
		DNS = 0x0002,
		OPEN = 0x0004,
		CLOSE = 0x0008,
		ENABLE = 0x0010,
		DISABLE = 0x0020,
		ACTIVATE = 0x0040,
		RX_READY = 0x0080,
		TX_READY = 0x0100
	}
}

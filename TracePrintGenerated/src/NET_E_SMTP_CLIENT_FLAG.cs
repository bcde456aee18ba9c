/*
 * A client flag set holding one defined bit, DUMMY, at 0x0001.
 */
using System;

namespace TracePrintGenerated
{
	[Flags]
	public enum NET_E_SMTP_CLIENT_FLAG
	{
		DUMMY = 0x0001
	}
}

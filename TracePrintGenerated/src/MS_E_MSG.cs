/*
 * READ (1) and INCOMIG (2) are bit flags that combine by OR, and both together give 3.
 */
using System;

namespace TracePrintGenerated
{
	[Flags]
	public enum MS_E_MSG
	{
		READ = 0x0001,
		INCOMIG = 0x0002
	}
}

/*
 * Holds one bit flag, ENBALE_HP at 0x1, and 0 means it is cleared.
 */
using System;

namespace TracePrintGenerated
{
    [Flags]
    public enum MAX_B_98089_OUTPUT_FLAGS : int
    {
        ENBALE_HP = 0x1,
    }
}

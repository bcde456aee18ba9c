/*
 * Holds two bit flags, ENBALE_INA at 0x1 and ENBALE_INB at 0x2, so both set gives 0x3.
 */
using System;

namespace TracePrintGenerated
{
    [Flags]
    public enum MAX_B_98089_INPUT_FLAGS : int
    {
        ENBALE_INA = 0x1,
        ENBALE_INB = 0x2,
    }
}

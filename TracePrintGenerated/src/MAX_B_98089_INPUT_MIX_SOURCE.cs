/*
 * Holds eight single-bit mix sources that fill the low byte, from INB2 at 0x1 to MIC1 at 0x80.
 * With all of them set the value is 0xFF.
 */
using System;

namespace TracePrintGenerated
{
    [Flags]
    public enum MAX_B_98089_INPUT_MIX_SOURCE : int
    {
        INB2 = 0x1,
        INB1 = 0x2,
        INA2 = 0x4,
        INA1 = 0x8,
        INA2_DIRECT = 0x10,
        INA1_DIRECT = 0x20,
        MIC2 = 0x40,
        MIC1 = 0x80,
    }
}

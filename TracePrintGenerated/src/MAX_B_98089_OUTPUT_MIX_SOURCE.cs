/*
 * Holds eight single-bit sources in the low byte. For example, LEFT_DAC at 0x1 combined with
 * RIGHT_DAC at 0x80 gives 0x81.
 */
using System;

namespace TracePrintGenerated
{
    [Flags]
    public enum MAX_B_98089_OUTPUT_MIX_SOURCE : int
    {
        LEFT_DAC = 0x1,
        INA1 = 0x2,
        INA2 = 0x4,
        INB1 = 0x8,
        INB2 = 0x10,
        MIC1 = 0x20,
        MIC2 = 0x40,
        RIGHT_DAC = 0x80,
    }
}

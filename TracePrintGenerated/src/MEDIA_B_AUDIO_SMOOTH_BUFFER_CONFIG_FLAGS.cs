/*
 * Holds four single-bit flags from CORRECT at 0x1 to DEBUG at 0x8, so all set gives 0xF.
 */
using System;

namespace TracePrintGenerated
{
    [Flags]
    public enum MEDIA_B_AUDIO_SMOOTH_BUFFER_CONFIG_FLAGS : int
    {
        CORRECT = 0x1,
        GET_ALWAYS = 0x2,
        PREVENT_FLOODING = 0x4,
        DEBUG = 0x8,
    }
}

/*
 * Holds five single-bit flags from PROTECTION at 0x1 to ORIGINAL at 0x10, so all set gives 0x1F.
 */
using System;

namespace TracePrintGenerated
{
    [Flags]
    public enum MEDIA_B_CODEC_MPEG_AUDIO_HEADER_FLAGS : int
    {
        PROTECTION = 0x1,
        PADDING = 0x2,
        PRIVATE = 0x4,
        COPYRIGHT = 0x8,
        ORIGINAL = 0x10,
    }
}

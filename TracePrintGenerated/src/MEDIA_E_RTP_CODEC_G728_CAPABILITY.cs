/*
 * Holds two bit flags, BR_128 at 0x1 and BR_96 at 0x2, so both set gives 0x3.
 */
using System;

namespace TracePrintGenerated
{
    [Flags]
    public enum MEDIA_E_RTP_CODEC_G728_CAPABILITY : int
    {
        BR_128 = 0x1,
        BR_96 = 0x2,
    }
}

/*
 * Holds five single-bit capability flags from 0x1 to 0x10, so all set gives 0x1F.
 */
using System;

namespace TracePrintGenerated
{
    [Flags]
    public enum MEDIA_E_RTP_CODEC_G729_CAPABILITY : int
    {
        A = 0x1,
        B = 0x2,
        A_DENY = 0x4,
        B_DENY = 0x8,
        RC = 0x10,
    }
}

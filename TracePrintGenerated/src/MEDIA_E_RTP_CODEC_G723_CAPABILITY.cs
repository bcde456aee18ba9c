/*
 * Holds two bit flags, at 0x1 and 0x2, so both set gives 0x3.
 */
using System;

namespace TracePrintGenerated
{
    [Flags]
    public enum MEDIA_E_RTP_CODEC_G723_CAPABILITY : int
    {
        L = 0x1,
        H = 0x2,
    }
}

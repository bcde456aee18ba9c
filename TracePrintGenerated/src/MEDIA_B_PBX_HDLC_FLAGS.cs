/*
 * Holds eight single-bit flags in the low byte, from 0x1 to 0x80. ODD_FRAME_ONLY at 0x20 and
 * EVEN_FRAME_ONLY at 0x40 are separate bits, so the type itself does not stop both from being set.
 */
using System;

namespace TracePrintGenerated
{
    [Flags]
    public enum MEDIA_B_PBX_HDLC_FLAGS : int
    {
        ITF_IDLE = 0x1,
        ITF_FLAGS = 0x2,
        CRC16 = 0x4,
        CRC32 = 0x8,
        TRANSPARENT = 0x10,
        ODD_FRAME_ONLY = 0x20,
        EVEN_FRAME_ONLY = 0x40,
        DATA_INVERSION = 0x80,
    }
}

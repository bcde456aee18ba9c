/*
 * The DET_ bits are 0x1 to 0x4 and the GEN_ bits are 0x8 to 0x20. For example, DET_INBAND combined
 * with GEN_INBAND is 0x9.
 */
using System;

namespace TracePrintGenerated
{
    [Flags]
    public enum MEDIA_B_PBX_DTMF_MODE : int
    {
        DET_INBAND = 0x1,
        DET_EVENT = 0x2,
        DET_STACK = 0x4,
        GEN_INBAND = 0x8,
        GEN_EVENT = 0x10,
        GEN_STACK = 0x20,
    }
}

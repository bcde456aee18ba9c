/*
 * Holds one bit flag, DETECTION at 0x1, and 0 means it is cleared.
 */
using System;

namespace TracePrintGenerated
{
    [Flags]
    public enum MEDIA_B_PBX_DTMF_FLAGS : int
    {
        DETECTION = 0x1,
    }
}

/*
 * Holds one bit flag, ADD_HARMONICS at 0x1, and 0 means it is cleared.
 */
using System;

namespace TracePrintGenerated
{
    [Flags]
    public enum MEDIA_B_PBX_MFT_FLAGS : int
    {
        ADD_HARMONICS = 0x1,
    }
}

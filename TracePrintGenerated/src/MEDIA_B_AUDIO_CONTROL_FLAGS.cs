/*
 * Holds one bit flag, PERSISTENT at 0x1, and 0 means no flag is set.
 */
using System;

namespace TracePrintGenerated
{
    [Flags]
    public enum MEDIA_B_AUDIO_CONTROL_FLAGS : int
    {
        PERSISTENT = 0x1,
    }
}

/*
 * Holds bit flags for license features. PUBLIC is 0x1, and 0 means no flag is set.
 */
using System;

namespace TracePrintGenerated
{
    [Flags]
    public enum LIC_E_FEATURE_FLAG : int
    {
        PUBLIC = 0x1,
    }
}

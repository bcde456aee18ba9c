/*
 * Holds seven single-bit flags from TCF_LOCAL at 0x1 to TRANSCODING_JBIG at 0x40, so all set gives
 * 0x7F.
 */
using System;

namespace TracePrintGenerated
{
    [Flags]
    public enum MEDIA_E_RTP_CODEC_T38_CAPABILITY : int
    {
        TCF_LOCAL = 0x1,
        TCF_TRANSFER = 0x2,
        /// <summary>
        /// EC_FEC at 0x4 and EC_REDUNDANCY at 0x8 are separate bits, so both can be set together.
        /// </summary>
        EC_FEC = 0x4,
        EC_REDUNDANCY = 0x8,
        FILL_BIT_REMOVAL = 0x10,
        TRANSCODING_MMR = 0x20,
        TRANSCODING_JBIG = 0x40,
    }
}

/*
 * Holds bit flags in three bands: 0x1 to 0x10, the RTCP_ bits 0x100 to 0x400, and the EC_ bits
 * 0x10000 to 0x100000, with OBSOLETED_JB_ADAPTIVE above them at 0x200000.
 */
using System;

namespace TracePrintGenerated
{
    [Flags]
    public enum MEDIA_E_RTP_PORT_FLAGS : int
    {
        FULL_TRANSCODING = 0x1,
        CNG = 0x2,
        PLC = 0x4,
        NET_TRANSCODING = 0x8,
        SYMM_SEND = 0x10,
        /// <summary>
        /// 0x20 to 0x80 are skipped, so RTCP_SEND is bit 8. The three RTCP_ flags together make
        /// 0x700.
        /// </summary>
        RTCP_SEND = 0x100,
        RTCP_RECEIVE = 0x200,
        RTCP_REQUEST_REPORT = 0x400,
        EC_ADAPTIVE = 0x10000,
        EC_NLP = 0x20000,
        EC_REUSE_COEF = 0x40000,
        EC_RESET_COEF = 0x80000,
        EC_AUTO_CONTROL = 0x100000,
        OBSOLETED_JB_ADAPTIVE = 0x200000,
    }
}

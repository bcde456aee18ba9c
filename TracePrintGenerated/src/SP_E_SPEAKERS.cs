/*
 * Speaker and microphone bits 0x1 to 0x8 plus MUTED at 0x10, combined with bitwise OR.
 */
namespace TracePrintGenerated
{
    [System.Flags]
    public enum SP_E_SPEAKERS
    {
        SPK_MAIN = 0x1,
        MIC_MAIN = 0x2,
        SPK_HF = 0x4,
        MIC_HF = 0x8,
        MUTED = 0x10
    }
}

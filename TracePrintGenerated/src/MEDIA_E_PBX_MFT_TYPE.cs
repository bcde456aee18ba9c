/*
 * Numbers the tone types from DTMF = 0 to FAX = 3, and MAX = 4 is the count.
 */
namespace TracePrintGenerated
{
    public enum MEDIA_E_PBX_MFT_TYPE : int
    {
        DTMF,
        DIAL,
        CONGESTION,
        FAX,
        MAX
    }
}

/*
 * The values are list positions, from PCMU = 0 to G722 = 20, and MAX = 21 is the count. Inserting
 * a member renumbers every codec after it.
 */
namespace TracePrintGenerated
{
    public enum MEDIA_E_RTP_CODEC : int
    {
        PCMU,
        PCMA,
        G723,
        G726_16,
        G726_24,
        G726_32,
        G726_40,
        G728,
        G729,
        GSM_FR,
        GSM_EFR,
        TELEPHONE_EVENT,
        JPEG,
        H263,
        H264,
        T38,
        ILBC,
        L16_STEREO,
        L16_MONO,
        MPEG12,
        G722,
        MAX
    }
}

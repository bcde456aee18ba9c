/*
 * NONE is 0. The G168_ values 1 to 5 follow list order, not duration, so 8MS is 4 and 128MS is 3.
 */
namespace TracePrintGenerated
{
    public enum MEDIA_E_RTP_EC_TYPE : int
    {
        NONE,
        G168_32MS,
        G168_64MS,
        G168_128MS,
        G168_8MS,
        G168_16MS,
        MAX
    }
}

/*
 * Numbers the formats from S8 = 0 to DOUBLE = 5, and MAX = 6 is the count.
 */
namespace TracePrintGenerated
{
    public enum MEDIA_E_SAMPLE_FORMAT : int
    {
        S8,
        S16,
        S24,
        S32,
        FLOAT,
        DOUBLE,
        MAX
    }
}

/*
 * Numbers the media types from AUDIO = 0 to TEXT = 3, and MAX = 4 is the count.
 */
namespace TracePrintGenerated
{
    public enum MEDIA_E_TYPE : int
    {
        AUDIO,
        VIDEO,
        IMAGE,
        TEXT,
        MAX
    }
}

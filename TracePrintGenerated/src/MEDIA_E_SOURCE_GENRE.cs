/*
 * UNKNOWN is 0, so it is the default value. JAZZ is 2, and MAX = 3 is the count.
 */
namespace TracePrintGenerated
{
    public enum MEDIA_E_SOURCE_GENRE : int
    {
        UNKNOWN,
        ROCK,
        JAZZ,
        MAX
    }
}

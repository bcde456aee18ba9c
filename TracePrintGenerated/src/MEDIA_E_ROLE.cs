/*
 * Numbers the roles from CONSOLE = 0 to COMMUNICATIONS = 2, and MAX = 3 is the count.
 */
namespace TracePrintGenerated
{
    public enum MEDIA_E_ROLE : int
    {
        CONSOLE,
        MULTIMEDIA,
        COMMUNICATIONS,
        MAX
    }
}

/*
 * Numbers the commands from RUN = 0 to SEEK = 3, and MAX = 4 is the count.
 */
namespace TracePrintGenerated
{
    public enum MEDIA_E_CTRL_COMMAND : int
    {
        RUN,
        STOP,
        PAUSE,
        SEEK,
        MAX
    }
}

/*
 * Audio types PROGRESS 0 and CHANNEL 1; MAX is 2, their count.
 */
namespace TracePrintGenerated
{
    public enum SW_E_AUDIO_TYPE
    {
        PROGRESS,
        CHANNEL,
        MAX
    }
}

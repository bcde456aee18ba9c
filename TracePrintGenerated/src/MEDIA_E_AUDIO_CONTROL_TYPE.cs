/*
 * DEFAULT_VOLUME is 0, so it is the default value. ENDPOINT_VOLUME is 1, and MAX = 2 is the count.
 */
namespace TracePrintGenerated
{
    public enum MEDIA_E_AUDIO_CONTROL_TYPE : int
    {
        DEFAULT_VOLUME,
        ENDPOINT_VOLUME,
        MAX
    }
}

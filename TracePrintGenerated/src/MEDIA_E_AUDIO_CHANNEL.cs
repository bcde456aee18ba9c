/*
 * Numbers the channel positions from FRONT_LEFT = 0 to SIDE_RIGHT = 8. MAX = 9 is the count and
 * can size a per-channel array.
 */
namespace TracePrintGenerated
{
    public enum MEDIA_E_AUDIO_CHANNEL : int
    {
        FRONT_LEFT,
        FRONT_RIGHT,
        FRONT_CENTER,
        REAR_LEFT,
        REAR_RIGHT,
        REAR_CENTER,
        SUBWOOFER,
        SIDE_LEFT,
        SIDE_RIGHT,
        MAX
    }
}

/*
 * Numbers the header fields by position, from ICE_AUDIO_INFO = 0 to ICY_URL = 7. MAX = 8 is the
 * count of fields.
 */
namespace TracePrintGenerated
{
    public enum MEDIA_E_ICECAST_HEADER_FIELD : int
    {
        ICE_AUDIO_INFO,
        ICY_BR,
        ICY_SR,
        ICY_DESCRIPTION,
        ICY_GENRE,
        ICY_NAME,
        ICY_PUB,
        ICY_URL,
        MAX
    }
}

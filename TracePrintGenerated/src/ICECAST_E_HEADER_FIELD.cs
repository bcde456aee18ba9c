/*
 * Header field indices 0 to 6, with MAX (7) counting them.
 */
namespace TracePrintGenerated
{
	public enum ICECAST_E_HEADER_FIELD : int
	{
		ICY_URL = 6,
		ICY_PUB = 5,
		ICY_NAME = 4,
		ICY_GENRE = 3,
		ICY_DESCRIPTION = 2,
		ICY_BR = 1,
		ICE_AUDIO_INFO = 0,
		MAX = 7,
	}
}

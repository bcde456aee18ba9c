/*
 * Survey states 0 to 5 with IDLE first, and MAX 6.
 */
namespace TracePrintGenerated
{
	public enum MEDIA_S_NET_SOURCE_SURVEY_STATE : int
	{
		OPEN = 4,
		SURVEY = 3,
		DISCONNECT_HOST = 2,
		CONNECT_HOST = 1,
		IDLE = 0,
		MAX = 6,
		PLAY = 5,
	}
}

/*
 * Playlist commands are numbered 0 to 3, with GET as the default 0, and MAX is 4.
 */
namespace TracePrintGenerated
{
	public enum ZENVOFEN_E_PLAY_LIST_CMD
	{
		GET,
		NEXT,
		NEXT_AUTO,
		PREV,
		MAX
	}
}

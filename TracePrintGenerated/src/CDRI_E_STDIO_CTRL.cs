/*
 * Console control codes 0 to 3, with MAX (4) counting them.
 */
namespace TracePrintGenerated
{
	public enum CDRI_E_STDIO_CTRL : int
	{
		BACK_SPACE = 3,
		CLEAR_SCREEN = 2,
		SET_COLOR = 1,
		CRLF = 0,
		MAX = 4,
	}
}

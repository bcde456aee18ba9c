/*
 * Terminal colours 0–15 pair dark and light forms 8 apart, as GREEN 2 and LIGHT_GREEN 10; DEFAULT
 * takes 16 and MAX 17.
 */
namespace TracePrintGenerated
{
	public enum CDRI_E_TERM_COLOR : int
	{
		DEFAULT = 16,
		WHITE = 15,
		YELLOW = 14,
		LIGHT_MAGENTA = 13,
		LIGHT_RED = 12,
		LIGHT_CYAN = 11,
		LIGHT_GREEN = 10,
		LIGHT_BLUE = 9,
		DARK_GRAY = 8,
		LIGHT_GRAY = 7,
		BROWN = 6,
		MAGENTA = 5,
		RED = 4,
		CYAN = 3,
		GREEN = 2,
		BLUE = 1,
		BLACK = 0,
		MAX = 17,
	}
}

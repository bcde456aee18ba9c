/*
 * Media roles numbered 0 to 2, with MAX (3) counting them.
 */
namespace TracePrintGenerated
{
	public enum CDRI_E_MEDIA_ROLE : int
	{
		MAX = 3,
		COMMUNICATIONS = 2,
		MULTIMEDIA = 1,
		CONSOLE = 0,
	}
}

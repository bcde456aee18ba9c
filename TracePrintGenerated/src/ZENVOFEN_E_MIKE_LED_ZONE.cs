/*
 * Zone LED states are numbered 0 to 3, with OFF as the default 0, and MAX is 4.
 */
namespace TracePrintGenerated
{
	public enum ZENVOFEN_E_MIKE_LED_ZONE
	{
		OFF,
		PLAY,
		ERROR,
		SELECT,
		MAX
	}
}

/*
 * Play LED states are numbered 0 to 2, with OFF as the default 0, and MAX is 3.
 */
namespace TracePrintGenerated
{
	public enum ZENVOFEN_E_MIKE_LED_PLAY
	{
		OFF,
		ON,
		RESET,
		MAX
	}
}

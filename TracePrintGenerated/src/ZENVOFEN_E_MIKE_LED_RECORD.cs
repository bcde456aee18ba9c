/*
 * Record LED states are numbered 0 to 3, with OFF as the default 0, and MAX is 4.
 */
namespace TracePrintGenerated
{
	public enum ZENVOFEN_E_MIKE_LED_RECORD
	{
		OFF,
		ONLINE,
		UPGRADING,
		ON,
		MAX
	}
}

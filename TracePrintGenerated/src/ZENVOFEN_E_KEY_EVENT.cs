/*
 * Three key events are numbered 0 to 2 in declaration order, and MAX equals 3.
 */
namespace TracePrintGenerated
{
	public enum ZENVOFEN_E_KEY_EVENT
	{
		ON,
		ON_HOLD,
		OFF,
		MAX
	}
}

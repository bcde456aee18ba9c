/*
 * AV message codes from RX (0) to TIMER (5), with MAX 6.
 */
namespace TracePrintGenerated
{
	public enum KER_MESS_ENUM_MEDIA_AV : int
	{
		TIMER = 5,
		STATE = 4,
		RX_EMPTY = 3,
		CTRL = 2,
		TX = 1,
		RX = 0,
		MAX = 6,
	}
}

/*
 * Parity modes 0 to 3 with NO as 0, and MAX 4.
 */
namespace TracePrintGenerated
{
	public enum CDRI_E_UART_PARITY : int
	{
		NO = 0,
		FORCE = 3,
		ODD = 2,
		EVEN = 1,
		MAX = 4,
	}
}

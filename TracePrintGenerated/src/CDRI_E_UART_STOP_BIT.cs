/*
 * Stop bit settings 0 to 2, with MAX (3) counting them.
 */
namespace TracePrintGenerated
{
	public enum CDRI_E_UART_STOP_BIT : int
	{
		TWO = 2,
		ONE5 = 1,
		ONE = 0,
		MAX = 3,
	}
}

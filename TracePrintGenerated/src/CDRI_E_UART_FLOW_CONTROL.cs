/*
 * Flow control modes with NO as 0, and MAX (4) counting them.
 */
namespace TracePrintGenerated
{
	public enum CDRI_E_UART_FLOW_CONTROL : int
	{
		NO = 0,
		RTS_DURING_SENDING = 3,
		RTS_CTS = 2,
		XON_XOFF = 1,
		MAX = 4,
	}
}

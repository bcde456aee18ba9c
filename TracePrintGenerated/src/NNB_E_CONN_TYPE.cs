/*
 * Four connection types are numbered 0 to 3, and MAX equals 4.
 */
namespace TracePrintGenerated
{
	public enum NNB_E_CONN_TYPE
	{
		TCP,
		UART,
		MODEM,
		LOCAL,
		MAX
	}
}

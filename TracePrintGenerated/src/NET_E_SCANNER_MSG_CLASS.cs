/*
 * The message class is REQUEST (0) or RESPONSE (1), and MAX is 2.
 */
namespace TracePrintGenerated
{
	public enum NET_E_SCANNER_MSG_CLASS
	{
		REQUEST,
		RESPONSE,
		MAX
	}
}

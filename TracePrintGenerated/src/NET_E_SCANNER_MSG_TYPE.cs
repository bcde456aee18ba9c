/*
 * Message types start at 1 explicitly, so ENUMERATE is 5 and MAX follows at 6.
 */
namespace TracePrintGenerated
{
	public enum NET_E_SCANNER_MSG_TYPE
	{
		SET = 0x0001,
		GET = 0x0002,
		PRESENT = 0x0003,
		ACCEPT = 0x0004,
		ENUMERATE = 0x0005,
		MAX
	}
}

/*
 * OK is 0, the four problem codes run 1 to 4, and MAX is 5.
 */
namespace TracePrintGenerated
{
	public enum NET_E_TFTP_PKT_STATUS
	{
		OK,
		TOO_SHORT,
		TOO_LONG,
		INVALID_FORMAT,
		INVALID_OPERATION,
		MAX
	}
}

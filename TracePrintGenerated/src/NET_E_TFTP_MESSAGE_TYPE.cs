/*
 * RRQ is pinned to 1 and later types count on from it, so ERROR is 5 and MAX is 6.
 */
namespace TracePrintGenerated
{
	public enum NET_E_TFTP_MESSAGE_TYPE
	{
		RRQ = 1,
		WRQ,
		DATA,
		ACK,
		ERROR,
		MAX
	}
}

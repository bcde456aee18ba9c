/*
 * DHCP status codes where OK is 0 and every other code from 1 to 9 names a failure; MAX is 10.
 */
namespace TracePrintGenerated
{
	public enum E_DHCP_STATUS : int
	{
		OK = 0,
		MAX = 10,
		INVALID_OPTION = 9,
		MISSING_HEADER = 8,
		BAD_OPTION_LIST = 7,
		BAD_OPTION_LEN = 6,
		BAD_HW_ADDR_LEN = 5,
		BAD_HW_ADDR_TYPE = 4,
		BAD_MESSAGE_TYPE = 3,
		BAD_PACKET_MAGIC = 2,
		TOO_SHORT_PACKET = 1,
	}
}

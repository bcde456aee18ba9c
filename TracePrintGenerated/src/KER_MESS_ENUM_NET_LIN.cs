/*
 * Change notification codes 0 to 2, with MAX (3) counting them.
 */
namespace TracePrintGenerated
{
	public enum KER_MESS_ENUM_NET_LIN : int
	{
		ROUTE_CHANGED_IND = 2,
		ADDR_CHANGED_IND = 1,
		LINK_CHANGED_IND = 0,
		MAX = 3,
	}
}

/*
 * Message codes 0 to 3 with the two timer expiries first, and MAX 4.
 */
namespace TracePrintGenerated
{
	public enum KER_MESS_ENUM_X75SLP : int
	{
		ACKNOWLEDGE_PENDING = 3,
		RELEASE_REQ = 2,
		T3_EXPIRY = 1,
		T1_EXPIRY = 0,
		MAX = 4,
	}
}

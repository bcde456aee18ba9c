/*
 * Transaction states 0 to 6, with MAX (7) one past ENABLE_DATA.
 */
namespace TracePrintGenerated
{
	public enum CDRI_E_PVD_TRANSACTION_STATE : int
	{
		DESTROY = 5,
		ENABLE_DATA = 6,
		DISABLE = 4,
		ENABLE = 3,
		CLOSE = 2,
		OPEN = 1,
		IDLE = 0,
		MAX = 7,
	}
}

/*
 * Filter setup flags whose only defined bit is ENABLE_SYNC_ON_LL, value 1.
 */
namespace TracePrintGenerated
{
	[System.Flags]
	public enum CDRI_E_STK_FILTER_TRANS_SETUP_FLAGS : int
	{
		ENABLE_SYNC_ON_LL = 1,
	}
}

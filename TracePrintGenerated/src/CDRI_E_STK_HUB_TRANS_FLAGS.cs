/*
 * Hub transaction flag set holding only DUMMY, with value 1.
 */
namespace TracePrintGenerated
{
	[System.Flags]
	public enum CDRI_E_STK_HUB_TRANS_FLAGS : int
	{
		DUMMY = 1,
	}
}

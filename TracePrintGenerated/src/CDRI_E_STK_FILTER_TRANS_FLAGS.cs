/*
 * Filter transaction flags with one defined bit, ATTACHED, value 1.
 */
namespace TracePrintGenerated
{
	[System.Flags]
	public enum CDRI_E_STK_FILTER_TRANS_FLAGS : int
	{
		ATTACHED = 1,
	}
}

/*
 * Packeter flag bits, so setting FILTER_CTRL and UNSYNC_ON together yields 3.
 */
namespace TracePrintGenerated
{
	[System.Flags]
	public enum CDRI_B_NN_PACKETER_FLAG : int
	{
		FILTER_CTRL = 2,
		UNSYNC_ON = 1,
	}
}

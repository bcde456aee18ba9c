/*
 * RTP flag bits 1, 2 and 4, so all three set give 7.
 */
namespace TracePrintGenerated
{
	[System.Flags]
	public enum CDRI_B_RTP_FLAGS : int
	{
		TX_RESIZE_FRAME = 4,
		TX_TIMING = 2,
		BIGENDIAN_REORDER_FRAME = 1,
	}
}

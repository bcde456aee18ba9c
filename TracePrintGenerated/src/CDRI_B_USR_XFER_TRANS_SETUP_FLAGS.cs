/*
 * Transfer setup bits 1 through 128, one per name, so together they give 255.
 */
namespace TracePrintGenerated
{
	[System.Flags]
	public enum CDRI_B_USR_XFER_TRANS_SETUP_FLAGS : int
	{
		LOCK = 128,
		TX_BUFFER = 64,
		RX_EMPTY_EXPLICIT = 32,
		RX_PARSED = 16,
		RX_ACK = 8,
		RX_BUFFER_ON_HL_DISABLE = 4,
		RX_BUFFER = 2,
		CHECK_ACTIVITY = 1,
	}
}

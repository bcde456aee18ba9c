/*
 * Transfer transaction status bits filling one byte, so all eight set give 255.
 */
namespace TracePrintGenerated
{
	[System.Flags]
	public enum CDRI_B_USR_XFER_TRANS_FLAGS : int
	{
		RX_ACK_LOCK = 128,
		RX_EMPTY = 64,
		RX_BUSY = 32,
		TX_EMPTY = 16,
		TX_BUSY = 8,
		HL_ENABLED = 4,
		ACTIVATED = 2,
		OPEN = 1,
	}
}

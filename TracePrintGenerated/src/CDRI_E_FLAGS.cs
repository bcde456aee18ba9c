/*
 * Behaviour bits from SERVER (1) to RX_DISCARD_ON_BUSY (512), ten distinct bits, so all set give
 * 1023.
 */
namespace TracePrintGenerated
{
	[System.Flags]
	public enum CDRI_E_FLAGS : int
	{
		RX_DISCARD_ON_BUSY = 512,
		RX_DEMAND = 256,
		RX_FULL_PACKET = 128,
		TX_DIVIDE = 64,
		TX_DISCARD_ON_BUSY = 32,
		TX_DATA_SEG_AS_PACKET = 16,
		REVERSE_LAYERS = 8,
		DATA_CONCENTRATOR = 4,
		SERVER_KEEP_CHILDS = 2,
		SERVER = 1,
	}
}

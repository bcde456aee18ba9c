/*
 * Setup bits from LOCK (1) to CHECK_REPETITIVE_RX_EMPTY (64), so all seven set give 127.
 */
namespace TracePrintGenerated
{
	[System.Flags]
	public enum CDRI_E_PVD_SETUP_FLAGS : int
	{
		CHECK_REPETITIVE_RX_EMPTY = 64,
		MULTI_TRANSACTIONAL = 32,
		TX_ACK = 16,
		TX_BUFFER = 8,
		AUTO_TX_EMPTY = 4,
		AUTO_ACTIVATE = 2,
		LOCK = 1,
	}
}

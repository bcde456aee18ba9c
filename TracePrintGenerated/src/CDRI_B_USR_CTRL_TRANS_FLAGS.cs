/*
 * Control transaction status bits, fourteen distinct powers of two covering every bit from 1 to
 * 8192, so all set give 16383.
 */
namespace TracePrintGenerated
{
	[System.Flags]
	public enum CDRI_B_USR_CTRL_TRANS_FLAGS : int
	{
		READY = 8,
		DESTROY = 1,
		RX_EMPTY = 8192,
		LL_ATTACHED = 4096,
		LL_ATTACH_REQ = 2048,
		PEER_CHANNEL_VALID = 1024,
		ACTIVATED = 512,
		ENABLED = 256,
		ENABLE_REQ = 128,
		ERROR = 64,
		CONFIGURED = 32,
		OPEN = 16,
		ALLOCATED = 4,
		CHILD = 2,
	}
}

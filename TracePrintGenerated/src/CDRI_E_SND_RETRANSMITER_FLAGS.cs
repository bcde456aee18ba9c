/*
 * Retransmitter flags, so UNSYNCHRONIZED and NOT_BUFFERED combine to 3.
 */
namespace TracePrintGenerated
{
	[System.Flags]
	public enum CDRI_E_SND_RETRANSMITER_FLAGS : int
	{
		NOT_BUFFERED = 2,
		UNSYNCHRONIZED = 1,
	}
}

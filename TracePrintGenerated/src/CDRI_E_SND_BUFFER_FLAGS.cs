/*
 * Buffer flags, so REMOTE_PIPE and SEND_STATS set together make 3.
 */
namespace TracePrintGenerated
{
	[System.Flags]
	public enum CDRI_E_SND_BUFFER_FLAGS : int
	{
		SEND_STATS = 2,
		REMOTE_PIPE = 1,
	}
}

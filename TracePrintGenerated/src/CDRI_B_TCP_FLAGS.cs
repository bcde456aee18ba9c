/*
 * TCP flag set with one defined bit, RESOLVE_PEER_ADDR, value 1.
 */
namespace TracePrintGenerated
{
	[System.Flags]
	public enum CDRI_B_TCP_FLAGS : int
	{
		RESOLVE_PEER_ADDR = 1,
	}
}

/*
 * UDP option bits 1 through 64, one per name, so all seven set give 127.
 */
namespace TracePrintGenerated
{
	[System.Flags]
	public enum CDRI_B_UDP_FLAGS : int
	{
		REUSE_BIND_ADDR = 64,
		IPADDRANY_BROADCAST = 32,
		MULTICAST_MEMBERSHIP = 16,
		MULTICASTING = 8,
		BROADCASTING = 4,
		PSEUDO_CONNECT = 2,
		RESOLVE_PEER_ADDR = 1,
	}
}

/*
 * Socket transaction bits 1 to 128, one per name, so all set give 255.
 */
namespace TracePrintGenerated
{
	[System.Flags]
	public enum CDRI_LIN_E_SOCK_PVD_TRANS_FLAGS : int
	{
		IP_TOS = 128,
		DGRAM = 64,
		CHILD = 32,
		SERVER = 16,
		AUTO_ACTIVATE = 8,
		CONNECT = 2,
		ENABLED = 1,
		CONNECTED = 4,
	}
}

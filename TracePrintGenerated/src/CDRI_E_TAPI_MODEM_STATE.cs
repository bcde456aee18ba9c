/*
 * Modem states 0 to 5, with MAX (6) one past DISCONNECTED.
 */
namespace TracePrintGenerated
{
	public enum CDRI_E_TAPI_MODEM_STATE : int
	{
		DISCONNECTED = 5,
		ACTIVE = 4,
		IN_CONNECTING = 3,
		IN_ALERTING = 2,
		OUT_PROCEDING = 1,
		OUT_DIALING = 0,
		MAX = 6,
	}
}

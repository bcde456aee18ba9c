/*
 * FIRMWARE is the only location, at 0, so MAX equals 1.
 */
namespace TracePrintGenerated
{
	public enum ZENVOFEN_E_PROXY_STORAGE_LOCATION
	{
		FIRMWARE,
		MAX
	}
}

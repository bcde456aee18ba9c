/*
 * Seven statuses are numbered 0 to 6, with INVALID_HANDLE as the default 0, and MAX is 7.
 */
namespace TracePrintGenerated
{
	public enum NNB_E_STATUS
	{
		INVALID_HANDLE,
		READY,
		CONNECTION_ERROR,
		UNAUTHORIZED,
		DISCONNECTED,
		UNREADY,
		ERROR,
		MAX
	}
}

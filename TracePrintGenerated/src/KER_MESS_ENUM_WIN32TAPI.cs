/*
 * Message codes 0 to 5 with GET_DEVICE_ID_REQ first, and MAX (6) counting them.
 */
namespace TracePrintGenerated
{
	public enum KER_MESS_ENUM_WIN32TAPI : int
	{
		TAPI_ACTIVATE_DELAY = 5,
		WORKER_STOP = 4,
		WORKER_START = 3,
		TAPI_LINE_MESS = 2,
		GET_DEVICE_ID_CONF = 1,
		GET_DEVICE_ID_REQ = 0,
		MAX = 6,
	}
}

/*
 * Resource states 0 to 6 with NO_CALL first, and MAX 7.
 */
namespace TracePrintGenerated
{
	public enum CDRI_E_WIN32TAPI_RESOURCE_STATE : int
	{
		DROP_WAIT_H_CALL = 6,
		DROPPED = 5,
		ERROR = 4,
		ACTIVE = 3,
		CONNECTING = 2,
		WAIT_H_CALL = 1,
		NO_CALL = 0,
		MAX = 7,
	}
}

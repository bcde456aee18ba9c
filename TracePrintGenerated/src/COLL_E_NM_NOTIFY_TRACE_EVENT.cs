/*
 * Four trace events are numbered 0 to 3, and MAX equals 4.
 */
namespace TracePrintGenerated {

public enum COLL_E_NM_NOTIFY_TRACE_EVENT {
	CHANGED,
	SIGNALED,
	ACTIVE,
	INACTIVE,
	MAX
}

}

/*
 * Three notification modes are numbered 0 to 2, and MAX equals 3.
 */
namespace TracePrintGenerated {

public enum COLL_E_NM_NOTIFICATION_MODE {
	SIGNALED_ANY,
	SIGNALED_AT_LEAST_ONE,
	SIGNALED_ALL,
	MAX
}

}

/*
 * Filter methods run 0 to 4 with NONE first, and MAX equals 5.
 */
namespace TracePrintGenerated {

public enum CP_E_CALL_LEG_FILTER_METHOD {
	NONE,
	ALL,
	ONE_ACTIVE,
	MAX_ALERTING,
	ACTIVE_OPONENT,
	MAX
}

}

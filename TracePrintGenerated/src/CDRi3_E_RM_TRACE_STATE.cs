/*
 * Trace state values run 0 to 3, and MAX at 4 equals their count.
 */
namespace TracePrintGenerated {

public enum CDRI3_E_RM_TRACE_STATE {
	CREATE,
	CHANGE,
	DELETE,
	DESTROY,
	MAX
}

}

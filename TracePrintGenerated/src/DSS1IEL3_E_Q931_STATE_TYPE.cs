/*
 * CALL is 0 and HOLD is 1, so MAX equals 2.
 */
namespace TracePrintGenerated {

public enum DSS1IEL3_E_Q931_STATE_TYPE {
	CALL,
	HOLD,
	MAX
}

}

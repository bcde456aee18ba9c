/*
 * Port states run 0 to 6 with NULL at zero, and MAX equals 7.
 */
namespace TracePrintGenerated {

public enum DSS1IEL3_E_PORT_STATE {
	NULL,
	STOP,
	L1_RUN_ERROR,
	DEACTIVE,
	L1_ACTIVE,
	L2_ACTIVE,
	L3_ACTIVE,
	MAX
}

}

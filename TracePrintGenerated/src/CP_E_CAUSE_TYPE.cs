/*
 * Cause types run 0 to 3 with NONE at zero, and MAX equals 4.
 */
namespace TracePrintGenerated {

public enum CP_E_CAUSE_TYPE {
	NONE,
	Q850,
	GSM,
	SIP,
	MAX
}

}

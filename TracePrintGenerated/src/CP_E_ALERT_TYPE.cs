/*
 * Three alert types are numbered 0 to 2, and MAX equals 3.
 */
namespace TracePrintGenerated {

public enum CP_E_ALERT_TYPE {
	NORMAL,
	QUEUED,
	NO_PORT_STATION,
	MAX
}

}

/*
 * Eight call states are numbered 0 to 7, and MAX equals 8.
 */
namespace TracePrintGenerated {

public enum CTI_E_CALL_STATE {
	BUILD,
	ALERT,
	ACTIVE,
	CLEARING,
	IDLE,
	QUEUED,
	ACTIVE_ALERTING,
	SUSPENDED,
	MAX
}

}

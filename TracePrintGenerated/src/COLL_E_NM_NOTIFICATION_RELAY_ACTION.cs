/*
 * Relay actions run 0 to 4 with NONE at zero, and MAX equals 5.
 */
namespace TracePrintGenerated {

public enum COLL_E_NM_NOTIFICATION_RELAY_ACTION {
	NONE,
	ON,
	OFF,
	POSITIVE_PULSE,
	NEGATIVE_PULSE,
	MAX
}

}

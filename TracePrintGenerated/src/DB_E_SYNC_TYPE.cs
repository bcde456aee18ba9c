/*
 * Five sync types are numbered 0 to 4, and MAX equals 5.
 */
namespace TracePrintGenerated {

public enum DB_E_SYNC_TYPE {
	BACKUP,
	RESTORE,
	RESTORE_AND_HOLD_ON,
	CHANGES_GET,
	CHANGES_PUT,
	MAX
}

}

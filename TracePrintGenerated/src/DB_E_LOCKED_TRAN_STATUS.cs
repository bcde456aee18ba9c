/*
 * Statuses run 0 to 3 with LOCKED at zero, and MAX equals 4.
 */
namespace TracePrintGenerated {

public enum DB_E_LOCKED_TRAN_STATUS {
	LOCKED,
	COMMITED,
	ROLLEDBACK,
	NOT_FOUND,
	MAX
}

}

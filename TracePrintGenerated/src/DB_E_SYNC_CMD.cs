/*
 * The sync commands INSERT, UPDATE and DELETE are 0 to 2, and MAX is 3.
 */
namespace TracePrintGenerated {

public enum DB_E_SYNC_CMD {
	INSERT,
	UPDATE,
	DELETE,
	MAX
}

}

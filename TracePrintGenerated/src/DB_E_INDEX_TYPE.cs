/*
 * Index types are numbered 0 to 3, and MAX equals their count, 4.
 */
namespace TracePrintGenerated {

public enum DB_E_INDEX_TYPE {
	NOT_UNIQUE,
	UNIQUE,
	COMMITED_ONLY,
	DIRTY,
	MAX
}

}

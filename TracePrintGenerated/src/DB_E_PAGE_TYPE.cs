/*
 * Page types are EMPTY 0, VERSION 1 and RECORDS 2, so MAX is 3.
 */
namespace TracePrintGenerated {

public enum DB_E_PAGE_TYPE {
	EMPTY,
	VERSION,
	RECORDS,
	MAX
}

}

/*
 * Two combinable bits, COLUMN_MAP 1 and SYNC 2; both together give 3.
 */
namespace TracePrintGenerated {

[System.Flags]
public enum DB_M_CAPABILITIES {
	COLUMN_MAP	=	1,
	SYNC		=	2
}

}

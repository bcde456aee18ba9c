/*
 * SIMPLE is 0 and PARAM is 1, so MAX equals 2.
 */
namespace TracePrintGenerated {

public enum DB_E_RELATION_TYPE {
	SIMPLE,
	PARAM,
	MAX
}

}

/*
 * Three call leg types run 0 to 2, and MAX is 3.
 */
namespace TracePrintGenerated {

public enum CP_E_CALL_LEG_TYPE {
	USER,
	STATION,
	CR,
	MAX
}

}

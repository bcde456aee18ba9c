/*
 * The three values NO, YES and COND are 0 to 2, and MAX is 3.
 */
namespace TracePrintGenerated {

public enum CP_E_GENERATE_VALUES {
	NO,
	YES,
	COND,
	MAX
}

}

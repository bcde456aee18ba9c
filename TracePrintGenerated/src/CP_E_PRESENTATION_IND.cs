/*
 * Indicators run 0 to 3 with DEFAULT at zero, and MAX equals 4.
 */
namespace TracePrintGenerated {

public enum CP_E_PRESENTATION_IND {
	DEFAULT,
	ALLOWED,
	RESTRICTED,
	NUMBER_NOT_AVAILABLE,
	MAX
}

}
